/*
 * Runs an area-bombardment skill that strikes nine cells covering the visible field. The invoker
 * plays its clips in order, and an Effect animation event shows a cast effect at the invoker. A
 * Fire event starts a coroutine that hits each cell once in random order, 0.3 seconds apart.
 * InitEffect precomputes the nine cells, with camera-relative x and field y. ShowHitEffect adds
 * the camera x captured when it starts, shows a hit effect at a random point in each cell and
 * damages opponents near that point. Damage is computed once per coroutine into the shared
 * _sendingData.
 */
using UnityEngine;
using System.Collections;

public sealed class PhoenixController : BaseSkillController, IAnimationModuleListener //발동 유닛
{

	/// <summary>
	/// Splits the field into a 3 × 3 grid of nine cells; AREA_DIVIDING_TOTAL_COUNT sizes both
	/// _dividedAreas and _areaNumbers.
	/// </summary>
	private const int AREA_DIVIDING_COUNT_X = 3;
	private const int AREA_DIVIDING_COUNT_Y = 3;
	private const int AREA_DIVIDING_TOTAL_COUNT = AREA_DIVIDING_COUNT_X * AREA_DIVIDING_COUNT_Y;
	private const int AREA_OUT_OFFSET_X = 0;
	/// <summary>
	/// Added to every cell's minimum y, which shifts the grid 50 units above FIELD_HEIGHT_MIN.
	/// </summary>
	private const int AREA_OUT_OFFSET_Y = 50;

	PhoenixData _skillData;

	/// <summary>
	/// Scratch pool of cell numbers, refilled and drawn down on each ShowHitEffect run.
	/// </summary>
	int[] _areaNumbers;
	DividedAreaCoordinate[] _dividedAreas;
	/// <summary>
	/// The flash fires on every second hit; see ShowHitEffect.
	/// </summary>
	int _displayEffectCount;

	//상속 메서드: Mono
	void OnDestroy()
	{
		ReleaseSelf();
	}

	//상속 메서드: BaseSkillController
	public override void ReleaseSelf ()
	{
		base.ReleaseSelf ();

		if (_dividedAreas != null) {
			for (int i = 0; i < _dividedAreas.Length; i ++) {
				_dividedAreas[i] = null;
			}

			_dividedAreas = null;
		}

		_skillData = null;
		_areaNumbers = null;
	}

	//상속 메서드: BaseSkillController
	/*** 스킬 초기화 ***/
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit (invokerController, skillSet);

		InitSkillData ();
		InitEffect ();
		InitSendingData ();
	}

	//로컬 메서드: Init
	void InitSkillData()
	{
		_skillData = (PhoenixData)_skillSet.skillData;

		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	//로컬 메서드: Init
	void InitEffect()
	{
		_displayEffectCount = 2;
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter (EffectId.PhoenixRun1, 0, 0);
		_effects [1] = new EffectExecuter (EffectId.PhoenixRun2, 0, 0);


		// Width of one column: the screen width divided by three.
		float screenWidthHalf = CameraUtil.instance.screenWidth / AREA_DIVIDING_COUNT_X;
		float areaHeight = (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) / AREA_DIVIDING_COUNT_Y;
		float minX = 0; 
		float maxX = 0;
		float minY = 0;
		float maxY = 0;

		_dividedAreas = new DividedAreaCoordinate[AREA_DIVIDING_TOTAL_COUNT];

		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; i ++) {
			// Example: i = 5 gives column 1 and row 2, so minX = width/3 and minY = 2 × areaHeight
			// + FIELD_HEIGHT_MIN + 50. The -1 on each max keeps neighbouring cells from sharing a
			// boundary value.
			int offsetX = i / AREA_DIVIDING_COUNT_X;
			int offsetY = i % AREA_DIVIDING_COUNT_X;

			minX = screenWidthHalf * offsetX;
			maxX = minX + screenWidthHalf - 1;
			minY = areaHeight * offsetY + (Values.FIELD_HEIGHT_MIN + AREA_OUT_OFFSET_Y);
			maxY = minY + areaHeight - 1;

			_dividedAreas[i] = new DividedAreaCoordinate (minX, maxX, minY, maxY);
		}

		_areaNumbers = new int[AREA_DIVIDING_TOTAL_COUNT];
	}

	//로컬 메서드: Init
	void InitSendingData()
	{
		_sendingData = new InvokerData (_invokerController, InvokerDataType.Attacking);

		ConditionEffectData conditionEffectData = null;

		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(conditionEffectData);

		_sendingData.damageMotion = true;
	}

	//로컬 메서드: InitSendingData
	void SetSendingData()
	{
		//계산하여 _sendingData에 반영
		float damage = _statusData.totalAtk;
		damage *= _skillData.damageMultiple * (1f + (_addedPowerPercent * 0.01f));
		damage *= -1f;

		_sendingData.conditionEffectList[0].effectValue = damage;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}

	//상속 메서드: BaseSkillController
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;

		_attackModule.Pause();
		_moveModule.Stop();
		PlayAnimation ();

		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	//로컬 메서드: Invoke
	void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length) {
			// Re-applies the current facing before each clip; this skill does not turn toward a
			// target.
			int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);

			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation ++;
		} else {
			EndSkill();
		}
	}

	//상속 메서드: Skill
	protected override void EndSkill()
	{
		_currentAnimation = 0;

		_invokerController.CompleteSkill (_invokerController, skillData.skillId);

		if (_behaviorListener != null) {
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}

	void ShowEffect()
	{
		Vector3 position = _invokerTransform.position;
		Vector3 scale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		_effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1);
	}

	IEnumerator ShowHitEffect()
	{
		// Captured once, so all nine hits use the camera position from the start even if the
		// camera moves while the coroutine runs.
		float currentCameraPositionX = CameraUtil.instance.CurrentPositionX ();

		SetSendingData ();

		int direction = CommonMethod.CheckDirection (_invokerTransform.localScale.x);

		Vector3 effectPosition = _invokerTransform.position;

		// Refilling the pool means every run starts with all nine cell numbers.
		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; i ++) {
			_areaNumbers[i] = i;
		}

		int indexMax = AREA_DIVIDING_TOTAL_COUNT - 1;
		int areaIndex = 0;
		int areaNumber = 0;

		for (int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; i ++) {
			// Swap-remove draw: the chosen entry is overwritten by the last live one and the pool
			// shrinks, so each cell is used exactly once. Unity's integer Random.Range excludes
			// its max, so the last live slot is picked only after it has been swapped down; when
			// indexMax is 0, Range returns 0.
			areaIndex = Random.Range(0, indexMax);
			areaNumber = _areaNumbers[areaIndex];

			effectPosition.x = _dividedAreas[areaNumber].GetRandomX() + currentCameraPositionX;
			effectPosition.y = _dividedAreas[areaNumber].GetRandomY();

			_areaNumbers[areaIndex] = _areaNumbers[indexMax];
			indexMax --;

			// The draw depth is derived from the hit's y position, and the effect is placed one
			// below it.
			int depth = CommonMethod.CheckDepth(effectPosition.y);

			_effects[1].Show(effectPosition, direction, depth - 1);

			// With _displayEffectCount 2, flashes fall on hits 0, 2, 4, 6 and 8, five per run,
			// while the shake, if enabled, happens on every hit.
			if(_skillData.flashEffect && (i % _displayEffectCount) == 0) {
				ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
			}
			if(_skillData.shakeEffect) {
				ImageEffect.instance.ScreenShaken(12f);
			}

			// Each hit tests opponents against a range box around its own point, so one target can
			// be struck by several cells in a single run.
			CheckCollision(effectPosition);

			yield return new WaitForSeconds(0.3f);
		}
	}

	/// <summary>
	/// A target is hit when |dx| ≤ effectiveRangeX + halfSizeX, |dy| ≤ effectiveRangeY + halfSizeY,
	/// and IsAvailableTarget is true.
	/// </summary>
	void CheckCollision(Vector3 effectPosition)
	{
		float effectiveRangeX = _skillData.effectiveRangeX;
		float effectiveRangeY = _skillData.effectiveRangeY;
		float thisX = effectPosition.x;
		float thisY = effectPosition.y;
		
		CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		
		for (int i = 0; i < targets.Length; i ++) {
			float distanceX = Mathf.Abs (thisX - targets [i].selfTransform.position.x);
			float distanceY = Mathf.Abs (thisY - targets [i].selfTransform.position.y);
			
			bool isInRange = distanceX <= effectiveRangeX + targets [i].halfSizeX && distanceY <= effectiveRangeY + targets [i].halfSizeY;
			
			if (isInRange && targets [i].IsAvailableTarget ()) {
				targets [i].OnHit (_sendingData);
			}
			
			targets [i] = null;
		}
		
		targets = null;
	}

	//상속 메서드: IAnimationModuleListener
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType) {
		case CherryEventType.End:			PlayAnimation();
			break;
			
		case CherryEventType.Effect:
			ShowEffect();
			break;
		
		case CherryEventType.Fire:
			// Running the hits as a coroutine lets the nine timed strikes go on while the
			// animation sequence continues.
			StartCoroutine (ShowHitEffect ());
			break;
		}
	}
}
