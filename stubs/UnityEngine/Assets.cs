// Stand-in for Unity's art assets Texture and AudioClip: blank placeholders named by their Resources path.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public sealed class AudioClip : Object
	{
	}
}
