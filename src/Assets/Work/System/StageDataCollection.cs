/*
 * Holds stage data that Unity serializes from the inspector. StageClearData groups a stage's name
 * texts, rewards, a block speech, per-area direction entries and owner-missing entries.
 * StageDataCollection is a MonoBehaviour that holds one prologue entry and eleven stage arrays.
 * Each data class has a ReleaseSelf that releases any nested objects first and then nulls its
 * references.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StageNameData
{
	public string _stageName;
	public string _stageDescription;

////////////////////////////////////////////////////////////////////////////////////////

	public void ReleaseSelf()
	{
		_stageName = null;
		_stageDescription = null;
	}
}

[System.Serializable]
public class StageRewardData
{
	public string _stageName;
	public int _experience;
	/// <summary>
	/// _goldMin and _goldMax bound a gold amount, and _sefiraMin and _sefiraMax pair with
	/// _sefirahRatio in the same way.
	/// </summary>
	public int _goldMin;
	public int _goldMax;
	public float _sefirahRatio;
	public int _sefiraMin;
	public int _sefiraMax;
	public float _itemGettingRatio;
	public ItemGettingType _itemPoolType;
	
	public void ReleaseSelf()
	{
		_stageName = null;
	}
}

[System.Serializable]
public class StageDirectionData
{
	public BuildingType		_area;
	public int				_priority;
	public bool				_isRequired;
	public SpeechData[]		_SpeechData;

///////////////////////////////////////////////////////////////////////
	
	public void ReleaseSelf()
	{
		// Releases each non-null speech and clears its slot, then drops the array. Null slots in a
		// serialized array are skipped.
		if (_SpeechData != null)
		{
			int c = _SpeechData.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_SpeechData[i] != null)
				{
					_SpeechData[i].ReleaseSelf();
					_SpeechData[i] = null;
				}
			}
			
			_SpeechData = null;
		}
	}
}

[System.Serializable]
public class OwnerMissing
{
	public OwnerHideBuildingType	_area;
	public SpeechData				_blockSpeech;
	
	///////////////////////////////////////////////////////////////////////
	
	public void ReleaseSelf()
	{
		if (_blockSpeech != null)
		{
			_blockSpeech.ReleaseSelf();
			_blockSpeech = null;
		}
	}
}

[System.Serializable]
public class StageClearData
{
	public StageNameData		_nameData;
	public StageRewardData		_reward;
	public SpeechData			_blockSpeech;
	public StageDirectionData[]	_direction;
	public OwnerMissing[]		_ownerMissing;

///////////////////////////////////////////////////////////////////////
	
	public void ReleaseSelf()
	{
		// Releases nested data in field order: name, reward, block speech, then each direction and
		// owner-missing element. Null members and null array slots are skipped, so a partly filled
		// entry is fine.
		if (_nameData != null)
		{
			_nameData.ReleaseSelf();
			_nameData = null;
		}

		if (_reward != null)
		{
			_reward.ReleaseSelf();
			_reward = null;
		}

		if (_blockSpeech != null)
		{
			_blockSpeech.ReleaseSelf();
			_blockSpeech = null;
		}

		if (_direction != null)
		{
			int c = _direction.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_direction[i] != null)
				{
					_direction[i].ReleaseSelf();
					_direction[i] = null;
				}
			}
			
			_direction = null;
		}

		if (_ownerMissing != null)
		{
			int c = _ownerMissing.Length;
			for (int i = 0; i < c; ++i)
			{
				if (_ownerMissing[i] != null)
				{
					_ownerMissing[i].ReleaseSelf();
					_ownerMissing[i] = null;
				}
			}

			_ownerMissing = null;
		}
	}
}

public class StageDataCollection : MonoBehaviour
{
	public StageClearData			_prologue;
	public StageClearData[]			_ygNormal;
	public StageClearData[]			_ygInfinite;
	public StageClearData[]			_ygSub5;
	public StageClearData[]			_ygSub12;
	public StageClearData[]			_gdNormal;
	public StageClearData[]			_gdInfinite;
	public StageClearData[]			_gdSub10;
	public StageClearData[]			_nfNormal;
	public StageClearData[]			_nfInfinite;
	public StageClearData[]			_nfSub2;
	public StageClearData[]			_nfSub7;

////////////////////////////////////////////////////////////////////////////////////////

	void OnDestroy()
	{
		// Unity calls OnDestroy when the component is destroyed.
		ReleaseSelf();
	}

	public void ReleaseSelf()
	{
		// Only drops the references. It does not call StageClearData.ReleaseSelf on the prologue
		// or on any array element.
		_prologue = null;
		_ygNormal = null;
		_ygInfinite = null;
		_ygSub5 = null;
		_ygSub12 = null;
		_gdNormal = null;
		_gdInfinite = null;
		_gdSub10 = null;
		_nfNormal = null;
		_nfInfinite = null;
		_nfSub2 = null;
		_nfSub7 = null;
	}
}
