/*
 * Summons the monster types listed in the skill data as enemy-side spawns while the invoker's
 * attack and movement are paused. InitSkillData builds one Phase per listed type once, with no
 * delay. Each cast reuses those Phase objects and only rewrites their spawn position. Invoke
 * starts the animation chain. An Effect event fires any configured flash or shake and hands all
 * phases to the stage manager, and End events step through the clips until the skill completes.
 */
using UnityEngine;

public sealed class InannaSummonController : BaseSkillController, IAnimationModuleListener {
    private InannaSummonData _skillData;
    private Phase[] _monsterCallData;

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();
        if (_monsterCallData != null) {
            for (int i = 0; i < _monsterCallData.Length; i++) {
                _monsterCallData[i] = null;
            }
            _monsterCallData = null;
        }
        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
    }

    private void InitSkillData() {
        _skillData = (InannaSummonData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;

        // The array length follows the monsters list, so an empty list gives an empty array and a
        // cast that spawns nothing. The force is set to Enemy whatever side the invoker is on.
        _monsterCallData = new Phase[_skillData.monsters.Length];
        for (int i = 0; i < _monsterCallData.Length; i++) {
            _monsterCallData[i] = new Phase();
            _monsterCallData[i]._forceType = DRBelongForceType.Enemy;
            _monsterCallData[i]._phaseDelay = 0f;
            _monsterCallData[i]._characterType = _skillData.monsters[i];
        }
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Pause();

        PlayAnimation();

        if (_behaviorListener != null) {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation() {
        // _currentAnimation counts the clips already started; once it reaches the array length,
        // the next call finishes the skill instead.
        if (_currentAnimation < _aniDataArray.Length) {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        } else {
            EndSkill();
        }
    }

    private void CallMonsters() {
        if (_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken(12f);
        }

        // Positions are written again on every cast because the same Phase objects are reused;
        // type, force and delay stay as InitSkillData set them.
        foreach (Phase phase in _monsterCallData) {
            phase._position = TopMiddleBottom.RandomAppear;
        }
        _invokerController.stageManager.SpawnEnemy(_monsterCallData);
    }

    protected override void EndSkill() {
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null) {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch (evt.eventType) {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Effect:
                CallMonsters();
                break;
        }
    }
}
