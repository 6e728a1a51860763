/*
 * Serialized tuning for the venom skill: damage multiplier, condition duration and tint color.
 * Init fixes the skill id to A042_CobraVenom, derives the name key and the "_D" description key
 * from it, and uses sprite index 2.
 */
using UnityEngine;

[System.Serializable]
public sealed class CobraVenomData : BaseActiveSkillData
{
	[SerializeField]
	private float _damageMultiple;
	
	[SerializeField]
	private float _continuanceTime;
	
	[SerializeField]
	private Color _changingColor;
	
	public float damageMultiple {
		get {
			return _damageMultiple;
		}
	}
	
	public float continuanceTime {
		get {
			return _continuanceTime;
		}
	}
	
	public Color changingColor {
		get {
			return _changingColor;
		}
	}
	
	public override void Init()
	{
		_skillId = SkillId.A042_CobraVenom;
		_nameKey = EnumUtil.GetStringValue(_skillId);
		_descriptionKey = EnumUtil.GetStringValue(_skillId) + "_D";
		_skillSpriteIndex = 2;
	}
}
