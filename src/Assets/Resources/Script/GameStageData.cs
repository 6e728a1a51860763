/// <summary>
/// Read-only description of the stage being played: prologue, replay and boss flags with area,
/// stage type and main and sub numbers, all set at construction.
/// </summary>
public class GameStageData {
	bool _isPrologue = false;
	bool _replay = false;
	bool _isBoss = false;
	StageSelectAreaType _areaType = StageSelectAreaType.YGArea;
	StageType _stageType = StageType.Normal;
	int _mainNum = 0;
	int _subNum = 0;

	/// <summary>
	/// Only the prologue flag is set; the rest keep their field defaults: not a replay or boss,
	/// area YGArea, Normal stage type, numbers 0.
	/// </summary>
	public GameStageData(bool isPrologue) {
		_isPrologue = isPrologue;
	}

	public GameStageData(bool isPrologue, bool replay, bool isBoss, StageSelectAreaType areaType, StageType stageType, int mainNum, int subNum) {
		_isPrologue = isPrologue;
		_replay = replay;
		_isBoss = isBoss;
		_areaType = areaType;
		_stageType = stageType;
		_mainNum = mainNum;
		_subNum = subNum;
	}

	public bool isPrologue {
		get {
			return _isPrologue;
		}
	}

	public bool replay {
		get {
			return _replay;
		}
	}

	public bool isBoss {
		get {
			return _isBoss;
		}
	}

	public StageSelectAreaType areaType {
		get {
			return _areaType;
		}
	}

	public StageType stageType {
		get {
			return _stageType;
		}
	}

	public int mainNum {
		get {
			return _mainNum;
		}
	}

	public int subNum {
		get {
			return _subNum;
		}
	}
}
