// Stand-in for the EasyMotion2D renderer's SpriteRenderModeSetting asset (a blend mode): a named asset, no shader.
namespace EasyMotion2D
{
	public class SpriteRenderModeSetting : UnityEngine.Object
	{
		public SpriteRenderModeSetting()
		{
		}
	}
}
