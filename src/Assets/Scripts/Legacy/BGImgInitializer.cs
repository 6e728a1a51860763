/*
 * Sets up a background sprite once at start. Start maps the chosen layer to a fixed renderer depth
 * and switches the renderer to Player update mode. When flagged, it then moves the sprite to the
 * far right of its parallax range or to a height taken from its bounds. The right-side position
 * combines the stage width from StageData on the scene object "MapData", the camera's screen width
 * and the parent's ParallaxValue. Awake caches the transform before Start runs, and OnDestroy
 * clears it.
 */
using UnityEngine;

using EasyMotion2D;

public class BGImgInitializer : MonoBehaviour {

	/// <summary>
	/// Inspector choice of layer. Start turns each value into a depth: Front maps to 257–266,
	/// BattleField to 472–477 and Rear to 478–492, each in declaration order.
	/// </summary>
	public enum BGLayerDepthType {
		Front_00,
		Front_01,
		Front_02,
		Front_03,
		Front_04,
		Front_05,
		Front_06,
		Front_07,
		Front_08,
		Front_09,

		BattleField_00,
		BattleField_01,
		BattleField_02,
		BattleField_03,
		BattleField_04,
		BattleField_Main,

		Rear_00,
		Rear_01,
		Rear_02,
		Rear_03,
		Rear_04,
		Rear_05,
		Rear_06,
		Rear_07,
		Rear_08,
		Rear_09,
		Rear_10,
		Rear_11,
		Rear_12,
		Rear_13,
		Rear_14
	}

	public BGLayerDepthType _depthType;
	/// <summary>
	/// When true, Start anchors the sprite at its bottom-right corner and moves it along x to the
	/// right end of the parent layer's parallax range.
	/// </summary>
	public bool _rightSide;
	/// <summary>
	/// When true, Start sets y to the sprite's bounding height, truncated to a whole number.
	/// </summary>
	public bool _lowerSide;


	private Transform _selfTransform;

	
	void OnDestroy() {
		ReleaseSelf();
	}
	public void ReleaseSelf() {
		_selfTransform = null;
	}
	

	void Awake() {
		_selfTransform = transform;
	}


	// Use this for initialization
	void Start () {

		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();

		GameObject mapData = GameObject.Find ("MapData");


		// Read once, before depth or anchor change; only the lower-side step uses it.
		SpriteAABB spriteAABB		= spriteRenderer.boundingAABB;

		int depthValue;
		switch (_depthType) {
			case BGLayerDepthType.Front_00 :		depthValue = 257;		break;
			case BGLayerDepthType.Front_01 :		depthValue = 258;		break;
			case BGLayerDepthType.Front_02 :		depthValue = 259;		break;
			case BGLayerDepthType.Front_03 :		depthValue = 260;		break;
			case BGLayerDepthType.Front_04 :		depthValue = 261;		break;
			case BGLayerDepthType.Front_05 :		depthValue = 262;		break;
			case BGLayerDepthType.Front_06 :		depthValue = 263;		break;
			case BGLayerDepthType.Front_07 :		depthValue = 264;		break;
			case BGLayerDepthType.Front_08 :		depthValue = 265;		break;
			case BGLayerDepthType.Front_09 :		depthValue = 266;		break;

			case BGLayerDepthType.BattleField_00 :	depthValue = 472;		break;
			case BGLayerDepthType.BattleField_01 :	depthValue = 473;		break;
			case BGLayerDepthType.BattleField_02 :	depthValue = 474;		break;
			case BGLayerDepthType.BattleField_03 :	depthValue = 475;		break;
			case BGLayerDepthType.BattleField_04 :	depthValue = 476;		break;
			case BGLayerDepthType.BattleField_Main :	depthValue = 477;		break;

			case BGLayerDepthType.Rear_00 :			depthValue = 478;		break;
			case BGLayerDepthType.Rear_01 :			depthValue = 479;		break;
			case BGLayerDepthType.Rear_02 :			depthValue = 480;		break;
			case BGLayerDepthType.Rear_03 :			depthValue = 481;		break;
			case BGLayerDepthType.Rear_04 :			depthValue = 482;		break;
			case BGLayerDepthType.Rear_05 :			depthValue = 483;		break;
			case BGLayerDepthType.Rear_06 :			depthValue = 484;		break;
			case BGLayerDepthType.Rear_07 :			depthValue = 485;		break;
			case BGLayerDepthType.Rear_08 :			depthValue = 486;		break;
			case BGLayerDepthType.Rear_09 :			depthValue = 487;		break;
			case BGLayerDepthType.Rear_10 :			depthValue = 488;		break;
			case BGLayerDepthType.Rear_11 :			depthValue = 489;		break;
			case BGLayerDepthType.Rear_12 :			depthValue = 490;		break;
			case BGLayerDepthType.Rear_13 :			depthValue = 491;		break;
			case BGLayerDepthType.Rear_14 :			depthValue = 492;		break;

			// No declared value reaches this; an out-of-range cast value returns early and leaves
			// the renderer and position untouched.
			default :		return;
		}

		spriteRenderer.updateMode 	= SpriteRendererUpdateMode.Player;
		
		spriteRenderer.depth		= depthValue;

		if (_rightSide == true) {
			spriteRenderer.anchor = SpriteRendererAnchor.RightBottom;

			// Requires a StageData on MapData and a ParallaxValue on the parent; if either is
			// missing, the field reads below throw.
			StageData stageData = mapData.GetComponent<StageData>();

			float parallaxSpeed = _selfTransform.parent.GetComponent<ParallaxValue>().speed;
			float fieldWidth = stageData._fieldWidth;
			// Same span that ParallaxValue.SetFieldWidth scales into the layer's travel range.
			// Example: field 2000 and screen 800 give 1200, and speed 50 makes the offset 600.
			float cameraMaxX = fieldWidth - CameraUtil.instance.screenWidth;

			// With the example numbers, a reversed layer puts the sprite at 600 + 2000 = 2600, and
			// a normal one at 2000 − 600 = 1400.
			if (_selfTransform.parent.GetComponent<ParallaxValue>().reverse == true) {
				float minX = (cameraMaxX) * (parallaxSpeed * 0.01f) + fieldWidth;
				_selfTransform.position = new Vector2(minX, _selfTransform.position.y);
			} else {
				float maxX = fieldWidth - (cameraMaxX) * (parallaxSpeed * 0.01f);
				_selfTransform.position = new Vector2(maxX, _selfTransform.position.y);
			}
		}
		// Runs after the right-side step, so any x set there is kept.
		if (_lowerSide == true) {
			int heightInt = (int)spriteAABB.position.height;
			_selfTransform.position = new Vector2( _selfTransform.position.x, heightInt );
		}
	}
}
