/// <summary>
/// Scene parameters for entering a stage: the base's scene type and tip flag plus the area, stage
/// type and main and sub numbers, all fixed at construction and read-only afterwards.
/// </summary>
public class GameSceneParamData : SceneParamData {
	StageSelectAreaType _areaType = StageSelectAreaType.AreaSelect;
	StageType _stageType = StageType.Normal;
	int _mainNum = 0;
	int _subNum = 0;

	public GameSceneParamData(SceneType sceneType, bool withTip, StageSelectAreaType areaType, StageType stageType, int mainNum, int subNum) : base(sceneType, withTip) {
		_areaType = areaType;
		_stageType = stageType;
		_mainNum = mainNum;
		_subNum = subNum;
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
