/*
 * Adds the serialized isWhole flag that switches healing skills between one target and all
 * friendly characters.
 */
using UnityEngine;

[System.Serializable]
public abstract class BaseHealingData : BaseActiveSkillData
{
	[SerializeField]
	protected bool _isWhole;
	
	public bool isWhole {
		get {
			return _isWhole;
		}
	}
}
