/*
 * Moves the invoking character to a random point on the current screen that lies well away from
 * where it stands, as a self-only skill. Init casts the skill set's data and forces its target and
 * range settings. Invoke announces the skill, pauses attacking, stops moving and hands the
 * destination to the move module with this object as callback. The CompleteMove callback then ends
 * the skill; the other callbacks do nothing.
 */
using UnityEngine;

public abstract class BaseTeleportController : BaseSkillController, IBehaviorModuleListener
{
	private BaseTeleportData _baseSkillData;
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		_baseSkillData = null;
	}
	

	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
	}
	
	protected virtual void InitSkillData()
	{
		// The cast throws if the skill set holds another data type; target and range are then
		// forced so the skill only acts on its invoker.
		_baseSkillData = (BaseTeleportData)_skillSet.skillData;
		_baseSkillData.invokableTarget = SkillInvokableTarget.None;
		_baseSkillData.effectiveRangeType = SkillEffectiveRangeType.Self;
	}
	
	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _baseSkillData.skillId, _skillEntryNumber, _isUnbeatable);
		
		_behaviorListener = listener;
		_currentAnimation = 0;
		// Attack is paused and movement stopped before the teleport is requested, and the outside
		// listener hears of the start only after that request.
		_attackModule.Pause();
		_moveModule.Stop();
		
		Vector3 destination = RandomPosition();

		_moveModule.Teleport(destination, this);
		
		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _baseSkillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	
	protected Vector3 RandomPosition()
	{
		float marginX = 70f;
		float boundaryLeft = CameraUtil.instance.CurrentPositionX() + marginX;
		float boundaryRight = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth - marginX;
		float boundaryTop = Values.FIELD_HEIGHT_MIN;
		float boundaryBottom = Values.FIELD_HEIGHT_MAX;
		
		// A candidate is kept only if it lies farther than these gaps from the invoker on at least
		// one axis, e.g. bounds 100 and 900 give limitGapX (800*0.5)-20 = 380.
		float limitGapX = (boundaryRight - boundaryLeft) * 0.5f - 20f;
		float limitGapY = (boundaryBottom - boundaryTop) * 0.5f - 20f;
		
		float x = 0f;
		float y = 0f;
		
		while (true) {
			x = Random.Range(boundaryLeft, boundaryRight);
			y = Random.Range(boundaryTop, boundaryBottom);
		
			float gapX = Mathf.Abs(x - _invokerTransform.position.x);
			float gapY = Mathf.Abs(y - _invokerTransform.position.y);
			
			if (limitGapX < gapX || limitGapY < gapY) {
				break;
			}
		}
		
		return new Vector3(x, y, 0f);
	}
	
	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null) {
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	
	//	Behavior module listener
	
	public void CompleteMove (CharacterBehaviorController moverController)
	{
		// The finished teleport is what ends the skill.
		EndSkill();
	}
	
	public void CompleteOneAttack (CharacterBehaviorController invokerController)
	{
		
	}
	
	public void OnOneAttaking (CharacterBehaviorController invokerController)
	{
		
	}
	
	public void CompleteHit (CharacterBehaviorController hittedController)
	{
		
	}
	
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
	
	public void ChangeCondition (ConditionType condition)
	{
		
	}
}
