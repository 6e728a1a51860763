// Stand-in for Unity's UnityEngine.KeyCode: the keys the game reads, with Unity's numbers.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		F = 102,
		G = 103,
		H = 104,
		J = 106,
		K = 107,
		N = 110,
		S = 115,
		V = 118,
		X = 120,
		Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
