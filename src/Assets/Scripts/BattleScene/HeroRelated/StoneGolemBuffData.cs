/*
 * Holds a temporary power-up's percent increase, duration and tint colour, all filled by
 * serialization; Init only sets the id, the name and description keys (id text plus "_D") and
 * sprite index 0.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class StoneGolemBuffData : BaseActiveSkillData
{
	[SerializeField] private float _powerUpPercent;
	[SerializeField] private float _continuanceTime;
	[SerializeField] private Color _changingColor;

	public StoneGolemBuffData() : base()
	{
	}

	public float powerUpPercent { get { return _powerUpPercent; } }
	public float continuanceTime { get { return _continuanceTime; } }
	public Color changingColor { get { return _changingColor; } }

	public override void Init()
	{
		_skillId = SkillId.StoneGolemBuff;
		_nameKey = _skillId.GetStringValue();
		_descriptionKey = _skillId.GetStringValue() + "_D";

		_skillSpriteIndex = 0;
	}
}
