/*
 * Serialized healing settings. The type picks which one of multiplier, percent or fixed amount
 * DefaultHealingController uses, and the other two are ignored.
 */
using UnityEngine;

[System.Serializable]
public abstract class DefaultHealingData : BaseHealingData
{
	[SerializeField]
	protected HealingType _healingType;
	
	[SerializeField]
	protected float _healingMultiple;
	
	[SerializeField]
	protected float _healingPercent;
	
	[SerializeField]
	protected float _healingFixed;
	
	
	public HealingType healingType {
		get {
			return _healingType;
		}
	}
	
	public float healingMultiple {
		get {
			return _healingMultiple;
		}
	}
	
	public float healingPercent {
		get {
			return _healingPercent;
		}
	}
	
	public float healingFixed {
		get {
			return _healingFixed;
		}
	}
}
