/*
 * Serialized list of character types a summoning skill spawns, one Phase each.
 */
using UnityEngine;

[System.Serializable]
public abstract class BaseSummonData : BaseActiveSkillData
{
	[SerializeField]
	protected CharacterType[] _monsters;
	
	public CharacterType[] monsters {
		get {
			return _monsters;
		}
	}
}
