/*
 * Wraps one sprite renderer that shows a character illustration for a speech dialog, anchored at
 * the top of the screen on the left, center or right. The constructor and ChangePortrait both load
 * the sprite for an illustration type from a sprite asset. AdjustPortraitSetting then places it,
 * and mirroring flips it by negating the x scale. The last type, offset, mirroring and area are
 * kept, so ChangePortrait reloads the sprite only when the type changes and otherwise repositions
 * or flips only what differs.
 */
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
using Sprite = EasyMotion2D.Sprite;

public class SpeechPortrait : CompoundSprite
{
	private SpriteRenderer _spriteRenderer = null;
	/// <summary>
	/// These fields hold the settings last applied; ChangePortrait compares against them.
	/// </summary>
	private IllustAssetGroupType _oldPortraitIllust;
	private float _oldOffsetX;
	private bool _oldMirrored;
	private IllistHArea _oldAreaX;
	
	private int _depth;
	
	public SpeechPortrait( IllustAssetGroupType type, int depth, float offsetX, bool mirrored, IllistHArea areaX, Transform parent ) : base( parent )
	{
		this._selfTransform.name = "portrait";
		this._oldPortraitIllust = type;
		this._oldOffsetX		= offsetX;
		this._oldMirrored		= mirrored;
		this._oldAreaX			= areaX;
		this._depth	= depth;
		
		// The renderer is added to this object, then kept hidden while its mode, depth and sprite
		// are set.
		this._selfTransform.gameObject.AddComponent( typeof( SpriteRenderer ) );
		this._spriteRenderer = this._selfTransform.GetComponent<SpriteRenderer>();
		this._spriteRenderer.visible = false;

		this._spriteRenderer.updateMode = SpriteRendererUpdateMode.TransformChanged;
		ImageEffect.instance.ChangeRenderMode( this._spriteRenderer, SpriteRenderModeType.AlphaBlend );
		this._spriteRenderer.depth = this._depth;
		this._spriteRenderer.Clear();
		

		// With Nothing, the renderer stays empty until ChangePortrait gets a real type.
		if( type != IllustAssetGroupType.Nothing )
		{
			SpriteAsset sa = Resources.Load( "SpriteAssets/IllustAssets", typeof( SpriteAsset ) ) as SpriteAsset;
			
			Sprite s = null;
			// Types below 17 index the IllustAssets groups directly and use their first frame.
			// Later types index frames of the first StoryAssets group: type 17 gives frame 3, and
			// type 20 gives frame 20 - 17 + 3 = 6.
			if( ( int )type < 17 )
			{
				SpriteGroup[] sgs = sa.spriteGroups;
				Sprite[] ss = sgs[(int)type].frames;
				s = ss[0];
			}
			else
			{
				int index = ( int )type - 17 + 3;
				sa = Resources.Load( "SpriteAssets/" + AssetFileType.StoryAssets, typeof( SpriteAsset ) ) as SpriteAsset;
				s = sa.spriteGroups[0].frames[index];
			}
            
			this._spriteRenderer.AttachSprite( s );
			
			// A newly attached sprite starts fully transparent, so it stays unseen until it is
			// faded in.
			this._spriteRenderer.color.a = 0.0f;
			
			this.AdjustPortraitSetting( type, offsetX, areaX );
		}
		
		if( mirrored == true )
		{
			Vector3 scale = this.selfTransform.localScale;
			// Only a positive x scale is negated, so an already mirrored transform is not flipped
			// back.
			if( scale.x > 0.0f ) { scale.x *= -1.0f; }
			this.selfTransform.localScale = scale;
		}

		this.AddSprite( this._spriteRenderer );
		
		this._spriteRenderer.visible = true;
	}
	
	public SpriteRenderer spriteRenderer { get { return this._spriteRenderer; } }
	
	//-------------------------------------------------------------------------------------------
	public void ChangePortrait( IllustAssetGroupType type, float offsetX, bool mirrored, IllistHArea areaX )
	{
		this._spriteRenderer.visible = false;

		if( type == IllustAssetGroupType.Nothing )
		{
			this._spriteRenderer.Clear();
			
			this._oldPortraitIllust	= type;
			this._oldOffsetX		= offsetX;
			this._oldMirrored		= mirrored;
			this._oldAreaX			= areaX;
			
			// Returns with the renderer still hidden. Recording Nothing as the old type makes the
			// next real type reload its sprite.
			return;
		}
		
		//change illust
		if( this._oldPortraitIllust != type )
		{
			this._spriteRenderer.Clear();
			Sprite s = null;
			
			if( ( int )type < 17 )
			{
				SpriteAsset sa = Resources.Load( "SpriteAssets/IllustAssets", typeof( SpriteAsset ) ) as SpriteAsset;
				SpriteGroup[] sgs = sa.spriteGroups;
				Sprite[] ss = sgs[(int)type].frames;
				s = ss[0];
			}
			else
			{
				int index = ( int )type - 17 + 3;		// 3은 기존에 있던 sprite 카운트이다..
				SpriteAsset sa = Resources.Load( "SpriteAssets/" + AssetFileType.StoryAssets, typeof( SpriteAsset ) ) as SpriteAsset;
				s = sa.spriteGroups[0].frames[index];
			}
				
			this._spriteRenderer.AttachSprite( s );
			
			this.SetPositioning( type, offsetX, areaX );
			this.SetMirrored( mirrored );
		}
		else
		{
			// Same illustration: position and flip are redone only when their inputs differ from
			// the last call.
			if( offsetX != this._oldOffsetX || areaX != this._oldAreaX )	{ this.SetPositioning( type, offsetX, areaX ); }
			if( mirrored != this._oldMirrored )								{ this.SetMirrored( mirrored ); }
		}
		
		//save infomation
		this._oldPortraitIllust	= type;
		this._oldOffsetX		= offsetX;
		this._oldMirrored		= mirrored;
		this._oldAreaX			= areaX;
		
		this._spriteRenderer.visible = true;
	}
	
	private void SetPositioning( IllustAssetGroupType type, float offsetX, IllistHArea areaX )
	{
		this.AdjustPortraitSetting( type, offsetX, areaX );
	}
	
	private void SetMirrored( bool mirrored )
	{
		// The sign of the x scale stores the mirroring; each branch changes it only when it is
		// wrong, so repeated calls have no effect.
		Vector3 scale = this.selfTransform.localScale;
		if( mirrored == true )
		{
			if( scale.x > 0.0f ) { scale.x *= -1.0f;}
		}
		else
		{
			if( scale.x < 0.0f ) { scale.x *= -1.0f; }
		}
		this.selfTransform.localScale = scale;
	}
	
	private void AdjustPortraitSetting( IllustAssetGroupType type, float offsetX, IllistHArea areaX )
	{
		SpriteRendererAnchor anchor;
		float portraitPositionX;
		
		// Stays 0, so it adds nothing to the positions below.
		float areaLen = 0.0f;
		switch( areaX )
		{
			case IllistHArea.Left:		anchor = SpriteRendererAnchor.UpperLeft; break;
			case IllistHArea.Center:	anchor = SpriteRendererAnchor.UpperCenter; break;
			case IllistHArea.Right:		anchor = SpriteRendererAnchor.UpperRight; break;
			// An unknown area falls back to the left anchor.
			default						: anchor = SpriteRendererAnchor.UpperLeft; break;
		}
		this._spriteRenderer.anchor = anchor;
	
		switch( anchor )
		{
			// With offsetX 40: Left gives x -40, Center gives half the screen width minus 40, and
			// Right gives the screen width minus 40. The y is always the fixed screen height, so
			// upper anchors hang the sprite from the top edge.
			case SpriteRendererAnchor.UpperLeft		: portraitPositionX = 0.0f - offsetX - areaLen;						break;
			case SpriteRendererAnchor.UpperCenter	: portraitPositionX = CameraUtil.instance.fixedHalfScreenWidth - offsetX;							break;
			case SpriteRendererAnchor.UpperRight	: portraitPositionX = CameraUtil.instance.fixedScreenWidth - offsetX + areaLen;						break;
			default									: portraitPositionX = 0.0f;															break;
		}
		
		this._selfTransform.localPosition = new Vector3( portraitPositionX, CameraUtil.instance.fixedScreenHeight, 0.0f );
	}
	
	private Vector3 PortraitFacePosition( IllustSpriteType type )
	{
		return new Vector3( 0.0f, 0.0f, 0.0f );
	}
}
