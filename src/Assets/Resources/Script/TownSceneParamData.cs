/// <summary>
/// Scene parameters for the town: the base's scene type and tip flag plus which building to open,
/// set once.
/// </summary>
public class TownSceneParamData : SceneParamData {
	BuildingType _building = BuildingType.Street;

	public TownSceneParamData(SceneType sceneType, bool withTip, BuildingType building) : base(sceneType, withTip) {
		_building = building;
	}

	public BuildingType building {
		get {
			return _building;
		}
	}
}
