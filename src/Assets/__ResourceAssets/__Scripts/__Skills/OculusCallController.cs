/*
 * Spawns the monster types listed in the skill data as enemy-side characters at randomly chosen
 * positions. InitSkillData builds one Phase per listed type once, with no delay. Each cast reuses
 * those phases and only rewrites their positions. Invoke pauses attack and movement and starts the
 * animation chain. An Effect event fires any configured flash or shake and then calls
 * CallMonsters, and End events advance the clips until the skill completes.
 */
using UnityEngine;									// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;							// IEnumerator를 사용하려면 추가해야 함.

public sealed class OculusCallController : BaseSkillController, IAnimationModuleListener
{
	// 외부 설정.
	private OculusCallData				_skillData;							// 스킬에 관련된 정보.
	private Phase[]						_monsterCallData;					// 몬스터 소환 정보.

	#region Default
	void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if(_monsterCallData != null)
		{
			for(int i = 0; i < _monsterCallData.Length; i++)
			{
				_monsterCallData[i]		= null;
			}
			_monsterCallData			= null;
		}

		_skillData		= null;
	}
	#endregion


	#region Initialize
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);

		InitSkillData();
	}

	void InitSkillData()
	{
		_skillData						= (OculusCallData)_skillSet.skillData;
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Self;

		// An empty monsters list gives an empty array, so the cast still runs but spawns nothing.
		_monsterCallData						= new Phase[_skillData.monsters.Length];
		for(int i = 0; i < _monsterCallData.Length; i++)
		{
			_monsterCallData[i]					= new Phase();
			_monsterCallData[i]._forceType		= DRBelongForceType.Enemy;
			_monsterCallData[i]._phaseDelay		= 0f;
			_monsterCallData[i]._characterType	= _skillData.monsters[i];
		}
	}
	#endregion


	#region Invoke
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener		= listener;
		_currentAnimation		= 0;

		_attackModule.Pause();
		_moveModule.Pause();

		PlayAnimation();

		if(null != _behaviorListener)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	#endregion


	#region SkillProcess
	void PlayAnimation()
	{
		if(_aniDataArray.Length > _currentAnimation)
		{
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

		if(null != _behaviorListener)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}

	void CallMonsters()
	{
		foreach(Phase phase in _monsterCallData)
		{
			// The int overload of Random.Range excludes its upper bound, so each phase gets a
			// value from -1 to 4. The value is drawn separately for each monster and cast straight
			// to TopMiddleBottom.
			int randomPosition			= Random.Range(-1, 5);
			phase._position				= (TopMiddleBottom)randomPosition;
		}

		// All phases go to the stage manager in one call, after every position has been set.
		_invokerController.stageManager.SpawnEnemy(_monsterCallData);
	}
	#endregion		// SkillProcess.


	#region ReceiveEvent
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch(evt.eventType)
		{
			case CherryEventType.End:
				PlayAnimation();
				break;

			case CherryEventType.Effect:
				if(_skillData.flashEffect)
				{
					ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
				}

				if(_skillData.shakeEffect)
				{
					ImageEffect.instance.ScreenShaken(12f);
				}

				CallMonsters();
				break;
		}
	}
	#endregion
}
