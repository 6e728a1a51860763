/*
 * A component that holds the list of hirable mercenaries, each with an area, a stage number, a
 * sefirah-only flag and a price. When the component is destroyed, ReleaseSelf releases and nulls
 * each non-null entry and then the list.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class HirableData
{
    public MercenaryId _merc;
    public LocalAreaType _area;
    public int _stageNum;
	public bool _sefirahOnly;
	public int _price;

    public HirableData()
    {
    }

    public void ReleaseSelf()
    {
    }
}

public class MercHireData : MonoBehaviour
{
	public List<HirableData> _hirableData;

    /// <summary>
    /// Unity calls OnDestroy when the object is destroyed, so the list is cleared without an
    /// explicit call.
    /// </summary>
    private void OnDestroy()
    {
        this.ReleaseSelf();
    }

    public void ReleaseSelf()
    {
        if (_hirableData != null)
        {
			for (int i = _hirableData.Count, j = 0; j < i; j++)
            {
                if (_hirableData[j] != null)
                {
                    _hirableData[j].ReleaseSelf();
                    _hirableData[j] = null;
                }
            }

            _hirableData = null;
        }
    }
}
