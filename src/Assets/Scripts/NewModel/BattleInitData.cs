/*
 * Holds battle setup records: monster type and level, selected units, and mercenary slots or entry
 * points with a position and facing. BattleInitData.ReleaseSelf walks its unit array, releasing
 * and then nulling each entry before it drops the array; the other classes have empty ReleaseSelf
 * bodies.
 */
using UnityEngine;

[System.Serializable]
public class MonsterSetting
{
    public EnemyType _type;
    public int _level;

    public void ReleaseSelf()
    {
    }
}

[System.Serializable]
public class BattleInitSelectUnitData
{
    public bool _additionCharacter;
    public int _selectedUnit;


    public void ReleaseSelf()
    {
    }
}

[System.Serializable]
public class BattleInitData
{
    public BattleInitSelectUnitData[] _selectedUnits;

    public void ReleaseSelf()
    {
        if (this._selectedUnits != null)
        {
            // Length is read once into i before the loop, and each slot is nulled after its
            // release so the array keeps no references.
            for (int i = this._selectedUnits.Length, j = 0; j < i; j++)
            {
                this._selectedUnits[j].ReleaseSelf();
                this._selectedUnits[j] = null;
            }

            this._selectedUnits = null;
        }
    }
}

[System.Serializable]
public class SlotMercenaryData
{
    public MercenaryType _type;

    public int _level;

    public Vector2 _position;

    public DRFaceDirection _faceDirection;

    public void ReleaseSelf()
    {
    }
}

[System.Serializable]
public class EntryMercenaryData
{
    public Vector2 _position;

    public DRFaceDirection _faceDirection;

    public void ReleaseSelf()
    {
    }
}
