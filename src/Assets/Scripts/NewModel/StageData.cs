using System.Collections.Generic;
using UnityEngine;

public class StageData : MonoBehaviour
{
    // DRDungeon 로 넘어감 
    public int _fieldWidth;
    public int _fieldHeightMin;
    public int _fieldHeightMax;

    public bool _cameraMoving;

    public float _scrollUpdateInterval;

    // DRDungeon 로 넘어감 
    public int _numOfParallax;

    public Color _characterColor;
    public float _cameraStartPosition;

    
    // DRBattle 로 넘어감
    public List<MonsterSetting> _monsterSettings;

    // 용병 슬롯 정보. 일단 보상용으로라도 처리하는 것이 좋을듯 (given_slotMercenaryData)
    public SlotMercenaryData[] _slotMercenaries;

	// 스테이지 시작시 바로 등장하는 용병 리스트(given or fix)
    public EntryMercenaryData[] _entryMercenaries;

	// 스테이지의 준비/진행/클리어를 알림(fix)
    public DRDirectData _directionData;

	// 스테이지의 end_function(fix)
	// 근데 이게 문제임. 
	// *반드시 이 흐름대로 되어야 하는 스테이지의 경우 fix
	// *요구되는 용병과 레벨에 관련된 옵션이 포함되어가는 방향으로 흐르는 경우 given
    public DREndingData _endingData;

    public bool _enemyLineUp;
    public bool _enemyLineUpInvert;

    // DRDungeon 로 넘어감 
    public SoundData _mainBGM;

    public BattleInitData _battleInitData;

    public int _branchSegment; // 임시로 만든 변수, 이변수가 1이면 2개의 시작위치를 가르킨다

    public float m_AllTimer;  // 스테이지의 출력 시간
    public Segment[] _segments;

    private void OnDestroy()
    {
        this.ReleaseSelf();
    }

    public void ReleaseSelf()
    {
        this._monsterSettings = null;

        this._slotMercenaries = null;
        this._entryMercenaries = null;

        this._directionData = null;
        this._endingData = null;

        this._mainBGM = null;

        this._battleInitData = null;

        this._segments = null;
    }

	private void Awake()
	{
        Values.FIELD_WIDTH = _fieldWidth;
		Values.FIELD_HEIGHT_MIN = _fieldHeightMin;
		Values.FIELD_HEIGHT_MAX = _fieldHeightMax;
	}
}

public class StageDataCopy
{
    public int _fieldWidth;
    public int _fieldHeightMin;
    public int _fieldHeightMax;

    public bool _cameraMoving;

    public float _scrollUpdateInterval;

    public int _numOfParallax;

    public Color _characterColor;
    public float _cameraStartPosition;

    public List<MonsterSetting> _monsterSettings;

    // 용병 슬롯 정보. 일단 보상용으로라도 처리하는 것이 좋을듯 (given_slotMercenaryData)
    public SlotMercenaryData[] _slotMercenaries;

	// 스테이지 시작시 바로 등장하는 용병 리스트(given or fix)
    public EntryMercenaryData[] _entryMercenaries;

	// 스테이지의 준비/진행/클리어를 알림(fix)
    public DRDirectData _directionData;

	// 스테이지의 end_function(fix)
	// 근데 이게 문제임. 
	// *반드시 이 흐름대로 되어야 하는 스테이지의 경우 fix
	// *요구되는 용병과 레벨에 관련된 옵션이 포함되어가는 방향으로 흐르는 경우 given
    public DREndingData _endingData;

    public bool _enemyLineUp;
    public bool _enemyLineUpInvert;

    public SoundData _mainBGM;

    public BattleInitData _battleInitData;

    public int _branchSegment; // 임시로 만든 변수, 이변수가 1이면 2개의 시작위치를 가르킨다

    public float m_AllTimer;  // 스테이지의 출력 시간
    public Segment[] _segments;

    public StageDataCopy(StageData data)
    {
        this._fieldWidth = data._fieldWidth;
        this._fieldHeightMin = data._fieldHeightMin;
        this._fieldHeightMax = data._fieldHeightMax;

        this._cameraMoving = data._cameraMoving;

        this._scrollUpdateInterval = data._scrollUpdateInterval;

        this._numOfParallax = data._numOfParallax;

        this._characterColor = data._characterColor;
        this._cameraStartPosition = data._cameraStartPosition;

        this._monsterSettings = data._monsterSettings;

        this._slotMercenaries = data._slotMercenaries;
        this._entryMercenaries = data._entryMercenaries;

        this._directionData = data._directionData;
        this._endingData = data._endingData;

        this._enemyLineUp = data._enemyLineUp;
        this._enemyLineUpInvert = data._enemyLineUpInvert;

        this._mainBGM = data._mainBGM;

        this._battleInitData = data._battleInitData;

        this._branchSegment = data._branchSegment;

        this.m_AllTimer = data.m_AllTimer;

        this._segments = data._segments;
    }

    public void ReleaseSelf()
    {
        if (this._monsterSettings != null)
        {
            for (int i = this._monsterSettings.Count, j = 0; j < i; j++)
            {
                if (this._monsterSettings[j] != null)
                {
                    this._monsterSettings[j].ReleaseSelf();
                    this._monsterSettings[j] = null;
                }
            }

            this._monsterSettings = null;
        }

        if (this._slotMercenaries != null)
        {
            for (int i = this._slotMercenaries.Length, j = 0; j < i; j++)
            {
                if (this._slotMercenaries[j] != null)
                {
                    this._slotMercenaries[j].ReleaseSelf();
                    this._slotMercenaries[j] = null;
                }
            }

            this._slotMercenaries = null;
        }

        if (this._entryMercenaries != null)
        {
            for (int i = this._entryMercenaries.Length, j = 0; j < i; j++)
            {
                if (this._entryMercenaries[j] != null)
                {
                    this._entryMercenaries[j].ReleaseSelf();
                    this._entryMercenaries[j] = null;
                }
            }

            this._entryMercenaries = null;
        }

        if (this._directionData != null)
        {
            this._directionData.ReleaseSelf();
            this._directionData = null;
        }

        if (this._endingData != null)
        {
            this._endingData.ReleaseSelf();
            this._endingData = null;
        }

        if (this._mainBGM != null)
        {
            this._mainBGM.ReleaseSelf();
            this._mainBGM = null;
        }

        if (this._battleInitData != null)
        {
            this._battleInitData.ReleaseSelf();
            this._battleInitData = null;
        }

        if (this._segments != null)
        {
            for (int i = this._segments.Length, j = 0; j < i; j++)
            {
                if (this._segments[j] != null)
                {
                    this._segments[j].ReleaseSelf();
                    this._segments[j] = null;
                }
            }

            this._segments = null;
        }
    }
}
