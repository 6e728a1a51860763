/*
 * Scrolls a camera and a set of background layers sideways in parallax, either in one jump or
 * eased over many fixed updates. Layers are found by the object names "0_Parallax", "1_Parallax"
 * and so on, either from a scene object named "SceneData" in Start or from a stage data copy
 * passed to SetStageData. A scroll request starts a chain of coroutines that eases from zero to
 * the full offset and moves the layers and camera by each step's change. _isRunning blocks new
 * requests until the chain ends or is stopped.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pairs one layer's transform with its ParallaxValue, which supplies the layer's speed, reverse
/// flag and clamp bounds.
/// </summary>
class ParallaxSet {

	public Transform parallaxTransform;
	public ParallaxValue parallaxValue;


	
	public ParallaxSet() {
	}

	public void ReleaseSelf() {
		parallaxTransform = null;

		parallaxValue.ReleaseSelf();
	}
}

public class ParallaxScroll : MonoBehaviour {
	
	private GameSceneManager _gameSceneManager;

	private float _scrollingOffset;
	private ScrollingType _scrollingType;
	private float _scrollingSpeed;
	private float _lastScrollingFactor;
	
	private bool _isRunning;
	
	private ParallaxSet[] _parallaxSets;
	
	private Transform _cameraTransform;
	private float _cameraMaxX;
	private float _screenWidthHalf;
	private float _cameraSpeed;
	private float _scrollUpdateInterval;
	
	private float _fieldWidth;
	
	private bool _cameraMoving;

	private int _numOfParallax;


	private bool _once;





	void OnDestroy() {
		ReleaseSelf();
	}
	/// <summary>
	/// Releases every non-null set and drops the array and the camera reference, so no scroll
	/// should run after this.
	/// </summary>
	public void ReleaseSelf() {
		_gameSceneManager = null;

		if (_parallaxSets != null) {
			int parallaxLen = _parallaxSets.Length;
			for (int i=0; i<parallaxLen; ++i) {
				if (_parallaxSets[i] != null) {
					_parallaxSets[i].ReleaseSelf();
					_parallaxSets[i] = null;
				}
			}
			_parallaxSets = null;
		}

		_cameraTransform = null;
	}




	public bool isRunning {
		set {
			_isRunning = value;
		}
		get {
			return _isRunning;
		}
	}
	
	public float scrollingOffset {
		get {
			return _scrollingOffset;
		}
	}

	public GameSceneManager gameSceneManager {
		set {
			_gameSceneManager = value;
		}
		get {
			return _gameSceneManager;
		}
	}
	
	
	
	
	

	/// <summary>
	/// Caches the main camera's transform, which every scroll moves and reads; scrolling starts
	/// idle.
	/// </summary>
	void Awake () {
		
		Camera camera = Camera.main;
		
		_cameraTransform = camera.transform;
		
		_isRunning = false;
	}


	void Start () {
		
		// Read before SetNormalSceneData because the camera's right limit is derived from it.
		_screenWidthHalf = CameraUtil.instance.halfScreenWidth;
		SetNormalSceneData();
		
		


	}
	
	void Update () {

		if (!_once) {
			_once = true;
		}
	}

	private void SetNormalSceneData() {
		
		GameObject sceneData = GameObject.Find ("SceneData");
		if (sceneData != null) {
			StageData stageData = sceneData.GetComponent<StageData> ();
			
			
			_cameraMoving = stageData._cameraMoving;
			
			_numOfParallax = stageData._numOfParallax;
			
			_fieldWidth = stageData._fieldWidth;
			// The camera's centre stops half a screen short of the field end; for example, a field
			// width of 40 and a half width of 8 give a limit of 32.
			_cameraMaxX = _fieldWidth - _screenWidthHalf;
			_scrollUpdateInterval = stageData._scrollUpdateInterval;
			
			// A slot stays null when its object is missing or has no ParallaxValue.
			_parallaxSets = new ParallaxSet[_numOfParallax];
			
			for ( int i = 0; i < _numOfParallax; i++ ) {
				
				string parallax = i + "_Parallax";
				
				GameObject parallaxObject = GameObject.Find( parallax );
				
				if ( parallaxObject != null ) {
					
					ParallaxValue parallaxValue = parallaxObject.GetComponent< ParallaxValue >();
					
                    if (parallaxValue != null) {
					    parallaxValue.SetFieldWidth( _fieldWidth );
					    
					    ParallaxSet parallaxSet = new ParallaxSet();
					    
					    parallaxSet.parallaxTransform = parallaxObject.transform;
					    parallaxSet.parallaxValue = parallaxValue;
					    
					    _parallaxSets[ i ] = parallaxSet;
                    }
					
				} else {
					
					_parallaxSets[ i ] = null;
				}
			}
		}
	}
	
	public void StopBattle() {
		
		_isRunning = false;
		
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Rebuilds the layer sets from a copy of stage data; it relies on _screenWidthHalf having been
	/// set in Start.
	/// </summary>
	public void SetStageData(StageDataCopy stageData) {
		
		_cameraMoving = stageData._cameraMoving;
		
		_numOfParallax = stageData._numOfParallax;
		
		_fieldWidth = stageData._fieldWidth;
		
		_cameraMaxX = _fieldWidth - _screenWidthHalf;
		_scrollUpdateInterval = stageData._scrollUpdateInterval;
		
		_parallaxSets = new ParallaxSet[ _numOfParallax ];

		for ( int i = 0; i < _numOfParallax; i++ ) {	
			string parallax = i + "_Parallax";
			GameObject parallaxObject = GameObject.Find( parallax );
			if ( parallaxObject != null ) {
				ParallaxValue parallaxValue = parallaxObject.GetComponent< ParallaxValue >();
                if (parallaxValue != null) {
				    parallaxValue.SetFieldWidth( _fieldWidth );
				    ParallaxSet parallaxSet = new ParallaxSet();
				    parallaxSet.parallaxTransform = parallaxObject.transform;
				    parallaxSet.parallaxValue = parallaxValue;
				    _parallaxSets[ i ] = parallaxSet;
                }
			}
		}
	}

	public void BgScroll(float offset) {
		BgScroll(offset, ScrollingType.Sinerp, 1f);
	}
	public void BgScroll(float offset, ScrollingType scrollingType, float scrollingSpeed) {

		// A zero offset, or a request made while a scroll is running, is ignored rather than
		// queued.
		if (offset != 0f && _isRunning == false) {
			
			_isRunning = true;
			_scrollingOffset = offset;
			_scrollingType = scrollingType;
			_lastScrollingFactor = 0f;
			
			// This is the amount added to the ease parameter, which runs from 0 to 1, on each
			// fixed update; a speed of 1 and an interval of 0.05 give about 20 steps.
			_scrollingSpeed = scrollingSpeed * _scrollUpdateInterval;

			StartCoroutine(ParallaxScrollingRepeater( 0f ) );
		}
	}

	public void BgScrollToMin() {
		BgScrollToMin(ScrollingType.Sinerp, 1f);
	}
	public void BgScrollToMin(float scrollingSpeed) {
		BgScrollToMin(ScrollingType.Sinerp, scrollingSpeed);
	}
	public void BgScrollToMin(ScrollingType scrollingType, float scrollingSpeed) {
		float offset;

		float currentX = _cameraTransform.position.x;

		if (currentX < CameraUtil.instance.halfScreenWidth) {
			offset = currentX;
		} else {
			// The offset is the negative distance to the left limit; a camera at 20 with a half
			// width of 8 gives -12.
			offset = -(_cameraTransform.position.x - CameraUtil.instance.halfScreenWidth);
		}

		BgScroll(offset, scrollingType, scrollingSpeed);
	}


	public void BgScrollToMax() {
		BgScrollToMax(ScrollingType.Sinerp, 1f);
	}
	public void BgScrollToMax(float scrollingSpeed) {
		BgScrollToMax(ScrollingType.Sinerp, scrollingSpeed);
	}
	public void BgScrollToMax(ScrollingType scrollingType, float scrollingSpeed) {
		float offset;
		
		float currentX = _cameraTransform.position.x;
		// A field of 40, a camera at 20 and a half width of 8 give 12, which ends the scroll at
		// the limit of 32.
		offset = _fieldWidth - currentX - CameraUtil.instance.halfScreenWidth;
		
		BgScroll(offset, scrollingType, scrollingSpeed);
	}

	/// <summary>
	/// Each step starts a new coroutine with the advanced time instead of looping. The step applies
	/// only the difference between this eased value and the last one, so the moves add up to the
	/// eased total.
	/// </summary>
	private IEnumerator ParallaxScrollingRepeater( float timeValue ) {
		
		if ( _scrollingSpeed > 0f ) {
			
			if ( timeValue <= 1f ) {
				float factor;
				switch (_scrollingType) {
				case ScrollingType.Sinerp:
					factor = Mathfx.Sinerp( 0f, _scrollingOffset, timeValue );
					break;
				case ScrollingType.Hermite:
					factor = Mathfx.Hermite( 0f, _scrollingOffset, timeValue );
					break;
				case ScrollingType.Berp:
					factor = Mathfx.Berp( 0f, _scrollingOffset, timeValue );
					break;
				default:
					factor = 0f;
					break;
				}

				// If the eased values are 2 and then 5, the second step moves by 3.
				ParallaxScrolling( factor - _lastScrollingFactor );
				_lastScrollingFactor = factor;

				yield return new WaitForFixedUpdate();
				
				timeValue += _scrollingSpeed;
				
				StartCoroutine(ParallaxScrollingRepeater( timeValue ) );
				
			} else {
				
				// Once the time passes 1, the chain ends and new scrolls are accepted again.
				_isRunning = false;
				
				yield break;
			}
			
		} else {
			
			// A speed of zero or less applies the whole offset in one call.
			ParallaxScrolling( _scrollingOffset );
			
			_isRunning = false;
			
			yield break;
		}
	}
	
	/// <summary>
	/// Each layer moves by its speed times the interval times the delta, in the opposite direction
	/// when reverse is set, clamped to its bounds. With a speed of 2, an interval of 0.5 and a
	/// delta of 3, the layer moves 3. A null slot or a missing transform returns at once, which
	/// skips the later layers and the camera.
	/// </summary>
	private void ParallaxScrolling( float factor ) {

		for ( int i = 0; i < _numOfParallax; i++ ) {
			
			if ( _parallaxSets[ i ] != null ) {
				
				ParallaxValue parallaxValue = _parallaxSets[ i ].parallaxValue;
				Transform parallaxTransform = _parallaxSets[ i ].parallaxTransform;
				
				if ( parallaxTransform == null ) {
					
					return;
				}
				
				float speed = parallaxValue.speed * _scrollUpdateInterval;
				float positionX;
				
				if ( parallaxValue.reverse ) {
					
					positionX = parallaxTransform.position.x + ( speed * -factor );
					
				} else {
					
					positionX = parallaxTransform.position.x + ( speed * factor );
				}
				
				if ( positionX > parallaxValue.maxX ) {
					
					positionX = parallaxValue.maxX;
					
				} else if ( positionX < parallaxValue.minX ) {
					
					positionX = parallaxValue.minX;
				}
				
				parallaxTransform.position = new Vector2( positionX, parallaxTransform.position.y );
				
			} else {
				
				return;
			}
		}
		
		
		// The camera moves by the raw delta and is clamped between half a screen width and
		// _cameraMaxX. It is only written when the stage says the camera moves.
		float cameraNewPositionX = _cameraTransform.position.x + factor;
		
		if ( cameraNewPositionX > _cameraMaxX ) {
			cameraNewPositionX = _cameraMaxX;
		} else if ( cameraNewPositionX < _screenWidthHalf ) {
			cameraNewPositionX = _screenWidthHalf;
		}
		
		if ( _cameraMoving ) {
			_cameraTransform.position = new Vector2( cameraNewPositionX, _cameraTransform.position.y );
		}
	}

	/// <summary>
	/// Stops whichever step coroutine is pending and leaves the layers and camera where they are.
	/// Clearing the flag lets the next BgScroll start.
	/// </summary>
	public void StopScrolling() {
		_isRunning = false;

		StopAllCoroutines();
	}
}
