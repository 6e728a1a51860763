/// <summary>
/// Scene parameters for stage select, adding to the base's scene type and tip flag the area to
/// open, fixed at construction.
/// </summary>
public class StageSelectSceneParamData : SceneParamData {
	StageSelectAreaType _areaType = StageSelectAreaType.AreaSelect;

	public StageSelectSceneParamData(SceneType sceneType, bool withTip, StageSelectAreaType areaType) : base(sceneType, withTip) {
		_areaType = areaType;
	}

	public StageSelectAreaType areaType {
		get {
			return _areaType;
		}
	}
}
