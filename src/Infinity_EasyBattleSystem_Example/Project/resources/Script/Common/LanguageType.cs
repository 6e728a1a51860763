using UnityEngine;

public enum LanguageType
{
	/* Do not change*/
	Default = 0,	/* Do not Change */
	/// <summary>
	/// English to Chinese take 1 to 4 from their position, so a new language goes last.
	/// </summary>
	English,		/* Do not Change */
	Korean,			/* Do not Change */
	Japanese,		/* Do not Change */
	Chinese,		/* Do not Change */
	
	/* Add below area Only */
}
