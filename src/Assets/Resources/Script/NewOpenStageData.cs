/// <summary>
/// Mutable record of a stage position (area, stage type, main and sub number) with an isNew flag; a
/// fresh instance starts at AreaSelect, Normal, 0, 0 and not new.
/// </summary>
public class NewOpenStageData {
	bool _isNew = false;
	StageSelectAreaType _areaType = StageSelectAreaType.AreaSelect;
	StageType _stageType = StageType.Normal;
	int _mainNum = 0;
	int _subNum = 0;

	public bool isNew {
		get {
			return _isNew;
		}
		set {
			_isNew = value;
		}
	}

	public StageSelectAreaType areaType {
		get {
			return _areaType;
		}
		set {
			_areaType = value;
		}
	}

	public StageType stageType {
		get {
			return _stageType;
		}
		set {
			_stageType = value;
		}
	}

	public int mainNum {
		get {
			return _mainNum;
		}
		set {
			_mainNum = value;
		}
	}

	public int subNum {
		get {
			return _subNum;
		}
		set {
			_subNum = value;
		}
	}
}
