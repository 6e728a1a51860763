/*
 * Exposes a read-only, inspector-set damage multiplier for the orc hero wizard knock-back skill,
 * and Init fills the inherited skill fields with this skill's fixed id, text keys, sprite index
 * and melee range.
 */
using UnityEngine;

[System.Serializable]
public sealed class OrcHeroWizardKnockBackData : BaseActiveSkillData
{
    /********************************************************************
        Inspector serialized members
    *********************************************************************/
	[SerializeField]
	private float _damageMultiple = 0.0f;

    /********************************************************************
        Properties
    *********************************************************************/
	public float damageMultiple
	{
		get
		{
			// Stays 0 unless a value is set in the inspector.
			return _damageMultiple;
		}
	}

    /********************************************************************
        Methods
    *********************************************************************/
	public override void Init()
    {
        _skillId = SkillId.OrcHeroWizardKnockBack;
        _nameKey = _skillId.GetStringValue();
        // The description key is the name key with "_D" appended.
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 0;
        _invokingRange = 200;
        _invokingRangeType = AttackRangeType.Melee;
    }
}
