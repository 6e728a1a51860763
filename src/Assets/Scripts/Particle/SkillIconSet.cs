/*
 * Builds and runs a row of skill icons for the character on the parent transform, and tracks a
 * cooldown for each slot. Init reads the skill indices and cooldowns from the parent's
 * CharacterBehaviorController, lays out a frame, an icon and a blinder sprite per slot under a new
 * frame object, and leaves them all hidden. Spawn reserves one slot, blinks it, hides the other
 * slots and triggers the skill. StartCooling then waits until the blink callback clears _isBlink,
 * and starts a coroutine chain that shrinks the slot's blinder as the time runs out. Show and Hide
 * toggle the frame, and most icon methods return early when Init chose no icon set for the class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;

public class SkillIconSet : MonoBehaviour, IImageEffectCallback
{
	// reference
	GameSceneManager _gameSceneManager;

	// temp
	Transform _selfTransform = null;
	/// <summary>
	/// Parent of all per-slot sprites; Init creates it, and Show and Hide switch it on and off as a
	/// whole.
	/// </summary>
	Transform _skillFrame = null;

	int _numberOfSkill = 0;

	/// <summary>
	/// Per-slot arrays, each sized _numberOfSkill and indexed by slot number; they stay null when
	/// there are no skills or the class has no icon set.
	/// </summary>
	Transform[] _icons = null;
	SpriteRenderer[] _iconRenderers = null;
	SpriteRenderer[] _iconFrameRenderers = null;
	SpriteRenderer[] _blinderRenderers = null;
	Transform[] _blinderTransforms = null;
	bool[] _isRunning = null;
	/// <summary>
	/// Cooldown length per slot, taken from the controller; _remaintimeList holds the seconds left,
	/// which reach 0 or below when the slot is ready.
	/// </summary>
	float[] _cooltimeList = null;
	float[] _remaintimeList = null;
	/// <summary>
	/// Slot reserved by Spawn whose cooldown has not started yet, or -1 when none; while it is 0 or
	/// more, Spawn refuses every slot.
	/// </summary>
	int _targetPending = -1;
	/// <summary>
	/// Set when a blink starts and cleared by CompleteBlinking; StartCoolingCheck keeps waiting
	/// while it is true.
	/// </summary>
	bool _isBlink = false;
	bool _isShow = false;
	bool _haveIcon = false;

	ClassType _characterClassType;
	int[] _skillList = null;

	#region MonoBehaviour
	void OnDestroy()
	{
		ReleaseSelf();
	}

	/// <summary>
	/// Calls Clear on each renderer it still holds, then nulls every reference and array; it can
	/// run more than once because each array is null-checked first.
	/// </summary>
	public void ReleaseSelf()
	{
		_gameSceneManager = null;
		_skillFrame = null;
		_selfTransform = null;

		if( null != _icons )
		{
			int length = _icons.Length;
			Transform iconTf;
			for( int iLoop = 0; iLoop < length; ++iLoop )
			{
				iconTf = _icons[iLoop];
				if( null != iconTf ) _icons[iLoop] = null;
			}
			_icons = null;
		}

		if( null != _iconRenderers )
		{
			int length = _iconRenderers.Length;
			SpriteRenderer spriteRenderer;
			for( int iLoop = 0; iLoop < length; ++iLoop )
			{
				spriteRenderer = _iconRenderers[iLoop];
				if( null != spriteRenderer )
				{
					spriteRenderer.Clear();
					_iconRenderers[iLoop] = null;
				}
			}
			_iconRenderers = null;
		}

		if( null != _iconFrameRenderers )
		{
			int length = _iconFrameRenderers.Length;
			SpriteRenderer spriteRenderer;
			for( int iLoop = 0; iLoop < length; ++iLoop )
			{
				spriteRenderer = _iconFrameRenderers[iLoop];
				if( null != spriteRenderer )
				{
					spriteRenderer.Clear();
					_iconFrameRenderers[iLoop] = null;
				}
			}
			_iconFrameRenderers = null;
		}

		if( null != _blinderRenderers )
		{
			int length = _blinderRenderers.Length;
			SpriteRenderer spriteRenderer;
			for( int iLoop = 0; iLoop < length; ++iLoop )
			{
				spriteRenderer = _blinderRenderers[iLoop];
				if( null != spriteRenderer )
				{
					spriteRenderer.Clear();
					_blinderRenderers[iLoop] = null;
				}
			}
			_blinderRenderers = null;
		}

		if( null != _blinderTransforms )
		{
			int length = _blinderTransforms.Length;
			Transform blinderTf;
			for( int iLoop = 0; iLoop < length; ++iLoop )
			{
				blinderTf = _blinderTransforms[iLoop];
				if( null != blinderTf ) _blinderTransforms[iLoop] = null;
			}
			_blinderTransforms = null;
		}

		_isRunning = null;
		_cooltimeList = null;
		_remaintimeList = null;
		_skillList = null;
	}
	#endregion

	#region SkillIconSet
	void Awake()
	{
		_targetPending = -1;
		_isBlink = false;
		_selfTransform = transform;

		// Needs a GameSceneManager on the main camera; CooltimeRepeater reads its ableToControl
		// flag on every fixed step.
		_gameSceneManager = Camera.main.GetComponent<GameSceneManager>();
	}

	/// <summary>
	/// Must run after Awake, with this object parented under a CharacterBehaviorController; it
	/// returns early, leaving the arrays null, when the controller reports no skills.
	/// </summary>
	public void Init()
	{
		int iconSize = 100;
		Transform uiContainerTransform = GameObject.Find( "UIContainer" ).transform;
		int[] skillList = _selfTransform.parent.GetComponent<CharacterBehaviorController>().GetSkillIndex();
		_cooltimeList = _selfTransform.parent.GetComponent<CharacterBehaviorController>().GetSkillCoolTimes();
		// Sized from the cooldown list; slot numbers index both lists directly.
		_remaintimeList = new float[_cooltimeList.Length];
		_numberOfSkill = skillList.Length;
		if( 0 >= _numberOfSkill )
		{
			return;
		}

		float topPadding = 8f;
		float leftPadding = 8f;

		_skillFrame = new GameObject( "SkillFrame: " + _selfTransform.parent.name ).transform;
		_skillFrame.parent = uiContainerTransform;
		_skillFrame.localPosition = new Vector3( 0f, 640f, 0f );

		SpriteAsset spriteAssets = (SpriteAsset)Resources.Load( "SpriteAssets/SkillIcon100Assets", typeof( SpriteAsset ) );
		SpriteGroup[] spriteGroup = spriteAssets.spriteGroups;

		_characterClassType = _selfTransform.parent.GetComponent<CharacterBehaviorController>().characterData.classType;
		
		_haveIcon = true;
		int classTypeNumber;
		// Picks which sprite group of the asset holds this class's icons; a class with no numbered
		// case here gets no icons, and the method returns before it builds any slot sprites.
		switch( _characterClassType )
		{
		case ClassType.Swordman:
			classTypeNumber = 5;
			break;
		case ClassType.Knight:
			classTypeNumber = 3;
			break;
		case ClassType.Berserker:
			classTypeNumber = 2;
			break;
		case ClassType.Archer:
			classTypeNumber = 0;
			break;
		case ClassType.Wizard:
			classTypeNumber = 6;
			break;
		case ClassType.Mage:
			classTypeNumber = 4;
			break;
		case ClassType.Assassin:
			classTypeNumber = 1;
			break;
		case ClassType.DualFighter:
			_haveIcon = false;
			return;
		case ClassType.Criple:
			_haveIcon = false;
			return;
		case ClassType.SoulLinker:
			_haveIcon = false;
			return;
		default:
			_haveIcon = false;
			return;
		}

		if( _haveIcon )
		{
			_isRunning = new bool[_numberOfSkill];
			_icons = new Transform[_numberOfSkill];
			_iconRenderers = new SpriteRenderer[_numberOfSkill];
			_iconFrameRenderers = new SpriteRenderer[_numberOfSkill];
			_blinderRenderers = new SpriteRenderer[_numberOfSkill];
			_blinderTransforms = new Transform[_numberOfSkill];

			Sprite[] sprites = spriteGroup[classTypeNumber].frames;
			
			Vector3 skillBox5_1_Center = new Vector3( 50f, -50f, 0f );
			Vector3 skillBox5_1_Size = new Vector3( 100f, 100f, 1f );

			for( int iLoop = 0; iLoop < _numberOfSkill; ++iLoop )
			{
				// Slots run left to right, 108 units apart with an 8-unit inset: slot 2 sits at x
				// = 2 * 108 + 8 = 224, y = -8.
				Vector3 localPosition = new Vector3( iLoop * ( iconSize + leftPadding ) + topPadding, -topPadding, 0 );

				// icon frame
				CRSprite cursprite = new CRSprite( localPosition, UISettingValues.skillIconFrame, _skillFrame );
				SpriteRenderer render = cursprite.render;
				render.color.a = 1f;
				render.visible = false;
				_iconFrameRenderers[iLoop] = render;

				// skill icon
				cursprite = new CRSprite( true, localPosition, sprites[skillList[iLoop]], 57, SpriteRendererAnchor.UpperLeft, SpriteRenderModeType.AlphaBlend, iLoop.ToString(), _skillFrame );
				// The skill index chose the frame inside the class's sprite group and the slot
				// number names the object; the box collider added here covers the 100 by 100 icon,
				// right and down from its upper-left anchor.
				GameObject skillIcon = cursprite.selfTransform.gameObject;
				skillIcon.AddComponent( typeof( BoxCollider ) );
				BoxCollider tempBoxCollider = skillIcon.GetComponent<BoxCollider>();
				tempBoxCollider.center = skillBox5_1_Center;
				tempBoxCollider.size = skillBox5_1_Size;
				render = cursprite.render;
				render.color.a = 1f;
				render.visible = false;
				_icons[iLoop] = cursprite.selfTransform;
				_iconRenderers[iLoop] = render;

				// skill icon blinder
				cursprite = new CRSprite( localPosition, UISettingValues.skillIconBlinder, _skillFrame );
				render = cursprite.render;
				render.color = new Color( 0.5f, 0, 0, 0.6f );
				render.visible = false;
				Vector3 localScale = cursprite.selfTransform.localScale;
				localScale.y = 0;
				cursprite.selfTransform.localScale = localScale;
				_blinderRenderers[iLoop] = render;
				_blinderTransforms[iLoop] = cursprite.selfTransform;
			}
		}
		else
		{
			_icons = null;
			_iconRenderers = null;
			_iconFrameRenderers = null;
			_blinderRenderers = null;
			_blinderTransforms = null;
		}

		_isShow = false;
		// Every slot starts hidden until Show is called.
		_skillFrame.gameObject.SetActiveRecursively( false );
	}

	public bool IsRunning( int slotNum )
	{
		if( !_haveIcon ) return false;

		// Slot numbers at or beyond the skill count report false.
		if( slotNum < _numberOfSkill ) return _isRunning[slotNum];
		return false;
	}

	public void StartCooling( int slotNum )
	{
		if( _haveIcon && slotNum < _numberOfSkill ) StartCoroutine( StartCoolingCheck( slotNum ) );
	}

	/// <summary>
	/// Polls every 0.1 seconds until no blink is running, so the cooldown does not start during the
	/// Spawn blink. It then clears the reservation, fills the remaining time, grays the icon and
	/// starts the repeater.
	/// </summary>
	IEnumerator StartCoolingCheck( int slotNum )
	{
		yield return new WaitForSeconds( 0.1f );
		
		if( _isBlink )
		{
			StartCoroutine( StartCoolingCheck( slotNum ) );
		}
		else
		{
			_targetPending = -1;
			CoolTimeRepeatData coolTimeRepeatData = new CoolTimeRepeatData( slotNum );
			_remaintimeList[slotNum] = _cooltimeList[slotNum];
			_isRunning[slotNum] = true;
			if( _haveIcon ) ImageEffect.instance.ChangeRenderMode( _iconRenderers[slotNum], SpriteRenderModeType.GrayScale );
			StartCoroutine( CooltimeRepeater( coolTimeRepeatData ) );
			// Makes every slot visible again, but only if the frame is shown at the time.
			if( _haveIcon ) ActivateIcons();
		}
	}
	
	/// <summary>
	/// Runs once per fixed step by restarting itself. For example, a cooldown of 10 with 4 seconds
	/// left gives a blinder y scale of 0.4. When the time runs out, the icon returns to alpha
	/// blending, the blinder collapses, and the slot is freed and blinks.
	/// </summary>
	IEnumerator CooltimeRepeater( CoolTimeRepeatData coolTimeRepeatData )
	{
		yield return new WaitForFixedUpdate();

		if( _gameSceneManager.ableToControl )
		{
			int slotNum = coolTimeRepeatData._slotNum;
			float remainingTime = _remaintimeList[slotNum];
			Vector3 scale = _blinderTransforms[slotNum].localScale;
			
			if( 0 < remainingTime )
			{
				float currTime = Time.time;
				remainingTime -= Time.time - coolTimeRepeatData._lastTime;
				if( _haveIcon )
				{
					scale.y = remainingTime * ( 1f / _cooltimeList[slotNum] );
					_blinderTransforms[slotNum].localScale = scale;
				}
				_remaintimeList[slotNum] = remainingTime;
				coolTimeRepeatData._lastTime = currTime;
				StartCoroutine( CooltimeRepeater( coolTimeRepeatData ) );
			}
			else
			{
				if( _haveIcon )
				{
					ImageEffect.instance.ChangeRenderMode( _iconRenderers[slotNum], SpriteRenderModeType.AlphaBlend );
					scale.y = 0;
					_blinderTransforms[slotNum].localScale = scale;
				}
				_isRunning[slotNum] = false;
				Blink( slotNum );
			}
		}
		else
		{
			// While control is disabled the countdown pauses: only the timestamp moves forward, so
			// the paused span is never subtracted.
			float currTime = Time.time;
			coolTimeRepeatData._lastTime = currTime;
			StartCoroutine( CooltimeRepeater( coolTimeRepeatData ) );
		}
	}

	/// <summary>
	/// Reloads the skill list, then clears each slot's cooldown and blinks it. Outside revival, a
	/// Mage's skill with index 6 keeps its running cooldown; on revival any reserved slot is also
	/// released.
	/// </summary>
	public void ResetCoolTime( bool revival )
	{
		if( _haveIcon )
		{
			_skillList = _selfTransform.parent.GetComponent<CharacterBehaviorController>().GetSkillIndex();
		
			Vector3 localScale;
			for( int iLoop = 0; iLoop < _numberOfSkill; ++iLoop )
			{
				if( !revival )
				{
					if( _characterClassType == ClassType.Mage &&
					    _skillList[iLoop] == 6 )
					{
						continue;
					}
				}
				if( revival ) _targetPending = -1;
				localScale = _blinderTransforms[iLoop].localScale;
				localScale.y = 0;
				_blinderTransforms[iLoop].localScale = localScale;
				_remaintimeList[iLoop] = 0;
				_isRunning[iLoop] = false;
				Blink( iLoop );
			}
		}
	}

	public void CancelReserved()
	{
		_targetPending = -1;
	}

	public void Spawn( CharacterBehaviorController characterBehaviorController, int slotNum )
	{
		// Ignored while any slot is reserved or this slot is cooling. Otherwise the slot is
		// reserved, blinked and left as the only visible icon before the controller runs the
		// skill.
		if( 0 <= _targetPending || IsRunning(slotNum) ) return;
		_targetPending = slotNum;
		Blink( slotNum );
		DeactivateWithout( slotNum );
		characterBehaviorController.OnSkill( slotNum );
	}

	/// <summary>
	/// Flashes the icon with a glare color for 0.2 seconds, then restores its current color; this
	/// object receives the completion callback.
	/// </summary>
	void Blink( int slotNum )
	{
		if( !_haveIcon ) return;

		_isBlink = true;
		Color glareColor = new Color( 0.6f, 0.6f, 0.4f, 0 );
		BlinkData blinkData = new BlinkData( _icons[slotNum].GetComponent<SpriteRenderer>(),
		                                     0.2f,
		                                     glareColor,
		                                     _iconRenderers[slotNum].color,
		                                     true,
		                                     null,
		                                     (IImageEffectCallback)this,
		                                     null );
		ImageEffect.instance.Blink( blinkData );
	}

	void ActivateIcons()
	{
		if( !_haveIcon ) return;
		
		if( _isShow )
		{
			for( int iLoop = 0; iLoop < _numberOfSkill; ++iLoop )
			{
				_iconFrameRenderers[iLoop].visible = true;
				_iconRenderers[iLoop].visible = true;
				_blinderRenderers[iLoop].visible = true;
			}
		}
	}

	/// <summary>
	/// Compares transforms rather than indices; the excluded slot keeps whatever visibility it had.
	/// </summary>
	void DeactivateWithout( int exclusiveSlotNum )
	{
		if( !_haveIcon ) return;
		
		Transform exclusiveIcon = _icons[exclusiveSlotNum];
		for( int iLoop = 0; iLoop < _numberOfSkill; ++iLoop )
		{
			if( _icons[iLoop] != exclusiveIcon )
			{
				_iconFrameRenderers[iLoop].visible = false;
				_iconRenderers[iLoop].visible = false;
				_blinderRenderers[iLoop].visible = false;
			}
			else
			{ }
		}
	}

	public void Show()
	{
		if( !_haveIcon ) return;
		
		if( 0 >= _numberOfSkill ) return;
		if( !_isShow )
		{
			_isShow = true;
			_skillFrame.gameObject.SetActiveRecursively( true );
			// With a reserved slot, only that slot's icon and blinder appear, and its frame stays
			// hidden.
			if( 0 > _targetPending )
			{
				for( int iLoop = 0; iLoop < _numberOfSkill; ++iLoop )
				{
					_iconRenderers[iLoop].visible = true;
					_iconFrameRenderers[iLoop].visible = true;
					_blinderRenderers[iLoop].visible = true;
				}
			}
			else
			{
				_iconRenderers[_targetPending].visible = true;
				_iconFrameRenderers[_targetPending].visible = false;
				_blinderRenderers[_targetPending].visible = true;
			}
		}
	}
	
	public void Hide()
	{
		if( !_haveIcon ) return;
		
		if( 0 >= _numberOfSkill ) return;
		if( _isShow )
		{
			_isShow = false;

			_skillFrame.gameObject.SetActiveRecursively( false);
			for( int iLoop = 0; iLoop < _numberOfSkill; ++iLoop )
			{
				_iconFrameRenderers[iLoop].visible = false;
				_iconRenderers[iLoop].visible = false;
				_blinderRenderers[iLoop].visible = false;
			}
		}
	}
	#endregion

	#region ImageEffect Callback
	public void CompleteFading( CallbackParamData param )
	{ }
	
	/// <summary>
	/// Blink completion is the only callback handled here; clearing the flag lets a waiting
	/// StartCoolingCheck begin its cooldown.
	/// </summary>
	public void CompleteBlinking( CallbackParamData param )
	{
		_isBlink = false;
	}
	
	public void CompleteZooming( CallbackParamData param )
	{ }
	
	public void CompleteMoving( CallbackParamData param )
	{ }
	
	public void CompleteRotating( CallbackParamData param )
	{ }
	
	public void CompleteScaling( CallbackParamData param )
	{ }
	
	public void CompleteBlackOut( CallbackParamData param )
	{ }
	
	public void CompleteWhiteOut( CallbackParamData param )
	{ }
	
	public void CompleteTextElevator( CallbackParamData param )
	{ }
	
	public void CompleteNumberElevator( CallbackParamData param )
	{ }
	#endregion
}
