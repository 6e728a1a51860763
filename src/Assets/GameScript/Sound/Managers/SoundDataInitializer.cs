/*
 * Builds the two sound lists that SoundManager reads: Awake creates empty lists and Init inserts
 * each serialized SoundData at the index of its enum value. SoundManager instantiates this
 * component's prefab, takes the lists through the getters and then destroys the object. OnDestroy
 * only nulls this component's fields, so the list objects already handed out stay filled.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class SoundDataInitializer : MonoBehaviour
{
	#region ■■■■■■■■■■  Public Fields  ■■■■■■■■■■
	public List<SoundData> bgmSoundDataList
	{
		get	{ return _bgmSoundDataList; }
	}

	public List<SoundData> effectSoundDataList
	{
		get { return _effectSoundDataList; }
	}
	#endregion

	#region ■■■■■■■■■■  Private Fields  ■■■■■■■■■■
	private List<SoundData>	_bgmSoundDataList;
	private List<SoundData>	_effectSoundDataList;

	[SerializeField]
	private SoundData _stageClear;
	[SerializeField]
	private SoundData _stageFailed;
	[SerializeField]
	private SoundData _chapterClear;

	[SerializeField]
	private SoundData _btn00;
	[SerializeField]
	private SoundData _btn01;
	[SerializeField]
	private SoundData _btn02;
	[SerializeField]
	private SoundData _btn03;
	[SerializeField]
	private SoundData _gold;
	[SerializeField]
	private SoundData _levelUp;
	#endregion

	#region ■■■■■■■■■■  MonoBehaviour's protected Methods  ■■■■■■■■■■
	/// <summary>
	/// Sets the sound data.
	/// </summary>
	private void Awake()
	{
		_bgmSoundDataList = new List<SoundData>();
		_effectSoundDataList = new List<SoundData>();

		Init();
	}

	private void OnDestroy()
	{
		_bgmSoundDataList = null;
		_effectSoundDataList = null;

		_stageClear = null;
		_stageFailed = null;
		_chapterClear = null;

		_btn00 = null;
		_btn01 = null;
		_btn02 = null;
		_btn03 = null;

		_gold = null;
		_levelUp = null;
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	private void Init()
	{
		// List.Insert accepts an index only up to the current Count, so these calls work only
		// while each enum value is one above the previous, starting at zero; with values 0, 1 and
		// 2, every insert lands at the end.
		_bgmSoundDataList.Insert((int)BgmSoundId.StageClear, _stageClear);
		_bgmSoundDataList.Insert((int)BgmSoundId.StageFailed, _stageFailed);
		_bgmSoundDataList.Insert((int)BgmSoundId.ChapterClear, _chapterClear);

		_effectSoundDataList.Insert((int)EffectSoundId.Btn_00, _btn00);
		_effectSoundDataList.Insert((int)EffectSoundId.Btn_01, _btn01);
		_effectSoundDataList.Insert((int)EffectSoundId.Btn_02, _btn02);
		_effectSoundDataList.Insert((int)EffectSoundId.Btn_03, _btn03);
		_effectSoundDataList.Insert((int)EffectSoundId.Gold, _gold);
		_effectSoundDataList.Insert((int)EffectSoundId.LevelUp, _levelUp);
	}
	#endregion
}
