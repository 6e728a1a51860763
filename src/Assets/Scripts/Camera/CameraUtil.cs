/*
 * Caches the main camera's transform, its Camera2D, the screen sizes and two touch-interface
 * components in static fields, reached through a singleton component on the GlobalSingletons
 * object. When that object already exists, the first instance access fills the cache through
 * RefreshStatic, which also places the GUICamera and sets both cameras to auto-clear with Narrow
 * stretch. Refresh runs the same step again on demand. The instance properties only read the
 * static fields, so all callers share one set of values. ReleaseSelf, also run by OnDestroy, nulls
 * the cached references but keeps the screen sizes.
 */
using UnityEngine;
using EasyMotion2D;

public class CameraUtil : MonoBehaviour
{
	void OnDestroy()
	{
		ReleaseSelf();
	}

	public void ReleaseSelf()
	{
		// Clearing _instance makes the next instance access search for the component again.
		_instance = null;

		_camera2D = null;
		_cameraTransform = null;

		_commonTouchInterface = null;
		_gameTouchInterface = null;

		_guiCamera = null;
	}

	private static CameraUtil _instance = null;
	public static CameraUtil instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = GameObject.Find("GlobalSingletons");
				if(go != null)
				{
					// Only this branch refreshes the static cache; the else branch below assigns
					// the instance without calling RefreshStatic.
					_instance = go.GetComponent<CameraUtil>();

					// Refresh
					RefreshStatic();
				}
				else
				{
					// Relies on Init creating the GlobalSingletons object, since the second Find
					// result is used without a null check.
					GameManager.instance.Init();

					go = GameObject.Find("GlobalSingletons");
					_instance = go.GetComponent<CameraUtil>();
				}
			}
			return _instance;
		}
	}

	private static void RefreshStatic()
	{
		// With no camera tagged MainCamera nothing is updated and earlier cached values stay as
		// they were.
		Camera useCamera = Camera.main;
		if(useCamera != null)
		{
			_cameraTransform = useCamera.transform;

			_camera2D = useCamera.GetComponent<Camera2D>();

			// Current and fixed sizes both start from the Camera2D; the screenWidth and
			// screenHeight setters later change only the current ones, so the fixed values keep
			// the size from the last refresh.
			_screenWidth = _fixedScreenWidth = _camera2D.screenWidth;
			_halfScreenWidth = _fixedHalfScreenWidth = _screenWidth * 0.5f;

			_screenHeight = _fixedScreenHeight = _camera2D.screenHeight;
			_halfScreenHeight = _fixedHalfScreenHeight = _screenHeight * 0.5f;

			_commonTouchInterface = useCamera.GetComponent<CommonTouchInterface>();
			_gameTouchInterface = useCamera.GetComponent<GameTouchInterface>();

			// GUICamera
			GameObject guiObject = GameObject.Find("GUICamera");
			if(guiObject != null)
			{
				_guiCamera = guiObject.camera;
				Vector3 guiPosition = _guiCamera.transform.position;
				guiPosition.x = _halfScreenWidth;
				// With a screen height of 640 this puts the GUI camera at y = -3200, five screen
				// heights below zero, centred on half the screen width.
				guiPosition.y = 0f - _screenHeight * 5f;
				_guiCamera.transform.position = guiPosition;

				Camera2D gui2D = _guiCamera.GetComponent<Camera2D>();
				gui2D.autoClearScreen = true;
				gui2D.stretchMode = Camera2DStretchMode.Narrow;
			}
			else
			{
				_guiCamera = null;
			}

			// 2D Camera
			_camera2D.autoClearScreen = true;
			_camera2D.stretchMode = Camera2DStretchMode.Narrow;
		}
	}

	public void SetCameraPosition(Vector3 position)
	{
		// Needs a prior refresh, because _cameraTransform stays null until RefreshStatic finds a
		// main camera.
		_cameraTransform.position = position;
	}

	public void ResetCameraPosition()
	{
		Vector3 position = _cameraTransform.position;
		//
		position.x = 480f;
		position.y = 320f;
		_cameraTransform.position = position;
	}
	
	public void Refresh()
	{
		RefreshStatic();
	}

	#region ACCESS

	private static Camera2D _camera2D;
	public Camera2D camera2D
	{
		get
		{
			return _camera2D;
		}
	}

	private static Camera _guiCamera;
	public Camera guiCamera
	{
		get
		{
			return _guiCamera;
		}
	}

	private static Transform _cameraTransform;
	public Transform cameraTransform
	{
		get
		{
			return _cameraTransform;
		}
	}

	private static float _screenWidth;
	public float screenWidth
	{
		get
		{
			return _screenWidth;
		}
		set
		{
			// Writes to whatever Camera.main is now rather than the cached _camera2D;
			// halfScreenWidth and the fixed values are not recomputed.
			Camera2D camera2D = Camera.main.GetComponent<Camera2D>();
			camera2D.screenWidth = value;
			_screenWidth = value;
		}
	}

	private static float _screenHeight;
	public float screenHeight
	{
		get
		{
			return _screenHeight;
		}
		set
		{
			Camera2D camera2D = Camera.main.GetComponent<Camera2D>();
			camera2D.screenHeight = value;
			_screenHeight = value;
		}
	}

	private static float _fixedScreenWidth;
	public float fixedScreenWidth
	{
		get
		{
			return _fixedScreenWidth;
		}
	}

	private static float _fixedScreenHeight;
	public float fixedScreenHeight
	{
		get
		{
			return _fixedScreenHeight;
		}
	}

	private static float _fixedHalfScreenWidth;
	public float fixedHalfScreenWidth
	{
		get
		{
			return _fixedHalfScreenWidth;
		}
	}

	private static float _fixedHalfScreenHeight;
	public float fixedHalfScreenHeight
	{
		get
		{
			return _fixedHalfScreenHeight;
		}
	}

	private static float _halfScreenWidth;
	public float halfScreenWidth
	{
		get
		{
			return _halfScreenWidth;
		}
	}

	private static float _halfScreenHeight;
	public float halfScreenHeight
	{
		get
		{
			return _halfScreenHeight;
		}
	}

	public float CurrentPositionX()
	{
		// Camera x is the view centre, so this returns the left edge: camera x 480 with half width
		// 480 gives 0.
		return (_cameraTransform.position.x - _halfScreenWidth);
	}

	public Vector3 currentPosition
	{
		get
		{
			return _cameraTransform.position;
		}
		set
		{
			_cameraTransform.position = value;
		}
	}

	private static CommonTouchInterface _commonTouchInterface;
	public CommonTouchInterface commonTouchInterface
	{
		get
		{
			// Falls back to Camera.main when the cache is empty, for example after ReleaseSelf.
			if(_commonTouchInterface == null)
			{
				_commonTouchInterface = Camera.main.GetComponent<CommonTouchInterface>();
			}
			return _commonTouchInterface;
		}
	}

	private static GameTouchInterface _gameTouchInterface;
	public GameTouchInterface gameTouchInterface
	{
		get
		{
			if(_gameTouchInterface == null)
			{
				_gameTouchInterface = Camera.main.GetComponent<GameTouchInterface>();
			}
			return _gameTouchInterface;
		}
	}

	#endregion ACCESS
}
