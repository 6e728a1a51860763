/*
 * Single-method callback an implementer receives through TimeComplete.
 */
using UnityEngine;

public interface IBattleTimerCallback
{
	void TimeComplete();
}
