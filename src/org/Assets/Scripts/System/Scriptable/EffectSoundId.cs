/*
 * Numbers six sound effects 0 to 5: four buttons, gold, level-up.
 */
using UnityEngine;

public enum EffectSoundId
{
    Btn_00 = 0,
    Btn_01 = 1,
    Btn_02 = 2,
    Btn_03 = 3,
    Gold = 4,
    LevelUp = 5
}
