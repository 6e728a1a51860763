/*
 * Runs a summon skill. The invoker plays its animations and spawns the configured monsters on each
 * Fire event. It then leaves the field until no non-boss enemies remain or a time limit passes,
 * and finally teleports back to a random point on screen. During the skill the invoker has no
 * collider, no AI and no buffs, and opponents drop it as a target. Control passes from animation
 * End events to a coroutine started after the last animation, then to the teleport, whose
 * CompleteMove callback ends the skill.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public sealed class OrcHeroWizardCallData : BaseActiveSkillData
{
    /********************************************************************
        Inspector serialized members
    *********************************************************************/
	[SerializeField]
	private CharacterType[] _monsters = null;

    /********************************************************************
        Properties
    *********************************************************************/
	public CharacterType[] monsters
	{
		get
		{
			return _monsters;
		}
	}

    /********************************************************************
        Methods
    *********************************************************************/
	public override void Init()
    {
        _skillId = SkillId.OrcHeroWizardCall;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 0;
    }
}

public sealed class OrcHeroWizardCallController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener
{
	/********************************************************************
		Member variables
	*********************************************************************/
	private OrcHeroWizardCallData			_skillData							= null;
	/// <summary>
	/// One Phase per configured monster, built once in Init; CallMonsters only rewrites their
	/// positions before each spawn.
	/// </summary>
	private Phase[]							_monsterCallData					= null;


	/********************************************************************
		Constant members
	*********************************************************************/
	private static readonly float           LIMIT_TIME_INTO_BATTLE_AREA         = 20.0f;

	/********************************************************************
		Mono behaviour events
	*********************************************************************/
	void	OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if (null != _monsterCallData)
		{
			for (int i = 0; i < _monsterCallData.Length; i++)
			{
				_monsterCallData[i] = null;
			}

			_monsterCallData = null;
		}

		_skillData = null;
	}

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);
		InitSkillData();
    }

    private void InitSkillData()
	{
		_skillData = (OrcHeroWizardCallData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
		_monsterCallData = new Phase[_skillData.monsters.Length];

		for (int i = 0; i < _monsterCallData.Length; i++)
		{
			_monsterCallData[i] = new Phase();
			// Each summon is an enemy-force phase with no delay, and its character type follows
			// the data's monsters array, index for index.
			_monsterCallData[i]._forceType = DRBelongForceType.Enemy;
			_monsterCallData[i]._phaseDelay = 0.0f;
			_monsterCallData[i]._characterType = _skillData.monsters[i];
		}
	}

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
		_currentAnimation = 0;
		_attackModule.Stop();
		_moveModule.Stop();
		// Takes the invoker out of play: buffs are removed, AI and collider are switched off, and
		// every opponent releases it as a target. EndSkill restores only the collider and the AI.
		_invokerController.buffModule.RemoveAllBuff();
		_invokerController.DeactivateAI();
		_invokerCollider.enabled = false;
		CharacterBehaviorController[] targetList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < targetList.Length; i++)
		{
			targetList[i].ReleaseTarget(_invokerController);
			targetList[i] = null;
		}

		targetList = null;
		_invokerController.attackedLocationDisposer.ResetAllLocation();
        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        }
		else
		{
			// Once the last animation has ended, the invoker is parked at HIDE_POSITION and the
			// waiting coroutine starts.
			_invokerTransform.position = Values.HIDE_POSITION;
			StartCoroutine(CheckCallMonsterCount());
		}
    }

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerCollider.enabled = true;
		_invokerController.ActivateAI();
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
	}

    private void CallMonsters()
    {
		for (int i = 0; i < _monsterCallData.Length; i++)
		{
			// Integer Random.Range excludes the maximum, so each monster gets a value from -1 to
			// 4, cast directly to TopMiddleBottom.
			int random = Random.Range(-1, 5);
			_monsterCallData[i]._position = (TopMiddleBottom)random;
		}

        // All phases spawn together, and each Fire event spawns the whole set again.
        _invokerController.stageManager.SpawnEnemy(_monsterCallData);
    }

    private IEnumerator CheckCallMonsterCount()
    {
        // Timeline: wait 3 s, then check once per second for at most 20 s, then wait 1 s more. The
        // return therefore happens between about 4 and 24 s after hiding.
        yield return new WaitForSeconds(3.0f);
        float passedTime = 0.0f;

        while (true)
        {
            // The loop stops as soon as the enemy list holds no non-boss character; an empty list
            // also passes.
            bool intoBattleArea = true;

            var enemies = _invokerController.stageManager.enemies;
            int size = enemies.Count;

            for (int i = 0; i < size; i++)
            {
                if (false == enemies[i].characterData.isBoss)
                {
                    intoBattleArea = false;
                    break;
                }
            }

            if (intoBattleArea)
            {
                break;
            }

            float waitTime = 1.0f;
            yield return new WaitForSeconds(waitTime);
            passedTime += waitTime;

            if (LIMIT_TIME_INTO_BATTLE_AREA <= passedTime)
            {
                break;
            }
        }

        yield return new WaitForSeconds(1.0f);
        Vector3 destination = RandomPosition();
        // Teleport reports back to CompleteMove, which ends the skill.
        _moveModule.Teleport(destination, this);
    }

    private Vector3 RandomPosition()
    {
        const float TOP_LIMIT_OFFSET = 70.0f;
        float left = CameraUtil.instance.CurrentPositionX() + TOP_LIMIT_OFFSET;
        float right = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth - TOP_LIMIT_OFFSET;
        float bottom = Values.FIELD_HEIGHT_MIN;
        float top = Values.FIELD_HEIGHT_MAX;
        // The minimum distance is half the allowed span minus 20 on each axis; e.g. spans of 1140
        // by 200 give 550 by 80. A sample is accepted when it is farther than that on either axis.
        float minRangeX = (right - left) * 0.5f - 20.0f;
        float minRangeY = (top - bottom) * 0.5f - 20.0f;
        float randX = 0.0f;
        float randY = 0.0f;

        while (true)
        {
            randX = Random.Range(left, right);
            randY = Random.Range(bottom, top);
            // Distance is measured from the invoker's current position, which at this point is
            // HIDE_POSITION.
            float diffX = Mathf.Abs(randX - _invokerTransform.position.x);
            float diffY = Mathf.Abs(randY - _invokerTransform.position.y);

            if (minRangeX < diffX || minRangeY < diffY)
            {
                break;
            }
        }

        return new Vector3(randX, randY, 0.0f);
    }

	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
		case CherryEventType.End:
            PlayAnimation();
            break;

		// Fire events in the animation data trigger the summon.
		case CherryEventType.Fire:
			CallMonsters();
			break;
        }
    }

    public void CompleteMove(CharacterBehaviorController moverController)
    {
        EndSkill();
    }

    public void CompleteOneAttack(CharacterBehaviorController invokerController) { }
    public void OnOneAttaking(CharacterBehaviorController invokerController) { }
    public void CompleteHit(CharacterBehaviorController hittedController) { }
    public void CompleteAppear(CharacterBehaviorController selfController) { }
    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) { }
    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable) { }
    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) { }
    public void ChangeCondition(ConditionType condition) { }
}
