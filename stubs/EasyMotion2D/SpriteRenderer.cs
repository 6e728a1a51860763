// Stand-in for the EasyMotion2D renderer's SpriteRenderer: keeps the sprite, color, depth, anchor and modes the game sets; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteRenderer : MonoBehaviour
	{
		public const int ANCHOR_MIDDLE_LEFT = (int)SpriteRendererAnchor.MiddleLeft;
		public const int ANCHOR_UPPER_CENTER = (int)SpriteRendererAnchor.UpperCenter;

		// A field, as the game changes color.a in place.
		public Color color = Color.white;
		public bool visible = true;
		public int depth;
		public SpriteRendererAnchor anchor = SpriteRendererAnchor.MiddleCenter;
		public SpriteRenderModeSetting renderMode;
		public SpriteRendererUpdateMode updateMode = SpriteRendererUpdateMode.EveryFrame;

		private Sprite _sprite;
		private readonly Dictionary<string, SpriteTransform> _spriteTransforms = new Dictionary<string, SpriteTransform>();

		public void AttachSprite(Sprite sprite)
		{
			_sprite = sprite;
		}

		public void Clear()
		{
			_sprite = null;
			_spriteTransforms.Clear();
		}

		// The part of the sprite at a bone path ("/root/BODY/..."); the game swaps weapon images through it.
		public SpriteTransform GetSpriteTransform(string path)
		{
			SpriteTransform spriteTransform;
			if (!_spriteTransforms.TryGetValue(path, out spriteTransform))
			{
				spriteTransform = new SpriteTransform();
				_spriteTransforms[path] = spriteTransform;
			}
			return spriteTransform;
		}

		// Blank sprites have no size: the box is the point at the renderer's position.
		public SpriteAABB boundingAABB
		{
			get
			{
				Vector3 position = transform.position;
				SpriteAABB aabb = new SpriteAABB();
				aabb.position = new Rect(position.x, position.y, 0f, 0f);
				return aabb;
			}
		}
	}

	public class SpriteTransform
	{
		public Sprite overrideSprite;
	}
}
