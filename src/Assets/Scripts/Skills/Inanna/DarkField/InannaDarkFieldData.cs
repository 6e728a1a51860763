/*
 * Holds the dark field's tuning from the inspector. damageMultiple scales the damage of each tick.
 * slowPercent and continuanceTime set the slow applied to targets, and changingColor is shown with
 * it. fieldContinuanceTime is how long the field keeps ticking. Init sets the id, keys, sprite
 * index and a 150 by 40 range.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class InannaDarkFieldData : BaseActiveSkillData {
    [SerializeField] private float _damageMultiple;
    [SerializeField] private float _slowPercent;
    [SerializeField] private float _continuanceTime;
    [SerializeField] private float _fieldContinuanceTime;
    [SerializeField] private Color _changingColor;
    public float damageMultiple { get { return _damageMultiple; } }
    public float slowPercent { get { return _slowPercent; } }
    public float continuanceTime { get { return _continuanceTime; } }
    public float fieldContinuanceTime { get { return _fieldContinuanceTime; } }
    public Color changingColor { get { return _changingColor; } }

    public override void Init() {
        _skillId = SkillId.InannaDarkField;
        _nameKey = EnumUtil.GetStringValue(_skillId);
        _descriptionKey = _nameKey + "_D";
        _skillSpriteIndex = 0;
        _effectiveRangeX = 150;
        _effectiveRangeY = 40;
    }
}
