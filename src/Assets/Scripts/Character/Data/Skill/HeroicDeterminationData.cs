/*
 * Holds the serialized damage multiple read by HeroicDeterminationController. Init sets the id,
 * name and description keys and sprite index 4 but no effective range; the controller sizes its
 * box from attack range instead.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class HeroicDeterminationData : BaseActiveSkillData {
    [SerializeField]
    private float _damageMultiple;

    public HeroicDeterminationData() {}

    public float damageMultiple {
        get { return _damageMultiple; }
    }

    public override void Init() {
        _skillId = SkillId.A004_HeroicDetermination;
        _nameKey = _skillId.GetStringValue();
        _descriptionKey = _skillId.GetStringValue() + "_D";
  
        _skillSpriteIndex = 4;
    }
}
