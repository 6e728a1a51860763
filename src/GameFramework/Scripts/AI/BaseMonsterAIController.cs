using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 몬스터의 두뇌.
// CheckSkillAvailable(1초마다, 몬스터마다 다름)이 확률로 스킬 번호를 큐에 넣고, RunAction(매 프레임)이 큐의 첫 스킬을 발동한다.
// 발동한 스킬은 큐에서 빠지고 쿨타임 동안 다시 들어오지 못한다. 큐가 비어 있으면 가장 가까운 적을 공격한다.
public class BaseMonsterAIController : BaseAIController, IBehaviorModuleListener
{
	protected CharacterBehaviorController _selfController;
	protected List<BaseSkillController> _skillControllers;
	protected List<int> _skillIndexQueue;
	protected bool[] _skillAvailable;		// 스킬 번호별, 쿨타임 중이면 false

	protected bool _isActivated;			// Activate ~ Deactivate
	protected bool _started;				// RunSupportBehavior ~ StopSupportBehavior (연출 중에는 false)
	protected bool _availableSkill = true;	// 스킬이 진행 중이면 false
	protected bool _availableAttaking = true;	// 스킬이 진행 중이면 false

	void Awake()
	{
		_selfController = GetComponent<CharacterBehaviorController>();
		_skillIndexQueue = new List<int>();
	}

	void Update()
	{
		RunAction();
	}

	void OnDestroy()
	{
		ReleaseSelf();
	}

	public virtual void ReleaseSelf()
	{
		StopAllCoroutines();
		if (null != _skillIndexQueue)
		{
			_skillIndexQueue.Clear();
			_skillIndexQueue = null;
		}
		_skillControllers = null;
		_skillAvailable = null;
		_selfController = null;
		_statusData = null;
	}

	public override void Activate()
	{
		_isActivated = true;
		_skillControllers = _selfController.skillModule.skillControllers;
		if (null == _skillAvailable || _skillAvailable.Length != _skillControllers.Count)
		{
			_skillAvailable = new bool[_skillControllers.Count];
			for (int i = 0; i < _skillAvailable.Length; i++)
			{
				_skillAvailable[i] = true;
			}
		}
		SetChanceRange();
		StopCoroutine("CheckSkillAvailable");
		StartCoroutine("CheckSkillAvailable");
	}

	public override void Deactivate()
	{
		_isActivated = false;
		StopCoroutine("CheckSkillAvailable");
	}

	// 사망시. 큐를 비우고 모든 스킬의 쿨타임을 해제한다.
	public override void Reset()
	{
		StopAllCoroutines();
		_isActivated = false;
		_availableSkill = true;
		_availableAttaking = true;
		_resetTarget = true;
		if (null != _skillIndexQueue)
		{
			lock (_skillIndexQueue)
			{
				_skillIndexQueue.Clear();
			}
		}
		if (null != _skillAvailable)
		{
			for (int i = 0; i < _skillAvailable.Length; i++)
			{
				_skillAvailable[i] = true;
			}
		}
	}

	public override void RunSupportBehavior()
	{
		_started = true;
	}

	public override void StopSupportBehavior()
	{
		_started = false;
	}

	// 확률 구간을 나눠 쓰는 몬스터가 Activate 때 구간을 계산한다.
	protected virtual void SetChanceRange()
	{
	}

	// 스킬 규칙이 없는 몬스터는 스킬을 큐에 넣지 않는다(기본공격만).
	protected virtual IEnumerator CheckSkillAvailable()
	{
		yield break;
	}

	public virtual void RunAction()
	{
		if (_isActivated && _started && !_selfController.cannotAction && !_selfController.attackModule.isAttackingAnimation)
		{
			if (_availableSkill && null != _skillIndexQueue && 0 < _skillIndexQueue.Count)
			{
				if (!_selfController.skillModule.isReserved)
				{
					RunSkill(_skillIndexQueue[0]);
				}
			}
			else if (_availableAttaking && _selfController.characterData.attackable)
			{
				RunAttacking();
			}
		}
	}

	protected void AddSkill(int index)
	{
		AddSkill(index, 100);
	}

	// 큐에 없고 쿨타임이 끝난 스킬을 chance(%) 확률로 큐 끝에 넣는다.
	protected void AddSkill(int index, int chance)
	{
		if (!_skillIndexQueue.Contains(index) && _skillAvailable[index])
		{
			var randomValue = Random.Range(0, 100);
			if (randomValue < chance)
			{
				lock (_skillIndexQueue)
				{
					_skillIndexQueue.Add(index);
				}
			}
		}
	}

	// 방금 넣은 스킬 뒤에 이어서 쓸 스킬을 큐 끝에 넣는다.
	protected void AddChainSkill(SkillId skillId)
	{
		var index = GetSkillIndex(skillId);
		if (0 <= index && !_skillIndexQueue.Contains(index) && _skillAvailable[index])
		{
			lock (_skillIndexQueue)
			{
				_skillIndexQueue.Add(index);
			}
		}
	}

	// 이어서 쓸 스킬을 큐의 position 자리에 넣는다.
	protected void InsertChainSkill(SkillId skillId, int position)
	{
		var index = GetSkillIndex(skillId);
		if (0 <= index && !_skillIndexQueue.Contains(index) && _skillAvailable[index])
		{
			lock (_skillIndexQueue)
			{
				_skillIndexQueue.Insert(position, index);
			}
		}
	}

	private int GetSkillIndex(SkillId skillId)
	{
		for (int i = 0; i < _skillControllers.Count; i++)
		{
			if (_skillControllers[i].skillData.skillId == skillId)
			{
				return i;
			}
		}
		return -1;
	}

	// 스킬 대상: 적 - 지금 공격 대상, 없으면 가장 가까운 적 / 아군 - 자신 / 그 외 - 없음.
	protected void RunSkill(int index)
	{
		var skillData = _skillControllers[index].skillData;
		Transform target = null;
		switch (skillData.invokableTarget)
		{
			case SkillInvokableTarget.Enemy:
			case SkillInvokableTarget.AllCharacters:
				target = _selfController.attackModule.targetTransform;
				if (null == target)
				{
					target = SelectTarget(false);
				}
				if (null == target)
				{
					// 스킬 실행 실패
					lock (_skillIndexQueue)
					{
						_skillIndexQueue.Remove(index);
					}
					return;
				}
				break;
			case SkillInvokableTarget.Our:
				target = _selfController.selfTransform;
				break;
		}
		_selfController.OnSkill(target, index, this);
		StartCoroutine(RunSkillCoolTime(index, skillData.coolTime));
	}

	// 발동한 스킬을 큐에서 빼고 쿨타임 동안 막는다.
	protected IEnumerator RunSkillCoolTime(int index, float coolTime)
	{
		lock (_skillIndexQueue)
		{
			_skillIndexQueue.Remove(index);
		}
		_skillAvailable[index] = false;
		yield return new WaitForSeconds(coolTime);
		_skillAvailable[index] = true;
	}

	// 대상이 없거나 다시 고르라는 요청이 있으면 가장 가까운 적을 공격한다.
	protected void RunAttacking()
	{
		if (_resetTarget || null == _selfController.attackModule.targetTransform)
		{
			var target = SelectTarget(false);
			if (null != target)
			{
				_resetTarget = false;
				_selfController.OnAttack(target);
			}
		}
	}

	// 공격할 수 있는 적 중 하나. isRandom 이면 무작위, 아니면 가장 가까운 적.
	protected Transform SelectTarget(bool isRandom)
	{
		var candidates = new List<CharacterBehaviorController>();
		var opponents = _selfController.stageManager.GetOpponentCharacterList(_selfController.belongForceType);
		foreach (var opponent in opponents)
		{
			if (opponent.IsAvailableTarget() && !opponent.isInvisible)
			{
				candidates.Add(opponent);
			}
		}
		if (0 == candidates.Count)
		{
			return null;
		}
		if (isRandom)
		{
			return candidates[Random.Range(0, candidates.Count)].selfTransform;
		}
		return GetClosest(candidates);
	}

	// 앞뒤 distance, 위아래 acceptance 안(크기 포함)의 적 중 가장 가까운 적.
	protected Transform GetCloseRangeTarget(float distance, float acceptance)
	{
		var candidates = new List<CharacterBehaviorController>();
		var position = _selfController.selfTransform.position;
		var opponents = _selfController.stageManager.GetOpponentCharacterList(_selfController.belongForceType);
		foreach (var opponent in opponents)
		{
			var distanceX = Mathf.Abs(position.x - opponent.selfTransform.position.x);
			var distanceY = Mathf.Abs(position.y - opponent.selfTransform.position.y);
			if (distanceX <= _selfController.halfSizeX + distance + opponent.halfSizeX
				&& distanceY <= acceptance + opponent.halfSizeY
				&& opponent.IsAvailableTarget() && !opponent.isInvisible)
			{
				candidates.Add(opponent);
			}
		}
		if (0 == candidates.Count)
		{
			return null;
		}
		return GetClosest(candidates);
	}

	private Transform GetClosest(List<CharacterBehaviorController> candidates)
	{
		var position = _selfController.selfTransform.position;
		CharacterBehaviorController closest = null;
		var closestDistance = 0.0f;
		foreach (var candidate in candidates)
		{
			var distance = Vector3.Distance(position, candidate.selfTransform.position);
			if (null == closest || distance < closestDistance)
			{
				closest = candidate;
				closestDistance = distance;
			}
		}
		return closest.selfTransform;
	}

	// 자신의 주변(좌우 rangeX, 위아래 rangeY, 크기 포함)에 적이 count 이상 있는지.
	protected bool CheckCloseRangeEnemy(float rangeX, float rangeY, int count)
	{
		var found = 0;
		var position = _selfController.selfTransform.position;
		var opponents = _selfController.stageManager.GetOpponentCharacterList(_selfController.belongForceType);
		foreach (var opponent in opponents)
		{
			var distanceX = Mathf.Abs(position.x - opponent.selfTransform.position.x);
			var distanceY = Mathf.Abs(position.y - opponent.selfTransform.position.y);
			if (distanceX <= _selfController.halfSizeX + rangeX + opponent.halfSizeX
				&& distanceY <= rangeY + opponent.halfSizeY
				&& opponent.IsAvailableTarget())
			{
				found++;
			}
		}
		return count <= found;
	}

	// 자신이 바라보는 방향의 줄(앞으로 rangeX, 위아래 rangeY, 크기 포함)에 적이 count 이상 있는지.
	protected bool CheckEnemyInLine(float rangeX, float rangeY, int count)
	{
		var found = 0;
		var position = _selfController.selfTransform.position;
		var direction = CommonMethod.CheckDirection(_selfController.selfTransform.localScale.x);
		var opponents = _selfController.stageManager.GetOpponentCharacterList(_selfController.belongForceType);
		foreach (var opponent in opponents)
		{
			var forwardX = (opponent.selfTransform.position.x - position.x) * direction;
			var distanceY = Mathf.Abs(position.y - opponent.selfTransform.position.y);
			if (-opponent.halfSizeX <= forwardX
				&& forwardX <= _selfController.halfSizeX + rangeX + opponent.halfSizeX
				&& distanceY <= rangeY + opponent.halfSizeY
				&& opponent.IsAvailableTarget())
			{
				found++;
			}
		}
		return count <= found;
	}

	#region IBehaviorModuleListener (스킬을 발동할 때 자신을 리스너로 넘긴다)

	// 스킬이 진행되는 동안 다른 스킬, 기본공격을 시작하지 않는다.
	public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
	{
		_availableSkill = false;
		_availableAttaking = false;
	}

	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
	{
		_availableSkill = true;
		_availableAttaking = true;
	}

	public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
	{
		_availableSkill = true;
		_availableAttaking = true;
	}

	public void CompleteOneAttack(CharacterBehaviorController invokerController) {}

	public void OnOneAttaking(CharacterBehaviorController invokerController) {}

	public void CompleteMove(CharacterBehaviorController moverController) {}

	public void CompleteHit(CharacterBehaviorController hittedController) {}

	public void CompleteAppear(CharacterBehaviorController selfController) {}

	public void ChangeCondition(ConditionType condition) {}

	#endregion
}
