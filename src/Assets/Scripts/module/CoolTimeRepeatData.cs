/*
 * Records a slot number and the game time when it was created.
 */
using UnityEngine;

public class CoolTimeRepeatData
{
    public int _slotNum;
    public float _lastTime;

    public CoolTimeRepeatData(int slotNum)
    {
        _slotNum = slotNum;
        _lastTime = Time.time;
    }
}
