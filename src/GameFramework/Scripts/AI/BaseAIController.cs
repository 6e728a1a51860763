using UnityEngine;

// 캐릭터의 두뇌. CharacterBehaviorController 가 GetComponent 로 찾아서 켜고(Activate, RunSupportBehavior) 끈다(Deactivate, StopSupportBehavior).
public abstract class BaseAIController : MonoBehaviour
{
	protected StatusData _statusData;
	protected bool _resetTarget;

	public StatusData statusData
	{
		set { _statusData = value; }
	}
	// 공격 대상을 다시 고르라는 요청.
	public bool resetTarget
	{
		set { _resetTarget = value; }
	}

	public abstract void Activate();
	public abstract void Deactivate();
	public abstract void Reset();
	public abstract void RunSupportBehavior();
	public abstract void StopSupportBehavior();
}
