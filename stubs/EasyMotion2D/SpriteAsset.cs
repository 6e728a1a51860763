// Stand-in for the EasyMotion2D renderer's sprite atlas: SpriteAsset, SpriteGroup and Sprite hold names only, no pixels.
using System;
using UnityEngine;

namespace EasyMotion2D
{
	public class Sprite : UnityEngine.Object
	{
		public Sprite()
		{
		}
	}

	[Serializable]
	public class SpriteGroup
	{
		// A blank group (art with no file) answers this many blank frames: the game indexes frames by item,
		// mercenary, portrait or shadow numbers, all well below it.
		private const int BlankFrameCount = 256;

		public string name;

		[SerializeField]
		private Sprite[] _frames;

		public Sprite[] frames
		{
			get
			{
				if (_frames == null || _frames.Length == 0)
				{
					_frames = new Sprite[BlankFrameCount];
					for (int i = 0; i < BlankFrameCount; i++)
						_frames[i] = new Sprite { name = name + "/" + i };
				}
				return _frames;
			}
		}
	}

	public class SpriteAsset : UnityEngine.Object
	{
		// A blank asset answers this many blank groups: the game indexes groups by small enums.
		private const int BlankGroupCount = 64;

		[SerializeField]
		private SpriteGroup[] _spriteGroups;

		public SpriteAsset()
		{
		}

		public SpriteGroup[] spriteGroups
		{
			get
			{
				if (_spriteGroups == null || _spriteGroups.Length == 0)
				{
					_spriteGroups = new SpriteGroup[BlankGroupCount];
					for (int i = 0; i < BlankGroupCount; i++)
						_spriteGroups[i] = new SpriteGroup { name = name + "/" + i };
				}
				return _spriteGroups;
			}
		}
	}
}
