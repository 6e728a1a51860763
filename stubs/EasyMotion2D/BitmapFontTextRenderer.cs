// Stand-in for the EasyMotion2D renderer's BitmapFontTextRenderer: a SpriteRenderer that keeps its text, font and scale; draws nothing.
namespace EasyMotion2D
{
	public class BitmapFontTextRenderer : SpriteRenderer
	{
		public string text = "";
		public BitmapFont font;
		public float scaleFactor = 1f;
	}
}
