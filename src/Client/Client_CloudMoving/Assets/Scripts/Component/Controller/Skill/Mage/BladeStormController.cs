/*
 * Runs the Blade Storm skill: Invoke plays the invoker's animation clips in sequence, and each
 * clip's Effect event starts a coroutine that drops 21 blade effects, 0.1 seconds apart, one into
 * each cell of a 7 by 3 grid in random order. The grid spans the screen width plus a margin,
 * offset by the camera X sampled when the coroutine starts, and spans the field height. Each blade
 * slows and damages every available opponent whose box overlaps the blade's range. The grid and
 * the shared hit payload are built once in Init, and the damage amount is refreshed at the start
 * of each storm.
 */
using System.Collections;
using UnityEngine;

public sealed class BladeStormController : BaseSkillController, IAnimationModuleListener
{
	/// <summary>
	/// These constants describe the 7 column by 3 row grid and its 200 unit margin, but InitEffect
	/// and ShowEffect write the same numbers as literals, so editing only the constants changes
	/// nothing.
	/// </summary>
	private const int AREA_DIVIDING_COUNT_X = 7;

	private const int AREA_DIVIDING_COUNT_Y = 3;

	private const int AREA_DIVIDING_TOTAL_COUNT = 21;

	private const int AREA_OUT_OFFSET_X = 200;

	private BladeStormData _skillData;

	/// <summary>
	/// Scratch list of cell indices, refilled with 0..20 at each storm and used up as cells are
	/// drawn.
	/// </summary>
	private int[] _areaNumbers;

	/// <summary>
	/// Grid cells indexed as column * 3 + row, with X relative to the camera and Y in field
	/// coordinates.
	/// </summary>
	private DividedAreaCoordinate[] _dividedAreas;

	/// <summary>
	/// Interval for screen flashes: with 3, blades 0, 3, ..., 18 flash, which is seven flashes per
	/// storm.
	/// </summary>
	private int _displayEffectCount;

	public BladeStormController()
	{
	}

	private void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		if (_dividedAreas != null)
		{
			for (int i = 0; i < _dividedAreas.Length; i++)
			{
				_dividedAreas[i] = null;
			}
			_dividedAreas = null;
		}
		_skillData = null;
		_areaNumbers = null;
	}

	/// <summary>
	/// InitSendingData reads slowTime and changingColor from _skillData, so InitSkillData must run
	/// before it.
	/// </summary>
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	private void InitSkillData()
	{
		_skillData = (BladeStormData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	private void InitEffect()
	{
		_displayEffectCount = 3;
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.BladeStorm, 0f, 0f);
		// Column width spreads the screen width plus the 200 unit margin over 7 columns; for
		// example, a 1200 wide screen gives 200 per column.
		float num = (CameraUtil.instance.screenWidth + 200f) / 7f;
		float num2 = (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) / 3;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float num6 = 0f;
		_dividedAreas = new DividedAreaCoordinate[21];
		for (int i = 0; i < 21; i++)
		{
			int num7 = i / 3;
			int num8 = i % 3;
			// Columns start 100 units left of the camera X, so with a width of 200, column 0 spans
			// -100..99 and column 6 spans 1100..1299.
			num3 = num * (float)num7 - 100f;
			num4 = num3 + num - 1f;
			num5 = num2 * (float)num8 + (float)Values.FIELD_HEIGHT_MIN;
			// The -1 keeps neighbouring cells from sharing a border value.
			num6 = num5 + num2 - 1f;
			_dividedAreas[i] = new DividedAreaCoordinate(num3, num4, num5, num6);
		}
		_areaNumbers = new int[21];
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionEffectData = null;
		// Entry 0 is the moving speed slow for slowTime, tinted with changingColor, and entry 1 is
		// current HP; SetSendingData fills both by index, so this order must stay.
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.MovingSpeed, _skillData.slowTime, 0f);
		ColorEffectData colorData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
		conditionEffectData.colorData = colorData;
		_sendingData.conditionEffectList.Add(conditionEffectData);
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(conditionEffectData);
		_sendingData.damageMotion = true;
	}

	private void SetSendingData()
	{
		// Damage is totalAtk * damageMultiple * (1 + addedPowerPercent / 100), negated as an HP
		// change; for example, 100 * 1.5 * 1.2 gives -180.
		float num = _statusData.totalAtk;
		num *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
		num *= -1f;
		_sendingData.conditionEffectList[1].effectValue = num;
		_sendingData.conditionEffectList[1].valueType = ApplicationValueType.Constant;
		num = _skillData.slowPercent;
		_sendingData.conditionEffectList[0].effectValue = num;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;
	}

	/// <summary>
	/// Pauses attacking, stops movement and starts the clip chain before notifying the listener;
	/// the End event of each clip advances the chain.
	/// </summary>
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
		_attackModule.Pause();
		_moveModule.Stop();
		PlayAnimation();
		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	/// <summary>
	/// Plays the clip at _currentAnimation and advances the index, and once every clip has played
	/// it ends the skill; it faces the invoker by its scale sign before each clip.
	/// </summary>
	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
			int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}

	private IEnumerator ShowEffect()
	{
		// The camera X is read once, so every blade in this storm is placed relative to where the
		// camera was when the storm began.
		float currentCameraPositionX = CameraUtil.instance.CurrentPositionX();
		// The payload is filled once per storm, so all 21 blades deal the same damage.
		SetSendingData();
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 effectPosition = _invokerTransform.position;
		for (int i = 0; i < 21; i++)
		{
			_areaNumbers[i] = i;
		}
		int indexMax = 20;
		for (int j = 0; j < 21; j++)
		{
			// Draws one of the cells still unused; moving the last live entry into the drawn slot
			// and shrinking indexMax means no cell repeats, so all 21 cells are hit once each.
			int areaIndex = UnityEngine.Random.Range(0, indexMax);
			int areaNumber = _areaNumbers[areaIndex];
			effectPosition.x = _dividedAreas[areaNumber].GetRandomX() + currentCameraPositionX;
			effectPosition.y = _dividedAreas[areaNumber].GetRandomY();
			_areaNumbers[areaIndex] = _areaNumbers[indexMax];
			indexMax--;
			int depth = CommonMethod.CheckDepth(effectPosition.y);
			// The effect is drawn one depth step from the value CheckDepth returns for its Y.
			_effects[0].Show(effectPosition, direction, depth - 1, null);
			if (_skillData.flashEffect && j % _displayEffectCount == 0)
			{
				ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
			}
			if (_skillData.shakeEffect)
			{
				ImageEffect.instance.ScreenShaken(12f);
			}
			CheckCollision(effectPosition);
			// 21 blades at 0.1 seconds each make the storm last about 2.1 seconds.
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void CheckCollision(Vector3 effectPosition)
	{
		float effectiveRangeX = _skillData.effectiveRangeX;
		float effectiveRangeY = _skillData.effectiveRangeY;
		float x = effectPosition.x;
		float y = effectPosition.y;
		// A target is hit when |dx| <= effectiveRangeX + halfSizeX and |dy| <= effectiveRangeY +
		// halfSizeY; for example, a range of 80 and a half width of 30 reach 110 units
		// horizontally. One target can be hit by several blades.
		CharacterBehaviorController[] opponentCharacterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for (int i = 0; i < opponentCharacterList.Length; i++)
		{
			float num = Mathf.Abs(x - opponentCharacterList[i].selfTransform.position.x);
			float num2 = Mathf.Abs(y - opponentCharacterList[i].selfTransform.position.y);
			if (!(num > effectiveRangeX + opponentCharacterList[i].halfSizeX) && !(num2 > effectiveRangeY + opponentCharacterList[i].halfSizeY) && opponentCharacterList[i].IsAvailableTarget())
			{
				opponentCharacterList[i].OnHit(_sendingData);
			}
			opponentCharacterList[i] = null;
		}
		opponentCharacterList = null;
	}

	/// <summary>
	/// Effect starts a coroutine that runs alongside the clip chain, and End plays the next clip.
	/// </summary>
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
		case CherryEventType.End:
			PlayAnimation();
			break;
		case CherryEventType.Effect:
			StartCoroutine(ShowEffect());
			break;
		}
	}
}
