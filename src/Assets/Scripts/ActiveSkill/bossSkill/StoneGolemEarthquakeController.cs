/*
 * Runs the boss earthquake skill. A row of punch animations hits a box in front of the caster, and
 * a Fire event then drops ten rocks, one in each cell of a 5 by 2 grid laid over the visible
 * field. Both attacks use Attacking payloads, one for punches and one for rocks, and their damage
 * is filled in once per cast. Animation events arrive through ReceiveAnimationEvent. Each rock's
 * own Collision event comes back through ReceiveEffectEvent and is checked against its own small
 * box.
 */
using UnityEngine;

/// <summary>
/// 스톤 골렘 피버 스킬 컨트롤러
/// </summary>
public sealed class StoneGolemEarthquakeController : BaseSkillController,
	IAnimationModuleListener,
	IEffectListener
{
	/// <summary>
	/// Together with the next constant, this gives 10 grid cells, indexed in column-major order.
	/// </summary>
	private const	int		AREA_DIVIDING_COUNT_X		= 5;
	private const	int		AREA_DIVIDING_COUNT_Y		= 2;
	private const	int		AREA_DIVIDING_TOTAL_COUNT	= AREA_DIVIDING_COUNT_X * AREA_DIVIDING_COUNT_Y;
	/// <summary>
	/// Shrinks the usable width by 100 and shifts every cell right by 50, because subtracting half
	/// of -100 adds 50.
	/// </summary>
	private const	int		AREA_OUT_OFFSET_X			= -100;
	
	
	private StoneGolemEarthquakeData	_skillData;

	/// <summary>
	/// A scratch pool of cell numbers, refilled for each rock volley so that no cell is picked
	/// twice.
	/// </summary>
	private		int[]					_areaNumbers;
	private		DividedAreaCoordinate[]	_dividedAreas;
	
	/// <summary>
	/// A separate payload so that rocks can use rockDamageMultiple while punches use
	/// punchDamageMultiple.
	/// </summary>
	private		InvokerData				_secondSendingData;
	
	/// <summary>
	/// Counts Collision events in the current cast: counts 1 to 4 alternate between the two punch
	/// offsets, and 5 or more shows the last-punch dust.
	/// </summary>
	private		int						_punchCount;
		

	// 초기화----------------------------------------------------------
	void OnDestroy ()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf ()
	{
		base.ReleaseSelf();
		
		if (_dividedAreas != null)
		{
			for (int i = 0; i < _dividedAreas.Length; ++i)
			{
				_dividedAreas[i]	= null;
			}
			
			_dividedAreas	= null;
		}
		
		_skillData	= null;
		_areaNumbers	= null;
	}

	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet) 
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	private void InitSkillData ()
	{
		_skillData			= (StoneGolemEarthquakeData)_skillSet.skillData;
		
		_skillData.invokableTarget	= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Around;
	}
	
	private void InitEffect ()
	{
		_effects		= new EffectExecuter[3];
		_effects[0]		= new EffectExecuter(EffectId.StoneGolemEarthquakePunch, 0.0F, 0);
		_effects[1]		= new EffectExecuter(EffectId.StoneGolemDust, 0.0F, 0);
		_effects[2]		= new EffectExecuter(EffectId.StoneGolemEarthquakeRock, 0.0F, 0);
		
		// For example, a screenWidth of 1100 gives (1100 - 100) / 5 = 200 per column.
		float	widthEqualInterval	= (CameraUtil.instance.screenWidth + AREA_OUT_OFFSET_X) / AREA_DIVIDING_COUNT_X;
		float	heightEqualInterval	= (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) / AREA_DIVIDING_COUNT_Y;
		float	minX				= 0.0F;
		float	maxX				= 0.0F;
		float	minY				= 0.0F;
		float	maxY				= 0.0F;
		
		_dividedAreas	= new DividedAreaCoordinate[AREA_DIVIDING_TOTAL_COUNT];
		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; ++i)
		{
			// Column-major order: i = 7 gives column 3, row 1.
			int	xArea	= i /  AREA_DIVIDING_COUNT_Y;
			int	yArea	= i % AREA_DIVIDING_COUNT_Y;
			
			// With 200-wide columns, column 3 gives minX = 600 + 50 = 650 and maxX = 849. These
			// values are screen-relative; ShowRockEffect adds the camera x later.
			minX	= (widthEqualInterval * xArea) - (AREA_OUT_OFFSET_X * 0.5F);
			// The -1 keeps neighbouring cells from sharing an edge coordinate.
			maxX	= (minX + widthEqualInterval) - 1.0F;
			minY	= (heightEqualInterval * yArea) + Values.FIELD_HEIGHT_MIN;
			maxY	= (minY + heightEqualInterval) - 1.0F;
			
			_dividedAreas[i]	= new DividedAreaCoordinate(minX, maxX, minY, maxY);
		}
		
		_areaNumbers	= new int[AREA_DIVIDING_TOTAL_COUNT];
	}
	
	private void InitSendingData ()
	{
		_sendingData		= new InvokerData(_invokerController, InvokerDataType.Attacking);
		
		ConditionEffectData	hpConditionEffect	= null;
		hpConditionEffect	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0F, 0.0F);
		
		// Both payloads hold 0 damage until SetSendingData runs in Invoke.
		_sendingData.conditionEffectList.Add(hpConditionEffect);	// CurrentHp
		
		_sendingData.damageMotion	= true;
		
		
		_secondSendingData	= new InvokerData(_invokerController, InvokerDataType.Attacking);
		
		hpConditionEffect	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0F, 0.0F);
		
		_secondSendingData.conditionEffectList.Add(hpConditionEffect);	// CurrentHp
	
		_secondSendingData.damageMotion	= true;
	}
	
	private void SetSendingData ()
	{
		// For example, totalAtk 100 with punchDamageMultiple 1.5 gives -150 as a Constant
		// CurrentHp change. The sign flip makes both damages negative.
		float	damage	= (float)_statusData.totalAtk;
		damage	*= _skillData.punchDamageMultiple;
		damage	*= -1.0F;
		
		_sendingData.conditionEffectList[0].effectValue	= damage;
		_sendingData.conditionEffectList[0].valueType	= ApplicationValueType.Constant;
		
		damage	= (float)_statusData.totalAtk;
		damage	*= _skillData.rockDamageMultiple;
		damage	*= -1.0F;
		
		_secondSendingData.conditionEffectList[0].effectValue	= damage;
		_secondSendingData.conditionEffectList[0].valueType	= ApplicationValueType.Constant;
	}
	
	// 실행----------------------------------------------------------

	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill (_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener	= listener;
		
		_currentAnimation	= 0;
		_punchCount			= 0;
	
		_attackModule.Pause();	// 공격 중지
		_moveModule.Stop();		// 이동 정지
		
		PlayAnimation();
		
		// Damage is taken from totalAtk once, at cast time. Rocks that land seconds later still
		// use these values.
		SetSendingData();
		
		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	private void PlayAnimation ()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
			// Applies the current facing again before each clip.
			int	direction	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);
			
			CherryAnimationData	aniData		= _aniDataArray[_currentAnimation];
			
			_animationModule.Play(aniData, this);
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}
	
	protected override void EndSkill ()
	{
		_currentAnimation	= 0;
		_punchCount	= 0;
		
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	
	private void ShowPunchEffect (bool isLeft)
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
			
		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12.0f);
		}		
		
		int		direction		= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		Vector3	effectPosition	= _invokerTransform.position;
		Vector3	localScale		= _invokerTransform.localScale;
		
		if (isLeft == true)
		{
			// Odd punches place the effect 200 ahead in the facing direction and even punches 160
			// ahead, with the sign taken from localScale.x.
			effectPosition.x	+= (200 * direction);
		}
		else
		{
			effectPosition.x	+= (160 * direction);
		}

		_effects[0].Show(effectPosition, localScale, direction, _invokerRenderer.depth - 1);
	}
	
	private void ShowLastPunchEffect ()
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
			
		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12.0f);
		}		
		
		int		direction		= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		Vector3	effectPosition	= _invokerTransform.position;
		Vector3	localScale		= _invokerTransform.localScale;
		
		effectPosition.x	+= 200;

		_effects[1].Show(effectPosition, localScale, direction, _invokerRenderer.depth - 1);
	}
	
	private System.Collections.IEnumerator ShowRockEffect ()
	{
		// The camera x is read once, so all ten rocks are placed relative to where the camera was
		// when the volley started.
		float	currentCameraPositionX	= CameraUtil.instance.CurrentPositionX();
		int		direction	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		Vector3 effectPosition		= _invokerTransform.position;
		
		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; ++i)
		{
			_areaNumbers[i]		= i;
		}
		
		int		indexMax			= AREA_DIVIDING_TOTAL_COUNT - 1;
		
		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; ++i)
		{
			// Each pick is swapped out for the last live slot, and the pool then shrinks by one.
			// Every pick removes one cell, so the ten passes land exactly one rock in each cell.
			int	areaIndex			= Random.Range(0, indexMax);
			int	areaNumber			= _areaNumbers[areaIndex];
			
			effectPosition.x		= _dividedAreas[areaNumber].GetRandomX() + currentCameraPositionX;
			effectPosition.y		= _dividedAreas[areaNumber].GetRandomY();
				
			_areaNumbers[areaIndex]	= _areaNumbers[indexMax];
			indexMax--;
			
			int		depth		= CommonMethod.CheckDepth(effectPosition.y);
		
			// Passing this as the listener routes the rock's Collision event to
			// ReceiveEffectEvent, where the rock's damage is applied.
			_effects[2].Show(effectPosition, direction, depth - 1, this);
			
			// Rocks fall 0.3 s apart, so the tenth one appears 2.7 s after the first.
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	private void CheckCollision ()
	{
		_punchCount++;
		
		int		direction	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);	
		// With the default invokingRange of 300, the half width is 150. Because the centre sits
		// 150 ahead, the box runs from the caster's x to 300 in front.
		float	halfRangeX	= _skillData.invokingRange * 0.5F;
		// The vertical half-height is the caster's half height plus 10, the value of
		// AREA_DIVIDING_TOTAL_COUNT.
		float	halfRangeY	= _invokerController.halfSizeY + AREA_DIVIDING_TOTAL_COUNT;
		
		float	rangeCenterX	= _invokerTransform.position.x + (halfRangeX * direction);
		float	rangeCenterY	= _invokerTransform.position.y;
		
		if (_punchCount < 5)
		{
			if (_punchCount % 2 == 1)
			{
				ShowPunchEffect(true);
			}
			else
			{
				ShowPunchEffect(false);
			}
		}
		else
		{
			ShowLastPunchEffect();
		}
		
		CharacterBehaviorController[]	targets	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		
		for (int i = 0; i < targets.Length; ++i)
		{
			float	distanceX	= Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
			float	distanceY	= Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);
			
			// A target is hit only when both gaps are within the combined half sizes, an
			// axis-aligned box overlap.
			if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY)
			{
				targets[i]	= null;
				continue;
			}
			
			if (targets[i].IsAvailableTarget())
			{
				targets[i].OnHit(_sendingData);
			}
			
			targets[i]	= null;
		}
		
		targets	= null;
	}
	
	private void CheckRockCollision (Vector3 effectPosition)
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
			
		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12.0f);
		}		

		// The rock's effective ranges serve directly as half extents; the data defaults are 100
		// and 50.
		float 	halfRangeX = _skillData.effectiveRangeX;
		float	halfRangeY = _skillData.effectiveRangeY;
		
		float	rangeCenterX	= effectPosition.x;
		float	rangeCenterY	= effectPosition.y;
		
		CharacterBehaviorController[]	targets	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		
		for (int i = 0; i < targets.Length; ++i)
		{
			float	distanceX	= Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
			float	distanceY	= Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);
			
			if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY)
			{
				targets[i]	= null;
				continue;
			}
			
			if (targets[i].IsAvailableTarget())
			{
				targets[i].OnHit(_secondSendingData);
			}
			
			targets[i]	= null;
		}
		
		targets	= null;
	}

	#region IAnimationModuleListener
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
			case CherryEventType.End :
				PlayAnimation();
				break;
			
			case CherryEventType.Collision :
				CheckCollision();
				break;
				
			case CherryEventType.Fire :
				// Each Fire event starts its own coroutine, so the volley runs over later frames
				// while the animations keep going.
				StartCoroutine(ShowRockEffect());
				break;
		}
	}
	
	#endregion // IAnimationModuleListener
	
	#region IEffectListener
	
	public void ReceiveEffectEvent (CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch (evt.eventType)
		{
			case CherryEventType.Collision :
				// evt.position is where that rock reported its collision, and it becomes the
				// centre of the damage box.
				CheckRockCollision(evt.position);
				break;
		}
	}
	
	#endregion // IEffectListener
}
