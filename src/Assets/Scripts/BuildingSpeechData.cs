/*
 * Holds speech tables for five buildings. Each building has an intro array of SpeechData and a
 * greetings array of SpeechDataArray groups, set on a component in the Unity inspector.
 * BuildingSpeechDataCopy takes the same array references from a component, so the tables stay
 * reachable after the component's own fields are cleared. Its ReleaseSelf then tears the nested
 * data down element by element. SpeechDataArray wraps one inner array so that greetings can be a
 * serialized array of arrays.
 */
using UnityEngine;

public class BuildingSpeechData : MonoBehaviour
{
	public SpeechData[]			_barrackIntro;
	/// <summary>
	/// Greetings sit one level deeper than intros: each entry is a SpeechDataArray holding its own
	/// SpeechData array.
	/// </summary>
	public SpeechDataArray[]	_barrackGreetings;
	public SpeechData[]			_forgeIntro;
	public SpeechDataArray[]	_forgeGreetings;
	public SpeechData[]			_pubIntro;
	public SpeechDataArray[]	_pubGreetings;
	public SpeechData[]			_hallOfFameIntro;
	public SpeechDataArray[]	_hallOfFameGreetings;
	public SpeechData[]			_blackMarketIntro;
	public SpeechDataArray[]	_blackMarketGreetings;

////////////////////////////////////////////////////////////////////////////////////////

	void OnDestroy()
	{
		ReleaseSelf();
	}

	/// <summary>
	/// Only drops this component's references and never calls ReleaseSelf on any SpeechData, so
	/// arrays shared with a BuildingSpeechDataCopy stay intact for that copy to release.
	/// </summary>
	public void ReleaseSelf()
	{
		_barrackIntro = null;
		_barrackGreetings = null;
		_forgeIntro = null;
		_forgeGreetings = null;
		_pubIntro = null;
		_pubGreetings = null;
		_hallOfFameIntro = null;
		_hallOfFameGreetings = null;
		_blackMarketIntro = null;
		_blackMarketGreetings = null;
	}
}

public class BuildingSpeechDataCopy
{
	public SpeechData[]			_barrackIntro;
	public SpeechDataArray[]	_barrackGreetings;
	public SpeechData[]			_forgeIntro;
	public SpeechDataArray[]	_forgeGreetings;
	public SpeechData[]			_pubIntro;
	public SpeechDataArray[]	_pubGreetings;
	public SpeechData[]			_hallOfFameIntro;
	public SpeechDataArray[]	_hallOfFameGreetings;
	public SpeechData[]			_blackMarketIntro;
	public SpeechDataArray[]	_blackMarketGreetings;

	/// <summary>
	/// Copies references, not contents: the copy and the component point at the same arrays, so a
	/// slot cleared through either is cleared for both. data must not be null.
	/// </summary>
	public BuildingSpeechDataCopy(BuildingSpeechData data)
	{
		_barrackIntro = data._barrackIntro;
		_barrackGreetings = data._barrackGreetings;
		_forgeIntro = data._forgeIntro;
		_forgeGreetings = data._forgeGreetings;
		_pubIntro = data._pubIntro;
		_pubGreetings = data._pubGreetings;
		_hallOfFameIntro = data._hallOfFameIntro;
		_hallOfFameGreetings = data._hallOfFameGreetings;
		_blackMarketIntro = data._blackMarketIntro;
		_blackMarketGreetings = data._blackMarketGreetings;
	}

	/// <summary>
	/// For each array, calls ReleaseSelf on every non-null element before clearing its slot, then
	/// drops the array. Null arrays and null slots are skipped, so a second call finds every field
	/// null and does nothing. Because the arrays are shared, the source component's slots are
	/// nulled too if it still holds them.
	/// </summary>
	public void ReleaseSelf()
	{
		if (_barrackIntro != null)
		{
			int c = _barrackIntro.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_barrackIntro[i] != null)
				{
					_barrackIntro[i].ReleaseSelf();
					_barrackIntro[i] = null;
				}
			}
			
			_barrackIntro = null;
		}

		if (_barrackGreetings != null)
		{
			int c = _barrackGreetings.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_barrackGreetings[i] != null)
				{
					// For greetings this goes one level down: SpeechDataArray.ReleaseSelf releases
					// its own inner SpeechData entries.
					_barrackGreetings[i].ReleaseSelf();
					_barrackGreetings[i] = null;
				}
			}
			
			_barrackGreetings = null;
		}

		if (_forgeIntro != null)
		{
			int c = _forgeIntro.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_forgeIntro[i] != null)
				{
					_forgeIntro[i].ReleaseSelf();
					_forgeIntro[i] = null;
				}
			}
			
			_forgeIntro = null;
		}

		if (_forgeGreetings != null)
		{
			int c = _forgeGreetings.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_forgeGreetings[i] != null)
				{
					_forgeGreetings[i].ReleaseSelf();
					_forgeGreetings[i] = null;
				}
			}
			
			_forgeGreetings = null;
		}

		if (_pubIntro != null)
		{
			int c = _pubIntro.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_pubIntro[i] != null)
				{
					_pubIntro[i].ReleaseSelf();
					_pubIntro[i] = null;
				}
			}
			
			_pubIntro = null;
		}

		if (_pubGreetings != null)
		{
			int c = _pubGreetings.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_pubGreetings[i] != null)
				{
					_pubGreetings[i].ReleaseSelf();
					_pubGreetings[i] = null;
				}
			}
			
			_pubGreetings = null;
		}

		if (_hallOfFameIntro != null)
		{
			int c = _hallOfFameIntro.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_hallOfFameIntro[i] != null)
				{
					_hallOfFameIntro[i].ReleaseSelf();
					_hallOfFameIntro[i] = null;
				}
			}
			
			_hallOfFameIntro = null;
		}

		if (_hallOfFameGreetings != null)
		{
			int c = _hallOfFameGreetings.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_hallOfFameGreetings[i] != null)
				{
					_hallOfFameGreetings[i].ReleaseSelf();
					_hallOfFameGreetings[i] = null;
				}
			}
			
			_hallOfFameGreetings = null;
		}

		if (_blackMarketIntro != null)
		{
			int c = _blackMarketIntro.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_blackMarketIntro[i] != null)
				{
					_blackMarketIntro[i].ReleaseSelf();
					_blackMarketIntro[i] = null;
				}
			}
			
			_blackMarketIntro = null;
		}

		if (_blackMarketGreetings != null)
		{
			int c = _blackMarketGreetings.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_blackMarketGreetings[i] != null)
				{
					_blackMarketGreetings[i].ReleaseSelf();
					_blackMarketGreetings[i] = null;
				}
			}
			
			_blackMarketGreetings = null;
		}
	}
}

/// <summary>
/// Serializable so Unity can store it as an element of the component's arrays; it stands in for a
/// nested array, which the inspector does not serialize directly.
/// </summary>
[System.Serializable]
public class SpeechDataArray
{
	public SpeechData[]		_speechs;
	
	/// <summary>
	/// Same pattern as the copy's release: each non-null speech is released and its slot cleared,
	/// then the array is dropped; a null array leaves nothing to do.
	/// </summary>
	public void ReleaseSelf()
	{
		if (_speechs != null)
		{
			int c = _speechs.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_speechs[i] != null)
				{
					_speechs[i].ReleaseSelf();
					_speechs[i] = null;
				}
			}
			
			_speechs = null;
		}
	}
}
