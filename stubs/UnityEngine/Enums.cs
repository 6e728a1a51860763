// Stand-in for Unity's small engine enums SystemLanguage, RuntimePlatform and WrapMode (Unity's numbers, the values the game names).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23
	}

	public enum RuntimePlatform
	{
		Android = 11
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}
}
