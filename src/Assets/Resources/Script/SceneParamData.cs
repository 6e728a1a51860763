/// <summary>
/// Base scene-change parameters: which scene to open and whether a tip is shown, both set once by
/// the constructor.
/// </summary>
public class SceneParamData {
	SceneType _sceneType = SceneType.Non;
	bool _withTip = false;

	public SceneParamData(SceneType sceneType, bool withTip) {
		_sceneType = sceneType;
		_withTip = withTip;
	}

	public SceneType sceneType {
		get {
			return _sceneType;
		}
	}

	public bool withTip {
		get {
			return _withTip;
		}
	}
}
