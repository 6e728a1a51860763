/*
 * Runs the bomb goblin's random-bomb skill as a chain of callbacks. Invoke pauses attacking and
 * moving, then plays the skill clips in order, and each End event starts the next clip. A Fire
 * event launches a straight bomb upward. An Effect event starts a coroutine that drops bomb
 * markers one at a time into cells of a 3 by 2 grid over the visible field, and each marker's
 * Bounding and Collision events show an explosion and deal damage. After the last clip the goblin
 * runs to four random far-off points in turn, then ends the skill and stuns itself.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public sealed class BombGoblinRandomBombController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener, IEffectListener
{
	#region BombGoblinRandomBomb::Field

	/// <summary>
	/// Spawn offset handed to the fire data; its x also sets how far ahead of the goblin, in its
	/// facing direction, the upward bomb is aimed.
	/// </summary>
	private static Vector2 _startPositionOffset = new Vector2(30f, 60f);

	/// <summary>
	/// x축 폭을 나누는 횟수: x축 폭을 3등분 함
	/// </summary>
	private const int AREA_DIVIDING_COUNT_X = 3;
	/// <summary>
	/// y축 폭을 나누는 횟수: y축 폭을 2로 나눔
	/// </summary>
	private const int AREA_DIVIDING_COUNT_Y = 2;
	/// <summary>
	/// 나눠진 area의 총 갯수
	/// </summary>
	private const int AREA_DIVIDING_TOTAL_COUNT = 6;

	/// <summary>
	/// 화면 밖으로 나가서 터질 경우의 화면 x축 범위 offset
	/// </summary>
	private const int AREA_OUT_OFFSET_X = -100;

	/// <summary>
	/// Height above the goblin that Fire aims the straight bomb at.
	/// </summary>
	private const float RANGE_Y = 700;

	/// <summary>
	/// 이펙트의 발동 횟수
	/// </summary>
	private const int EFFECT_FIRE_COUNT = 6;

	/// <summary>
	/// 도망가는 이동 회수
	/// </summary>
	private const int RUN_COUNT = 4;

	/// <summary>
	/// Pool of area numbers for one drop sequence: ShowBombDownEffect refills it with 0 to 5 and
	/// shrinks its live range by one per drop.
	/// </summary>
	private int[] _areaNumbers = null;
	/// <summary>
	/// Six grid cells, built once in InitEffect, with x relative to the camera's left edge and y in
	/// field coordinates; cell i is column i / 2 and row i % 2.
	/// </summary>
	private DividedAreaCoordinate[] _dividedAreas = null;
	private BombGoblinRandomBombData _skillData;
	private FireData _fireData = new FireData();

	/// <summary>
	/// Number of run-away moves started in the current cast; RunAway ends the skill once this
	/// reaches RUN_COUNT.
	/// </summary>
	private int _currentRunCount = 0;

	/// <summary>
	/// Payload the goblin applies to itself in EndSkill, carrying only a stun that lasts
	/// groggyTime.
	/// </summary>
	private InvokerData _groggyData = null;

	#endregion


	#region BombGoblinRandomBomb::Method

	/// <summary>
	/// Unity calls this when the object is destroyed, so the release also happens without an
	/// explicit ReleaseSelf call.
	/// </summary>
	private void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if (_dividedAreas != null)
		{
			int length = _dividedAreas.Length;

			for (int i = 0; i < length; ++i)
			{
				_dividedAreas[i] = null;
			}

			_dividedAreas = null;
		}

		if (_fireData != null)
		{
			_fireData.ReleaseSelf();
			_fireData = null;
		}

		_skillData = null;
	}


	/// <summary>
	/// The order matters: InitSendingData reads groggyTime from the _skillData that InitSkillData
	/// sets, and InitFireData passes on the _sendingData that InitSendingData creates.
	/// </summary>
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);

		InitSkillData();

		InitEffect();

		InitSendingData();

		InitFireData();
	}


	private void InitSkillData()
	{
		// The as cast yields null for any other data type, and the next line would then throw, so
		// the skill set must carry BombGoblinRandomBombData.
		_skillData = _skillSet.skillData as BombGoblinRandomBombData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;

		// The groggy clip is registered here so that EndSkill can play it on the invoker later.
		_invokerController.animationModule.AddClip(_skillData.groggyAnimation);
	}

	private void InitEffect()
	{
		int effectCount = 2;

		_effects = new EffectExecuter[effectCount];

		// Slot 0 is the falling marker shown by ShowBombDownEffect and slot 1 is the explosion
		// shown by ShowBoomEffect; each one receives this controller as listener when it is shown.
		_effects[0] = new EffectExecuter(EffectId.BombDown, 0f, 0f);
		_effects[1] = new EffectExecuter(EffectId.BombExplosion, 0f, 0f);

		// Each column is a third of the screen width minus 100; a 1000-wide screen gives three
		// columns 300 wide.
		float dividedAreaXLength = (CameraUtil.instance.screenWidth + AREA_OUT_OFFSET_X) / AREA_DIVIDING_COUNT_X;
		float dividedAreaYLength = (Values.FIELD_HEIGHT_MAX-Values.FIELD_HEIGHT_MIN) / 2;

		float minX = 0f;
		float maxX = 0f;
		float minY = 0f;
		float maxY = 0f;

		_dividedAreas = new DividedAreaCoordinate[AREA_DIVIDING_TOTAL_COUNT];

		for(int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; ++i)
		{
			// Index i from 0 to 5 maps to column i / 2 and row i % 2, so i = 3 is column 1, row 1.
			int indexX = i / AREA_DIVIDING_COUNT_Y;
			int indexY = i % AREA_DIVIDING_COUNT_Y;

			// Subtracting AREA_OUT_OFFSET_X / 2 adds 50 and centres the trimmed width: 300-wide
			// columns span 50..349, 350..649 and 650..949 from the camera's left edge.
			minX = dividedAreaXLength * (indexX) - AREA_OUT_OFFSET_X / 2;
			maxX = minX + dividedAreaXLength - 1;
			// Rows start at FIELD_HEIGHT_MIN, so row 0 is the lower-y half of the field band and
			// row 1 is the upper-y half.
			minY = dividedAreaYLength * (indexY) + Values.FIELD_HEIGHT_MIN;
			maxY = minY + dividedAreaYLength - 1;

			_dividedAreas[i] = new DividedAreaCoordinate(minX, maxX, minY, maxY);
		}

		_areaNumbers = new int[AREA_DIVIDING_TOTAL_COUNT];
	}

	private void InitSendingData()
	{
		// The damage entry at index 0 starts at 0; SetSendingData fills it in just before the
		// markers drop.
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData tempConditionEffectData = null;


		tempConditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(tempConditionEffectData);
		_sendingData.damageMotion = true;

		_groggyData = new InvokerData (_invokerController, InvokerDataType.Attacking);
		tempConditionEffectData = new ConditionEffectData (ConditionEffectType.Stun, StatusType.None,
			_skillData.groggyTime, 0f);
		_groggyData.conditionEffectList.Add(tempConditionEffectData);
	}

	private void InitFireData()
	{
		// The fire data keeps a reference to _sendingData, so later SetSendingData calls change
		// what it carries; the upward bomb has no hit effect attached.
		_fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.StraightBomb);
		_fireData.sendingData = _sendingData;
		_fireData.hitEffect = null;
		_fireData.isPiercing = false;
		_fireData.isBounding = false;
		_fireData.duplicationHit = false;
	}

	/// <summary>
	/// Damage is totalAtk times damageMultiple times (1 + addedPowerPercent / 100), negated so it
	/// lowers CurrentHp. For example, attack 100, multiple 1.5 and 20 percent give 180, which is
	/// stored as -180.
	/// </summary>
	private void SetSendingData()
	{
		float totalAtk = _statusData.totalAtk;
		totalAtk *= _skillData.damageMultiple * (1 + _addedPowerPercent * 0.01f);
		totalAtk *= -1;

		_sendingData.conditionEffectList[0].effectValue = totalAtk;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}



	/// <summary>
	/// Resetting the clip index and the run counter makes a recast start from the first clip.
	/// Attacking is paused and movement stopped before the first clip plays, and the listener hears
	/// StartSkill only after playback begins.
	/// </summary>
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;

		_currentAnimation = 0;

		_currentRunCount = 0;

		_attackModule.Pause();
		_moveModule.Stop();

		PlayAnimation();

		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	private void PlayAnimation()
	{
		// Every End event from the animation module comes back here. Once all clips have played,
		// control passes to the run-away loop instead of ending the skill.
		if (_currentAnimation < _aniDataArray.Length)
		{
			int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);

			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			++_currentAnimation;
		}
		else
		{
			StartCoroutine(RunAway());
		}
	}

	private IEnumerator RunAway( )
	{
		// RunAway and CompleteMove form a loop: each finished move calls RunAway again, so the
		// goblin makes four runs before EndSkill.
		if (RUN_COUNT <= _currentRunCount) 
		{
			EndSkill ();
			yield break;
		} else {
			yield return new WaitForSeconds (0.01f);
			RunRandomPosition ();
		}
	}

	private void RunRandomPosition()
	{
		_currentRunCount++;

		float offset = 50f;
		float minX = CameraUtil.instance.CurrentPositionX() + offset;
		float maxX = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth - offset;
		float minY = Values.FIELD_HEIGHT_MIN;
		float maxY = Values.FIELD_HEIGHT_MAX;

		// A candidate is accepted once it is farther than half the span minus 20 from the goblin
		// on either axis, and drawing repeats until one is. With a 960-wide screen the x span is
		// 860, so the x threshold is 410.
		float absX = (maxX - minX) * 0.5f - 20;
		float absY = (maxY - minY) * 0.5f - 20;

		float randomPositionX = 0;
		float randomPositionY = 0;

		while (true)
		{
			randomPositionX = UnityEngine.Random.Range(minX, maxX);
			randomPositionY = UnityEngine.Random.Range(minY, maxY);

			var absXSkill = Mathf.Abs (randomPositionX - _invokerTransform.position.x);
			var absYSkill = Mathf.Abs (randomPositionY - _invokerTransform.position.y);
			if(absX < absXSkill){
				break;
			}
			if(absY < absYSkill){
				break;
			}
		}

		Vector3 destination = new Vector3(randomPositionX, randomPositionY, 0f);

		// Passing this controller as listener makes arrival call CompleteMove, which continues the
		// run loop.
		_moveModule.Move(destination, _statusData.defaultRunMov, MovingType.Run, this);
	}

	private void Fire()
	{
		// The target lies RANGE_Y above the goblin and _startPositionOffset.x ahead of it. With
		// direction -1 and the goblin at (500, 200), the target is (470, 900).
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 destination = _invokerTransform.position;
		destination.x += direction * _startPositionOffset.x;
		destination.y += RANGE_Y;

		_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
		_fireData.SetDestination(destination, FireDestinationType.None);

		ProjectileManager.instance.Fire(_fireData);
	}

	private IEnumerator ShowBombDownEffect()
	{
		// The camera x is read once, so all six drops use the same screen origin even if the
		// camera moves during the waits.
		float currentCameraPositionX = CameraUtil.instance.CurrentPositionX();

		SetSendingData();

		Vector3 effectPosition = _invokerTransform.position;

		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; ++i)
		{
			_areaNumbers[i] = i;
		}

		int indexMax = AREA_DIVIDING_TOTAL_COUNT - 1;

		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; ++i)
		{
			// Random.Range with ints excludes its upper bound, so the index is drawn from 0 to
			// indexMax - 1.
			int areaIndex = UnityEngine.Random.Range(0, indexMax);
			int areaNumber = _areaNumbers[areaIndex];

			// Cell x values are relative to the screen, so the camera x is added to place the drop
			// in the world; cell y values are already field coordinates.
			effectPosition.x = _dividedAreas[areaNumber].GetRandomX() + currentCameraPositionX;
			effectPosition.y = _dividedAreas[areaNumber].GetRandomY();

			// The last live entry is copied over the chosen slot and the live range shrinks, which
			// removes the chosen number from later picks in this run.
			_areaNumbers[areaIndex] = _areaNumbers[indexMax];

			indexMax -= 1;

			int depth = CommonMethod.CheckDepth(effectPosition.y);
			Vector3 scale = CommonMethod.CheckScale(effectPosition.y);

			_effects[0].Show(effectPosition, scale, 1, depth - 1, this);

			// Drops are spaced 0.3 seconds apart, so the six drops take about 1.8 seconds.
			yield return new WaitForSeconds(0.3f);
		}
	}

	private void ShowBoomEffect(EffectChannelController effectChannel)
	{
		// The explosion takes the marker channel's own position and scale.
		Vector3 boomPosition = effectChannel.selfTransform.position;
		Vector3 boomScale = effectChannel.selfTransform.localScale;
		int boomDepth = CommonMethod.CheckDepth(boomPosition.y);

		_effects[1].Show(boomPosition, boomScale, 1, boomDepth - 1, this);
	}

	private void CheckCollision(Vector3 effectPosition)
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}


		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12f);
		}

		// A target is hit when both axes pass: with effectiveRangeX 100 and halfSizeX 30, anything
		// up to 130 away in x qualifies, and y must pass the same kind of test. Targets that are
		// not available take no hit.
		float absRangeX = _skillData.effectiveRangeX;
		float absRangeY = _skillData.effectiveRangeY;

		float posX = effectPosition.x;
		float posY = effectPosition.y;

		CharacterBehaviorController[] opponentCharacterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		int length = opponentCharacterList.Length;
		float absX = 0;
		float absY = 0;
		for (int i = 0; i < length; ++i)
		{
			absX = Mathf.Abs(posX - opponentCharacterList[i].selfTransform.position.x);
			absY = Mathf.Abs(posY - opponentCharacterList[i].selfTransform.position.y);

			if (absX <= absRangeX + opponentCharacterList[i].halfSizeX && absY <= absRangeY + opponentCharacterList[i].halfSizeY)
			{
				if (opponentCharacterList[i].IsAvailableTarget())
				{
					opponentCharacterList[i].OnHit(_sendingData);
				}
			}

			opponentCharacterList[i] = null;
		}
		opponentCharacterList = null;
	}

	/// <summary>
	/// Completion is reported to the invoker and then to the listener before the goblin stuns
	/// itself, so the groggy state starts after the skill counts as finished.
	/// </summary>
	protected override void EndSkill()
	{
		_currentRunCount = 0;
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}

		_invokerController.OnHit (_groggyData);
		// The clip is played with no listener, so its End event does not re-enter PlayAnimation.
		_invokerController.animationModule.Play (_skillData.groggyAnimation, null);
	}

	#endregion


	#region BombGoblinRandomBomb::IAnimationModuleListener

	/// <summary>
	/// End advances the clip chain, Fire launches the upward bomb and Effect starts the drop
	/// sequence; all other event types are ignored.
	/// </summary>
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
			case CherryEventType.End:
				PlayAnimation();
				break;
			case CherryEventType.Fire:
				Fire();
				break;
			case CherryEventType.Effect:
				StartCoroutine(ShowBombDownEffect());
				break;
		}
	}

	#endregion


	#region BombGoblinRandomBomb::IEffectListener

	/// <summary>
	/// Events from both effect slots arrive here: Bounding replaces a marker with an explosion, and
	/// Collision deals damage at the event position.
	/// </summary>
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch (evt.eventType)
		{
			case CherryEventType.Bounding:
				ShowBoomEffect(channel);
				break;
			case CherryEventType.Collision:
				CheckCollision(evt.position);
				break;
		}
	}

	#endregion

	#region IMoveModuleListener implementation

	public void CompleteMove (CharacterBehaviorController moverController)
	{
		StartCoroutine(RunAway( ));
	}

	#endregion

	#region IAttackModuleListener implementation
	/// <summary>
	/// These are empty stubs for the listener interfaces; the callbacks do nothing for this skill.
	/// </summary>
	public void CompleteOneAttack (CharacterBehaviorController invokerController)
	{		
	}

	public void OnOneAttaking (CharacterBehaviorController invokerController)
	{		
	}

	public void CompleteHit (CharacterBehaviorController hittedController)
	{		
	}
	#endregion

	#region IBehaviorModuleListener implementation

	public void CompleteAppear (CharacterBehaviorController selfController)
	{
	}

	public void CompleteSkill (CharacterBehaviorController invokerController, SkillId skillId)
	{
		
	}


	public void StartSkill (CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
	{
	}

	public void CancelBehavior (CharacterBehaviorController invokerController, ConditionType condition)
	{
	}

	public void ChangeCondition(ConditionType condition)
	{
	}

	#endregion
}
