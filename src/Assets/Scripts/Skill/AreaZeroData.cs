/// <summary>
/// Sets AreaZero's skill id, its name and description string keys, and its icon sprite index.
/// </summary>
[System.Serializable]
public sealed class AreaZeroData : BaseActiveSkillData
{
    public override void Init()
    {
        _skillId = SkillId.A066_AreaZero;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
        _skillSpriteIndex = 6;
    }
}
