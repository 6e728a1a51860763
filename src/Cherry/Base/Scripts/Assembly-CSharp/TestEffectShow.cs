/*
 * Creates one instance of the effect prefab at the world origin on Awake, and converts each
 * left-click's screen position into a world point through the main camera.
 */
using UnityEngine;

public class TestEffectShow : MonoBehaviour {
	[SerializeField] GameObject _effectStarter;
	
	Transform _effectStarterInstance;
	
	// Use this for initialization
	void Awake () {
		GameObject instance = Instantiate(_effectStarter, Vector3.zero, Quaternion.identity) as GameObject;
		_effectStarterInstance = instance.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			if (null != _effectStarterInstance) {
			}
		}
	}
}
