/*
 * Lists six skill reach kinds, Self at zero through All at five.
 */
using UnityEngine;

public enum SkillEffectiveRangeType
{
	Self = 0,
    Single,
    Line,
    Around,
    FanShape,
    All,
}
