// Stand-in for the EasyMotion2D renderer's BitmapFont asset: a named font with no glyphs.
namespace EasyMotion2D
{
	public class BitmapFont : UnityEngine.Object
	{
		public BitmapFont()
		{
		}
	}
}
