/*
 * Runs timed visual effects from one shared component: fades, moves, scales, rotations, blinks,
 * colour pulses, camera shake, flash, zoom, full-screen black and white overlays, and typed or
 * counting text. Most effects are a chain of coroutines. A public entry point starts a Caller that
 * counts down the delay one step at a time, registers the target in a static membership list, and
 * starts a Repeater that changes the value by a fixed gap and restarts itself each step. Most
 * repeaters recheck that list, so removing a target through a Stop method, StopAllRoutines or
 * Refresh ends the chain at its next step. All state is static and is built by RefreshStatic,
 * which the instance accessor runs when it first finds the component.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
using Sprite = EasyMotion2D.Sprite;

/// <summary>
/// Acts as its own effect callback as well as the effect runner. Screen black-out and white-out
/// fades pass this component as the fade callback, and CompleteFading then forwards completion to
/// the caller's callback stored in CallbackParamData.
/// </summary>
public class ImageEffect : MonoBehaviour, IImageEffectCallback {
	/// <summary>
	/// Cached component taken from the GlobalSingletons object; it stays null until the instance
	/// accessor finds that object.
	/// </summary>
	private static ImageEffect _instance = null;
    /// <summary>
    /// These properties read static flags, so every component reports the same state. isRunningZoom
    /// is true while a zoom chain runs. isZoommed stays true after a zoom-in until a zoom chain
    /// ends with the screen width within 4 units of the fixed width.
    /// </summary>
    public bool isRunningZoom { get { return _isRunningZoom; } }
    public bool isZoommed { get { return _isZoommed; } }
    public bool isRunningShaken { get { return _isRunningShaken; } }
    public bool isRunningFlash { get { return _isRunningFlash; } }
	
	/// <summary>
	/// Full-screen overlays built under the UI container: a white one for flashes and white-outs,
	/// and one black one per scene kind. RefreshStatic nulls all three and then builds only the
	/// black overlay for the current scene kind, so the other black field is null afterwards, which
	/// is why several methods null-check them.
	/// </summary>
	private static EasyMotion2D.SpriteRenderer _whiteRenderer = null;
	private static EasyMotion2D.SpriteRenderer _blackUnderBattleSpeechRenderer = null;
	private static EasyMotion2D.SpriteRenderer _blackUnderNormalSpeechRenderer = null;
	
	/// <summary>
	/// Camera helper that supplies screen sizes and the camera transform; cached by RefreshStatic.
	/// </summary>
	private static CameraUtil _cameraUtil = null;

	/// <summary>
	/// Camera position saved when a zoom starts with a positive timeIn; zoom-outs move back to it.
	/// The width and height below are the fixed screen size truncated to ints and are the size
	/// zoom-outs return to.
	/// </summary>
	private static Vector3 _zoomOrgPosition;
	private static int _zoomOrgWidth = 0;
	private static int _zoomOrgHeight = 0;
	/// <summary>
	/// Guard flags. A new zoom, shake or flash is ignored while its flag is set, and each chain
	/// clears its own flag in its finishing step.
	/// </summary>
	private static bool _isRunningZoom = false;
    private static bool _isZoommed = false;
	private static bool _isRunningShaken = false;
	private static bool _isRunningFlash = false;
	
	/// <summary>
	/// Main camera transform, moved directly by the shake effect.
	/// </summary>
	private static Transform _mainCamTransform;
	
	/// <summary>
	/// Membership lists that work as run tokens. A target is added when its effect starts stepping
	/// and removed when it ends or is stopped, and repeaters test membership each step through the
	/// IsAble methods. _blinkObjects holds per-renderer entries with a running flag rather than
	/// bare targets.
	/// </summary>
	private static List<AnimateUpDownData> _animateUpDownObjects;
	private static List<Transform>		   _scalingObjects;
	private static List<Transform>		   _movingObjects;
	private static List<Transform>		   _rotatingObjects;
	private static List<SpriteRenderer>	   _fadeSprites;
	private static List<BitmapFontTextRenderer>	_fadeTexts;
	private static List<BitmapFontTextRenderer> _textWarnObjects;
	private static List<BlinkStructCheckData>	_blinkObjects;
	private static List<TextElevatorData>		_textElevatorObjects;
	/// <summary>
	/// Amount subtracted from a Caller's delay on each step. A step is one fixed update or one
	/// frame, so delays and durations count steps, not measured seconds.
	/// </summary>
	private static float						_delayInterval;
	/// <summary>
	/// Nominal step length used to turn a duration into a step count (duration / 0.01). It is also
	/// the stop tolerance for fade-outs and the per-step decrement of a zoom-out delay.
	/// </summary>
	private static float						_updateInterval;
	
	/// <summary>
	/// Clears every membership list so any repeater still queued stops at its next check, hides the
	/// white overlay, and stops all coroutines on this component. It needs RefreshStatic to have
	/// created the white overlay first.
	/// </summary>
	public void StopAllRoutines() {
		if (_animateUpDownObjects != null) {
			_animateUpDownObjects.Clear();
		}
		if (_scalingObjects != null) {
			_scalingObjects.Clear();
		}
		if (_movingObjects != null) {
			_movingObjects.Clear();
		}
		if (_rotatingObjects != null) {
			_rotatingObjects.Clear();
		}
		if (_fadeSprites != null) {
			_fadeSprites.Clear();
		}
		if (_fadeTexts != null) {
			_fadeTexts.Clear();
		}
		if (_textElevatorObjects != null) {
			_textElevatorObjects.Clear();
		}
		if (_blinkObjects != null) {
			_blinkObjects.Clear();
		}
		if (_textWarnObjects != null) {
			_textWarnObjects.Clear();
		}
		_whiteRenderer.visible = false;
				
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Activates the black overlay for the current scene kind and deactivates the other one if it
	/// exists. The overlay for the current scene must be non-null, which holds when RefreshStatic
	/// last ran in the same scene kind.
	/// </summary>
	public static void SetBlackRenderer() {
		if (GameManager.instance.isBattleScene) {
			if (_blackUnderNormalSpeechRenderer != null) {
				_blackUnderNormalSpeechRenderer.gameObject.SetActiveRecursively(false);
			}
			_blackUnderBattleSpeechRenderer.gameObject.SetActiveRecursively(true);
		} else {
			if (_blackUnderBattleSpeechRenderer != null) {
				_blackUnderBattleSpeechRenderer.gameObject.SetActiveRecursively(false);
			}
			_blackUnderNormalSpeechRenderer.gameObject.SetActiveRecursively(true);
		}
	}
	/// <summary>
	/// Lazy accessor. On first use it finds the GlobalSingletons object, takes its ImageEffect and
	/// rebuilds all static state. If the object isn't found it calls GameManager.instance.Init()
	/// instead and returns null on that call; a later call searches again.
	/// </summary>
	public static ImageEffect instance {
        get {
			if (_instance == null) {
                GameObject obj = GameObject.Find("GlobalSingletons");
				if (obj != null) {
					_instance = obj.GetComponent<ImageEffect>();
					RefreshStatic();
				} else {
					GameManager.instance.Init();
				}
            }
            return _instance;
        }
    }
	/// <summary>
	/// Switches every existing overlay from the KeepInList update mode set at creation to
	/// RemoveFromList.
	/// </summary>
	public void SetBlinderUpdateMode() {
		if (_whiteRenderer != null) {
			_whiteRenderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.RemoveFromList;
		}
		if (_blackUnderBattleSpeechRenderer != null) {
			_blackUnderBattleSpeechRenderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.RemoveFromList;
		}
		if (_blackUnderNormalSpeechRenderer != null) {
			_blackUnderNormalSpeechRenderer.updateMode = EasyMotion2D.SpriteRendererUpdateMode.RemoveFromList;
		}
	}
	/// <summary>
	/// Rebuilds all shared state. It finds or creates the UI container and the overlays, resets the
	/// run flags, and replaces every membership list with a new empty one. Targets of effects
	/// started before the rebuild are then no longer members, so their repeaters stop at their next
	/// check.
	/// </summary>
	private static void RefreshStatic() {
		_whiteRenderer = null;
		_blackUnderBattleSpeechRenderer = null;
		_blackUnderNormalSpeechRenderer = null;
		
		_cameraUtil = CameraUtil.instance;
		_mainCamTransform = Camera.main.transform;
		
		// Looks under Camera first, then GUICamera, and finally creates a container parented to
		// the main camera, so the null check below always passes.
		GameObject cameraUIContainer = GameObject.Find("Camera/UIContainer");
		if (cameraUIContainer == null) {
			cameraUIContainer = GameObject.Find("GUICamera/UIContainer");
		}
		
		if (cameraUIContainer == null) {
			cameraUIContainer = new GameObject("UIContainer");
			cameraUIContainer.transform.parent = _mainCamTransform;
		}
		
		if (cameraUIContainer != null) {
			// Every overlay draws the first frame of the first sprite group in this asset with the
			// alpha-blend render mode setting, so the asset needs at least one group with at least
			// one frame.
			SpriteRenderModeSetting renderMode  = (SpriteRenderModeSetting)Resources.Load("Shader/RenderModeSetting/AlphaBlend", typeof(SpriteRenderModeSetting));
			SpriteAsset				spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/Misc_W4", typeof(SpriteAsset));
			SpriteGroup[]			spriteGroups= spriteAsset.spriteGroups;
			Sprite[]				sprites		= spriteGroups[0].frames;
			Sprite					sprite		= sprites[0];
			
			// A child named WhiteScreen is reused if present, otherwise created. Either way it is
			// fully reconfigured: depth 51, top-left anchor, white with alpha 0 (transparent but
			// visible).
			Transform whiteScreenTransform = cameraUIContainer.transform.Find("WhiteScreen");
			if (whiteScreenTransform == null) {
				GameObject	obj		  = new GameObject("WhiteScreen");
				obj.AddComponent<EasyMotion2D.SpriteRenderer>();
				whiteScreenTransform  = obj.transform;
				whiteScreenTransform.parent = cameraUIContainer.transform;
			}
			if (whiteScreenTransform != null) {
				_whiteRenderer 		  = whiteScreenTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
				_whiteRenderer.depth = 51;
				_whiteRenderer.Clear();
				_whiteRenderer.AttachSprite(sprite);
				_whiteRenderer.anchor = SpriteRendererAnchor.LeftTop;
				_whiteRenderer.updateMode = SpriteRendererUpdateMode.KeepInList;
				_whiteRenderer.renderMode = renderMode;
				_whiteRenderer.color  = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				_whiteRenderer.visible = true;
				
				// Scale and offset make the overlay overhang the screen by screenExtend. With
				// halfScreenWidth 512, scale.x is (512 + 20) * 0.5 = 266, and the top-left anchor
				// sits at local (-20, -20).
				Vector3 scale	 	  = whiteScreenTransform.localScale;
				float   screenExtend  = 20.0f;
				scale.x 			  = (_cameraUtil.halfScreenWidth+screenExtend)*.5f;
				scale.y 			  = (_cameraUtil.halfScreenHeight+screenExtend)*.5f;
				whiteScreenTransform.localScale = scale;
				
				Vector3 localPosition = whiteScreenTransform.localPosition;
				localPosition.x 	  = -screenExtend;
				localPosition.y 	  = -screenExtend;
				whiteScreenTransform.localPosition = localPosition;
			}
			// Only the black overlay for the current scene kind is found or built. A new battle
			// overlay gets depth 52 and a new normal one depth 25, both opaque black. An existing
			// overlay keeps its other settings, and its depth is set to 52 in both branches.
			if (GameManager.instance.isBattleScene) {
				Transform blackScreenBattleTransform = cameraUIContainer.transform.Find("BlackScreenUnderBattleSpeech");
				if (blackScreenBattleTransform == null) {
					GameObject obj		  = new GameObject("BlackScreenUnderBattleSpeech");
					obj.AddComponent<EasyMotion2D.SpriteRenderer>();
					blackScreenBattleTransform
										  = obj.transform;
					blackScreenBattleTransform.parent = cameraUIContainer.transform;
					_blackUnderBattleSpeechRenderer 
						  			      = blackScreenBattleTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
					_blackUnderBattleSpeechRenderer.depth = 52;
					_blackUnderBattleSpeechRenderer.Clear();
					_blackUnderBattleSpeechRenderer.AttachSprite(sprite);
					_blackUnderBattleSpeechRenderer.anchor = SpriteRendererAnchor.LeftTop;
					_blackUnderBattleSpeechRenderer.updateMode = SpriteRendererUpdateMode.KeepInList;
					_blackUnderBattleSpeechRenderer.renderMode = renderMode;
					_blackUnderBattleSpeechRenderer.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
					_blackUnderBattleSpeechRenderer.visible = true;
					
					Vector3 scale         = blackScreenBattleTransform.localScale;
					float   screenExtend  = 20.0f;
					scale.x               = (_cameraUtil.halfScreenWidth+screenExtend)*.5f;
					scale.y               = (_cameraUtil.halfScreenHeight+screenExtend)*.5f;
					blackScreenBattleTransform.localScale = scale;
					
					Vector3 localPosition = blackScreenBattleTransform.localPosition;
					localPosition.x       = -screenExtend;
					localPosition.y       = -screenExtend;
					blackScreenBattleTransform.localPosition = localPosition;
				} else {
					_blackUnderBattleSpeechRenderer = blackScreenBattleTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
					_blackUnderBattleSpeechRenderer.depth = 52;
				}
			} else {
				Transform blackScreenNormalTransform = cameraUIContainer.transform.Find("BlackScreenUnderNormalSpeech");
				if (blackScreenNormalTransform == null) {
					GameObject obj		  = new GameObject("BlackScreenUnderNormalSpeech");
					obj.AddComponent<EasyMotion2D.SpriteRenderer>();
					blackScreenNormalTransform
										  = obj.transform;
					blackScreenNormalTransform.parent = cameraUIContainer.transform;
					_blackUnderNormalSpeechRenderer 
						  			      = blackScreenNormalTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
					_blackUnderNormalSpeechRenderer.depth = 25;
					_blackUnderNormalSpeechRenderer.Clear();
					_blackUnderNormalSpeechRenderer.AttachSprite(sprite);
					_blackUnderNormalSpeechRenderer.anchor = SpriteRendererAnchor.LeftTop;
					_blackUnderNormalSpeechRenderer.updateMode = SpriteRendererUpdateMode.KeepInList;
					_blackUnderNormalSpeechRenderer.renderMode = renderMode;
					_blackUnderNormalSpeechRenderer.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
					_blackUnderNormalSpeechRenderer.visible = true;
					
					Vector3 scale         = blackScreenNormalTransform.localScale;
					float   screenExtend  = 20.0f;
					scale.x               = (_cameraUtil.halfScreenWidth+screenExtend)*.5f;
					scale.y               = (_cameraUtil.halfScreenHeight+screenExtend)*.5f;
					blackScreenNormalTransform.localScale = scale;
					
					Vector3 localPosition = blackScreenNormalTransform.localPosition;
					localPosition.x       = -screenExtend;
					localPosition.y       = -screenExtend;
					blackScreenNormalTransform.localPosition = localPosition;
				} else {
					_blackUnderNormalSpeechRenderer = blackScreenNormalTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
					_blackUnderNormalSpeechRenderer.depth = 52;
				}
			}
		}
		
		// Zoom bookkeeping restarts from the fixed screen size and all run flags are cleared.
		// Camera size and position are not touched here.
		_zoomOrgWidth 		 = (int)_cameraUtil.fixedScreenWidth;
		_zoomOrgHeight 		 = (int)_cameraUtil.fixedScreenHeight;
        _isRunningZoom 		 = _isZoommed = false;
		_isRunningShaken     = false;
		_isRunningFlash		 = false;
		
		_animateUpDownObjects = new List<AnimateUpDownData>();
		_scalingObjects  	 = new List<Transform>();
		_movingObjects  	 = new List<Transform>();
		_rotatingObjects 	 = new List<Transform>();
		_fadeSprites	 	 = new List<SpriteRenderer>();
		_fadeTexts	 	     = new List<BitmapFontTextRenderer>();
		_textWarnObjects     = new List<BitmapFontTextRenderer>();
		_blinkObjects		 = new List<BlinkStructCheckData>();
		_textElevatorObjects = new List<TextElevatorData>();
		// With both intervals at 0.01, a duration of 0.5 becomes about 50 steps and a delay of
		// 0.05 about five.
		_delayInterval   	 = 0.01f;
		_updateInterval  	 = 0.01f;
	}
	/// <summary>
	/// Stops the running effects before rebuilding, so no coroutine keeps stepping against the new
	/// state.
	/// </summary>
	public void Refresh() {
		StopAllRoutines();
		RefreshStatic();
	}
	
	/// <summary>
	/// Removes the data's target from the fade list chosen by _objectType, then calls ReleaseSelf
	/// on the data. The forced-apply paths and the finishing step of each fade repeater end through
	/// this overload.
	/// </summary>
	public void StopFade(IEFadeData data) {
		if (data != null) {
			if (data._objectType == ImageObjectType.Sprite) {
				if (_fadeSprites.Contains(data._targetSprite) == true) {
					_fadeSprites.Remove(data._targetSprite);
				}
			} else if (data._objectType == ImageObjectType.Text) {
				if (_fadeTexts.Contains(data._targetText) == true) {
					_fadeTexts.Remove(data._targetText);
				}
			}			
			data.ReleaseSelf();
			data = null;
		}
	}
	/// <summary>
	/// Unregisters the renderer, so any fade or fade pulse on it stops at its next IsAbleFade check
	/// without calling its completion callback. The fade data is not released here.
	/// </summary>
	public void StopFade(SpriteRenderer renderer) {
		_fadeSprites.Remove(renderer);
	}
	public void StopFade(BitmapFontTextRenderer renderer) {
		_fadeTexts.Remove(renderer);
	}
	/// <summary>
	/// Unregisters the data's target, which ends any ScaleTo or scale pulse on it at the next
	/// check, then calls ReleaseSelf on the data.
	/// </summary>
	public void StopScaling(IEScaleData data) {
		if (data != null) {
			if (data._target != null && _scalingObjects.Contains(data._target) == true) {
				_scalingObjects.Remove(data._target);
			}
			data.ReleaseSelf();
			data = null;
		}
	}
	public void StopScaling(IEScaleInOutData data) {
		if (data != null) {
			if (data._target != null && _scalingObjects.Contains(data._target) == true) {
				_scalingObjects.Remove(data._target);
			}
			data.ReleaseSelf();
			data = null;
		}
	}
	/// <summary>
	/// Only unregisters the target. The scale stays wherever the last step left it.
	/// </summary>
	public void StopScaling(Transform target) {
		if (target != null && _scalingObjects.Contains(target) == true) {
			_scalingObjects.Remove(target);
		}
	}
	/// <summary>
	/// Unregisters the target, which stops its move at the next check without calling
	/// CompleteMoving, then calls ReleaseSelf on the data.
	/// </summary>
	public void StopMoving(IEMoveData data) {
		if (data != null) {
			if (data._target != null && _movingObjects.Contains(data._target) == true) {
				_movingObjects.Remove(data._target);
			}
			data.ReleaseSelf();
			data = null;
		}
	}
	public void StopMoving(Transform target) {
		if (target != null && _movingObjects.Contains(target) == true) {
			_movingObjects.Remove(target);
		}
	}
	/// <summary>
	/// Unregisters the rotation target and calls ReleaseSelf on the data. RotateToCaller,
	/// ForceApplyRotate and RotatingRepeater end their runs through this overload.
	/// </summary>
	private void StopRotating(IERotateData data) {
		if (data != null) {
			if (data._target != null && _rotatingObjects.Contains(data._target) == true) {
				_rotatingObjects.Remove(data._target);
			}
			data.ReleaseSelf();
			data = null;
		}
	}
	private void StopRotating(Transform target) {
		if (target != null && _rotatingObjects.Contains(target) == true) {
			_rotatingObjects.Remove(target);
		}
	}
	/// <summary>
	/// Removes the first blink entry for the target and calls ReleaseSelf on the data. The break is
	/// needed because continuing to enumerate a List after Remove would throw.
	/// </summary>
	private void StopBlink(BlinkData data) {
		if (data != null) {
			if (data._target != null) {
				foreach (BlinkStructCheckData item in _blinkObjects) {
					if (item._renderer == data._target) {
						_blinkObjects.Remove(item);
						break;
					}
				}
			}
			data.ReleaseSelf();
			data = null;
		}
	}
	/// <summary>
	/// Ends a warning pulse and sets the text to plain white, whatever colour it had before the
	/// pulse. The renderer must not be null.
	/// </summary>
	public void StopTextWarn(BitmapFontTextRenderer renderer) {
		_textWarnObjects.Remove(renderer);
		renderer.color = Color.white;
	}
	/// <summary>
	/// Iterates over a copy so entries can be removed inside the loop. Setting _count to _length
	/// makes that run's repeater take its finishing branch at its next step, which still calls that
	/// run's callback.
	/// </summary>
	public void StopTextElevator(BitmapFontTextRenderer renderer) {
		TextElevatorData[] data = _textElevatorObjects.ToArray();
		foreach (TextElevatorData textElevatorData in data) {
			if (textElevatorData._textRenderer != null) {
				if (textElevatorData._textRenderer == renderer) {
					textElevatorData._count = textElevatorData._length;
					_textElevatorObjects.Remove(textElevatorData);
				}
			}
		}
	}
	/// <summary>
	/// Jumps straight to the goal angle, with x and y rotation reset to 0, and then releases the
	/// data.
	/// </summary>
	private void ForceApplyRotate(IERotateData rotateData) {
		rotateData._target.localEulerAngles = new Vector3(0.0f, 0.0f, rotateData._destValue);
		StopRotating(rotateData);
	}
	/// <summary>
	/// Sets the goal alpha at once, calls CompleteFading, and only then unregisters and releases
	/// the data. Unknown object types skip the alpha change but still report completion.
	/// </summary>
	private void ForceApplyFade(IEFadeData fadeData) {
		switch (fadeData._objectType) {
			case ImageObjectType.Sprite:
				SpriteRenderer spriteRenderer = fadeData._targetSprite;
				spriteRenderer.color.a = fadeData._destValue;
				break;
			case ImageObjectType.Text:
				BitmapFontTextRenderer	 textRenderer = fadeData._targetText;
				textRenderer.color.a = fadeData._destValue;
				break;
			default:
				break;
		}
		if (fadeData._callback != null) {
			fadeData._callback.CompleteFading(fadeData._callbackParam);
		}
		StopFade(fadeData);
	}
	/// <summary>
	/// Sets the goal position at once, calls CompleteMoving, then unregisters and releases the
	/// data.
	/// </summary>
	private void ForceApplyMoving(IEMoveData moveData) {
		moveData._target.localPosition = moveData._destValue;
		if (moveData._callback != null) {
			moveData._callback.CompleteMoving(moveData._callbackParam);
		}
		StopMoving(moveData);
	}
	/// <summary>
	/// Sets the goal scale at once and releases the data; no scaling callback is called on this
	/// path.
	/// </summary>
	private void ForceApplyScale(IEScaleData scaleData) {
		scaleData._target.localScale = scaleData._destScale;
		StopScaling(scaleData);
	}
	/// <summary>
	/// True while a typing run is registered for this renderer.
	/// </summary>
	private bool IsAbleTextElevator(BitmapFontTextRenderer renderer) {
		TextElevatorData[] data = _textElevatorObjects.ToArray();
		foreach (TextElevatorData textElevatorData in data) {
			if (textElevatorData._textRenderer == renderer) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True only for a non-null target that is currently registered. The scale repeater uses this
	/// as its keep-going test, and the move, rotate and warning checks below follow the same
	/// pattern.
	/// </summary>
	private bool IsAbleScaling(Transform target) {
		if (target != null && _scalingObjects.Contains(target) == true) {
			return true;
		}
		return false;
	}
	private bool IsAbleMoving(Transform target) {
		if (target != null && _movingObjects.Contains(target) == true) {
			return true;
		}
		return false;
	}
	private bool IsAbleRotating(Transform target) {
		if (target != null && _rotatingObjects.Contains(target) == true) {
			return true;
		}
		return false;
	}
	private bool IsAbleTextWarn(BitmapFontTextRenderer renderer) {
		if (renderer != null && _textWarnObjects.Contains(renderer) == true) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Two-stage claim that lets at most one blink run per renderer. The first call for a renderer
	/// adds an entry marked not running and returns true. A second call finds that entry, marks it
	/// running and returns true. Any call after that returns false until StopBlink removes the
	/// entry. Blink and BlinkCaller each call this once, so one Blink walks through both stages.
	/// </summary>
	private bool IsAbleBlink(SpriteRenderer renderer) {
		if (renderer != null) {
			foreach (BlinkStructCheckData item in _blinkObjects) {
				if (item._renderer == renderer) {
					if (item._isRunning == true) {
						return false;
					} else {
						item._isRunning = true;
					}
					return true;
				}
			}
			BlinkStructCheckData myItem = new BlinkStructCheckData(renderer, false);
			_blinkObjects.Add(myItem);
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Relative rotation. The Waiter counts the delay down, then adds the current z angle to
	/// _destValue and hands over to RotateTo. For example, z at 30 with _destValue 90 gives an
	/// absolute goal of 120.
	/// </summary>
	public void RotateBy(IERotateData rotateData) {
		StartCoroutine(RotateByWaiter(rotateData));
	}
	private IEnumerator RotateByWaiter(IERotateData rotateData) {
		// Each step waits either one physics step or, through WaitForSeconds(0), about one frame.
		// The delay is then reduced by 0.01 however long the step actually took.
		if (rotateData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		
		// Any rotation already running on the target is cancelled before its angle is read, so the
		// offset is measured from where that rotation stopped.
		if (rotateData._delay <= 0.0f) {
			StopRotating(rotateData._target);
			rotateData._destValue += rotateData._target.localEulerAngles.z;
			RotateTo(rotateData);
		} else {
			rotateData._delay -= _delayInterval;
			// Each delay step starts a fresh coroutine rather than looping; a delay of 0.05 costs
			// about five extra steps.
			StartCoroutine(RotateByWaiter(rotateData));
		}
	}
	/// <summary>
	/// Cancels any rotation on the target and wraps the goal with %. For example, 450 becomes 90,
	/// while -30 stays -30 because C# % keeps the sign of the left operand.
	/// </summary>
	public void RotateTo(IERotateData rotateData) {
		StopRotating(rotateData._target);
		rotateData._destValue %= 360.0f;
		StartCoroutine(RotateToCaller(rotateData));
	}
	
	/// <summary>
	/// Cancels any fade on the renderer and makes it fully opaque at once; no callback fires.
	/// </summary>
	public void ForceFadeIn(EasyMotion2D.SpriteRenderer renderer) {
		ForceFadeIn(renderer, 1.0f);
	}
	public void ForceFadeIn(EasyMotion2D.SpriteRenderer renderer, float alphaMax) {
		StopFade(renderer);
		renderer.color.a = 1.0f;
	}
	public void ForceFadeIn(EasyMotion2D.BitmapFontTextRenderer renderer) {
		ForceFadeIn(renderer, 1.0f);
	}
	public void ForceFadeIn(EasyMotion2D.BitmapFontTextRenderer renderer, float alphaMax) {
		StopFade(renderer);
		renderer.color.a = 1.0f;
	}
	/// <summary>
	/// Cancels any fade on the renderer and makes it fully transparent at once; no callback fires.
	/// </summary>
	public void ForceFadeOut(EasyMotion2D.SpriteRenderer renderer) {
		ForceFadeOut(renderer, 1.0f);
	}
	public void ForceFadeOut(EasyMotion2D.SpriteRenderer renderer, float alphaMax) {
		StopFade(renderer);
		renderer.color.a = 0.0f;
	}
	public void ForceFadeOut(EasyMotion2D.BitmapFontTextRenderer renderer) {
		ForceFadeOut(renderer, 1.0f);
	}
	public void ForceFadeOut(EasyMotion2D.BitmapFontTextRenderer renderer, float alphaMax) {
		StopFade(renderer);
		renderer.color.a = 0.0f;
	}
	/// <summary>
	/// Counts text renderers currently registered for a fade or a fade pulse.
	/// </summary>
	public int GetFadeTextNumber() {
		return _fadeTexts.Count;
	}
	public int GetFadeSpriteNumber() {
		return _fadeSprites.Count;
	}
	
	private bool IsAbleFade(EasyMotion2D.SpriteRenderer renderer) {
		if (renderer != null && _fadeSprites.Contains(renderer) == true) {
			return true;
		}
		return false;
	}
	private bool IsAbleFade(EasyMotion2D.BitmapFontTextRenderer renderer) {
		if (renderer != null && _fadeTexts.Contains(renderer) == true) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// With no delay and no duration, the goal alpha is applied at once and the callback fires
	/// before this returns. Otherwise the goal is capped at 1 and the Caller chain starts.
	/// </summary>
	public void FadeIn(IEFadeData fadeData) {
		if (fadeData._delay <= 0.0f && fadeData._duration <= 0.0f) {
			ForceApplyFade(fadeData);
		} else {
			if (fadeData._destValue > 1.0f) {
				fadeData._destValue = 1.0f;
			}
			StartCoroutine(FadeInCaller(fadeData));
		}
	}
	/// <summary>
	/// Same as FadeIn, except the goal is floored at 0 and the Caller and Repeater subtract instead
	/// of add.
	/// </summary>
	public void FadeOut(IEFadeData fadeData) {
		if (fadeData._delay <= 0.0f && fadeData._duration <= 0.0f) {
			ForceApplyFade(fadeData);
		} else {
			if (fadeData._destValue < 0.0f) {
				fadeData._destValue = 0.0f;
			}
			StartCoroutine(FadeOutCaller(fadeData));
		}
	}
	
	/// <summary>
	/// After the delay, cancels any fade already on the target, then registers it and derives the
	/// per-step gap from its current alpha. Example: alpha 0.2, goal 1.0 and duration 0.4 give
	/// about 40 steps of 0.02.
	/// </summary>
	private IEnumerator FadeInCaller(IEFadeData fadeData) {
		if (fadeData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (fadeData._delay <= 0.0f) {
			float 		  alphaValue  = 0.0f;
			switch (fadeData._objectType) {
				case ImageObjectType.Sprite:
					alphaValue = fadeData._targetSprite.color.a;
					StopFade(fadeData._targetSprite);
					break;
				case ImageObjectType.Text:
					alphaValue = fadeData._targetText.color.a;
					StopFade(fadeData._targetText);
					break;
				default:
					break;
			}
			
			// A duration of zero or less, once the delay has run out, applies the goal at once.
			if (fadeData._duration <= 0.0f) {
				ForceApplyFade(fadeData);
			} else {
				switch (fadeData._objectType) {
					case ImageObjectType.Sprite:
						if (fadeData._targetSprite != null) {
		                    SpriteRenderer spriteRenderer = fadeData._targetSprite;
							alphaValue = spriteRenderer.color.a;
							_fadeSprites.Add(fadeData._targetSprite);
						}
						break;
					case ImageObjectType.Text:
						if (fadeData._targetText != null) {
		                    BitmapFontTextRenderer textRenderer = fadeData._targetText;
							alphaValue = textRenderer.color.a;
							_fadeTexts.Add(fadeData._targetText);
						}
						break;
					default:
						break;
				}
				// count is the number of steps. The gap is the absolute distance divided by count,
				// and the repeater only adds it, so a goal below the current alpha is reached by
				// snapping on the first step.
				float count = fadeData._duration/_updateInterval;
				if (count < 0.0f) {
					count = 1.0f;
				}
				fadeData._gapValue = Mathf.Abs(fadeData._destValue-alphaValue)/count;
				StartCoroutine(FadeInRepeater(fadeData));
			}
		} else {
			fadeData._delay -= _delayInterval;
			StartCoroutine(FadeInCaller(fadeData));
		}
	}
	/// <summary>
	/// Unlike FadeInCaller, this picks the target by which field is non-null, sprite first, rather
	/// than by _objectType. With both fields null the chain just ends.
	/// </summary>
	private IEnumerator FadeOutCaller(IEFadeData fadeData) {
		if (fadeData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (fadeData._delay <= 0.0f) {
			if (fadeData._duration <= 0.0f) {
				ForceApplyFade(fadeData);
			} else if (fadeData._targetSprite != null) {
				StopFade(fadeData._targetSprite);
				float  alphaValue = fadeData._targetSprite.color.a;
				_fadeSprites.Add(fadeData._targetSprite);
				// Example: alpha 1.0, goal 0 and duration 0.5 give about 50 steps of 0.02.
				float count = fadeData._duration/_updateInterval;
				if (count < 0.0f) {
					count = 1.0f;
				}
				fadeData._gapValue = Mathf.Abs(fadeData._destValue-alphaValue)/count;
				StartCoroutine(FadeOutRepeater(fadeData));
			} else if (fadeData._targetText != null) {
				StopFade(fadeData._targetText);
				float  alphaValue = fadeData._targetText.color.a;
                BitmapFontTextRenderer textRenderer = fadeData._targetText;
                alphaValue = textRenderer.color.a;
				
				_fadeTexts.Add(fadeData._targetText);
				float count = fadeData._duration/_updateInterval;
				if (count < 0.0f) {
					count = 1.0f;
				}
				fadeData._gapValue = Mathf.Abs(fadeData._destValue-alphaValue)/count;
				StartCoroutine(FadeOutRepeater(fadeData));
			} else {
				yield return null;
			}
		} else {
			fadeData._delay -= _delayInterval;
			StartCoroutine(FadeOutCaller(fadeData));
		}
	}
	/// <summary>
	/// Adds the gap each step while alpha is below the goal. The step that finds alpha at or above
	/// the goal sets it exactly, calls CompleteFading and releases the data. If the renderer was
	/// unregistered in the meantime, the chain ends with no callback.
	/// </summary>
	private IEnumerator FadeInRepeater(IEFadeData fadeData) {
		if (fadeData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		switch (fadeData._objectType) {
			case ImageObjectType.Sprite:
				if (IsAbleFade(fadeData._targetSprite) == true) {
					SpriteRenderer spriteRenderer = fadeData._targetSprite;
					if (spriteRenderer.color.a < fadeData._destValue) {
						spriteRenderer.color.a += fadeData._gapValue;
						StartCoroutine(FadeInRepeater(fadeData));
					} else {
						spriteRenderer.color.a = fadeData._destValue;
						if (fadeData._callback != null) {
							fadeData._callback.CompleteFading(fadeData._callbackParam);
						}
						StopFade(fadeData);
					}
				}
				break;
			case ImageObjectType.Text:
				if (IsAbleFade(fadeData._targetText) == true) {
					BitmapFontTextRenderer textRenderer = fadeData._targetText;
					if (textRenderer.color.a < fadeData._destValue) {
						textRenderer.color.a += fadeData._gapValue;
						StartCoroutine(FadeInRepeater(fadeData));
					} else {
						textRenderer.color.a = fadeData._destValue;
						if (fadeData._callback != null) {
							fadeData._callback.CompleteFading(fadeData._callbackParam);
						}
						StopFade(fadeData);
					}
				}
				break;
			default:
				break;
		}		
	}
	/// <summary>
	/// Subtracts the gap while alpha is more than 0.01 above the goal, then snaps to the goal. When
	/// _destroy is set, the GameObject is destroyed before the callback runs. Unity carries out
	/// Destroy at the end of the frame, so the callback still sees the object.
	/// </summary>
	private IEnumerator FadeOutRepeater(IEFadeData fadeData) {
		if (fadeData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		switch (fadeData._objectType) {
			case ImageObjectType.Sprite:
				if (IsAbleFade(fadeData._targetSprite) == true) {
					SpriteRenderer spriteRenderer = fadeData._targetSprite;
					if (spriteRenderer.color.a-fadeData._destValue > _updateInterval) {
						spriteRenderer.color.a -= fadeData._gapValue;
						StartCoroutine(FadeOutRepeater(fadeData));
					} else {
						spriteRenderer.color.a = fadeData._destValue;
						if (fadeData._destroy == true) {
							UnityEngine.Object.Destroy(fadeData._targetSprite.gameObject);
						}
						if (fadeData._callback != null) {
							fadeData._callback.CompleteFading(fadeData._callbackParam);
						}
						StopFade(fadeData);
					}
				}
				break;
			case ImageObjectType.Text:
				if (IsAbleFade(fadeData._targetText) == true) {
					BitmapFontTextRenderer textRenderer = fadeData._targetText;
					if (textRenderer.color.a-fadeData._destValue > _updateInterval) {
						textRenderer.color.a -= fadeData._gapValue;
						StartCoroutine(FadeOutRepeater(fadeData));
					} else {
						textRenderer.color.a = fadeData._destValue;
						if (fadeData._destroy == true) {
							UnityEngine.Object.Destroy(fadeData._targetText.gameObject);
						}
						if (fadeData._callback != null) {
							fadeData._callback.CompleteFading(fadeData._callbackParam);
						}
						StopFade(fadeData);
					}
				}
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Unregisters the target first; the Caller then waits three steps before registering it again.
	/// During that wait an older pulse's repeater checks membership after its own yield, finds the
	/// target missing and stops, so the two pulses don't run side by side.
	/// </summary>
	public void FadeInOut(IEFadeInOutData fadeInOutData) {
		if (fadeInOutData._objectType == ImageObjectType.Sprite) {
			StopFade(fadeInOutData._targetSprite);
		} else {
			StopFade(fadeInOutData._targetText);
		}
		StartCoroutine(FadeInOutCaller(fadeInOutData));
	}
	private IEnumerator FadeInOutCaller(IEFadeInOutData fadeInOutData) {
		if (fadeInOutData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
			yield return new WaitForSeconds(0);
			yield return new WaitForSeconds(0);
		}
		if (fadeInOutData._objectType == ImageObjectType.Sprite) {
			_fadeSprites.Add(fadeInOutData._targetSprite);
		} else {
			_fadeTexts.Add(fadeInOutData._targetText);
		}
		StartCoroutine(FadeInOutRepeater(fadeInOutData));
	}
	/// <summary>
	/// Moves alpha back and forth between _minValue and _maxValue with separate up and down gaps,
	/// where _dir true means rising. On the step that reaches a bound, alpha is clamped to it and
	/// the direction flips. The pulse runs until the target is unregistered or is no longer
	/// visible.
	/// </summary>
	private IEnumerator FadeInOutRepeater(IEFadeInOutData fadeInOutData) {
		if (fadeInOutData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		switch (fadeInOutData._objectType) {
			case ImageObjectType.Sprite:
				if (IsAbleFade(fadeInOutData._targetSprite) == true) {
					SpriteRenderer spriteRenderer = fadeInOutData._targetSprite;
					if (fadeInOutData._dir == true) {
						if (spriteRenderer.color.a >= fadeInOutData._maxValue) {
							fadeInOutData._dir = false;
							spriteRenderer.color.a = fadeInOutData._maxValue;
						} else {
							spriteRenderer.color.a += fadeInOutData._increaseGapValue;
						}
					} else {
						if (spriteRenderer.color.a <= fadeInOutData._minValue) {
							fadeInOutData._dir = true;
							spriteRenderer.color.a = fadeInOutData._minValue;
						} else {
							spriteRenderer.color.a -= fadeInOutData._decreaseGapValue;
						}
					}
					if (spriteRenderer.visible == true) {
						StartCoroutine(FadeInOutRepeater(fadeInOutData));
					}
				}
				break;
			case ImageObjectType.Text:
				if (IsAbleFade(fadeInOutData._targetText) == true) {
					BitmapFontTextRenderer textRenderer = fadeInOutData._targetText;
					if (fadeInOutData._dir == true) {
						if (textRenderer.color.a >= fadeInOutData._maxValue) {
							fadeInOutData._dir = false;
							textRenderer.color.a = fadeInOutData._maxValue;
						} else {
							textRenderer.color.a += fadeInOutData._increaseGapValue;
						}
					} else {
						if (textRenderer.color.a <= fadeInOutData._minValue) {
							fadeInOutData._dir = true;
							textRenderer.color.a = fadeInOutData._minValue;
						} else {
							textRenderer.color.a -= fadeInOutData._decreaseGapValue;
						}
					}
					if (textRenderer.visible == true) {
						StartCoroutine(FadeInOutRepeater(fadeInOutData));
					}
				}
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Relative scale. The Waiter multiplies the goal by the current scale per axis, so a scale of
	/// (2, 2, 1) with _destScale (1.5, 1.5, 1) becomes an absolute goal of (3, 3, 1).
	/// </summary>
	public void ScaleBy(IEScaleData scaleData) {
		StartCoroutine(ScaleByWaiter(scaleData));
	}
	private IEnumerator ScaleByWaiter(IEScaleData scaleData) {
		if (scaleData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		
		if (scaleData._delay <= 0.0f) {
			StopScaling(scaleData._target);
			Vector3 orgScale  = scaleData._target.localScale;
			Vector3 destScale = scaleData._destScale;
			destScale.x 	  = orgScale.x*destScale.x;
			destScale.y 	  = orgScale.y*destScale.y;
			destScale.z 	  = orgScale.z*destScale.z;
			scaleData._destScale = destScale;
			ScaleTo(scaleData);
		} else {
			scaleData._delay -= _delayInterval;
			StartCoroutine(ScaleByWaiter(scaleData));
		}
	}
	/// <summary>
	/// Cancels any scaling on the target. With no delay and no duration the goal is applied at
	/// once; otherwise the Caller chain starts.
	/// </summary>
	public void ScaleTo(IEScaleData scaleData) {
		StopScaling(scaleData._target);
		if (scaleData._delay <= 0.0f && scaleData._duration <= 0.0f) {
			ForceApplyScale(scaleData);
		} else {
			StartCoroutine(ScaleToCaller(scaleData));
		}
	}
	
	private IEnumerator ScaleToCaller(IEScaleData scaleData) {
		if (scaleData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (scaleData._delay <= 0.0f) {
			if (scaleData._duration <= 0.0f) {
				ForceApplyScale(scaleData);
			} else if (scaleData._target != null) {
				// Example: scale 1 to 2 over 0.1 gives about 10 steps of 0.1. _count holds the
				// truncated step count, and the final step sets the exact goal.
				float count = scaleData._duration/_updateInterval;
				if (count < 0.0f) {
					count = 1.0f;
				}
				scaleData._count = (int)count;
				Vector3 orgScale  = scaleData._target.localScale;
				Vector3 destScale = scaleData._destScale;
				Vector3 gapScale  = scaleData._gapScale;
				gapScale.x = (destScale.x-orgScale.x)/count;
				gapScale.y = (destScale.y-orgScale.y)/count;
				gapScale.z = (destScale.z-orgScale.z)/count;
				scaleData._gapScale = gapScale;
				_scalingObjects.Add(scaleData._target);
				StartCoroutine(ScalingRepeater(scaleData));
			}
		} else {
			scaleData._delay -= _delayInterval;
			StartCoroutine(ScaleToCaller(scaleData));
		}
	}
	/// <summary>
	/// Membership is tested before the wait, so one more increment can land after a stop made
	/// during that wait. The step that brings _count to 0 sets the exact destScale and releases the
	/// data; no scaling callback is called.
	/// </summary>
	private IEnumerator ScalingRepeater(IEScaleData scaleData) {
		if (IsAbleScaling(scaleData._target) == true) {
			if (scaleData._fixedUpdate == true) {
				yield return new WaitForFixedUpdate();
			} else {
				yield return new WaitForSeconds(0);
			}
			if (scaleData._target != null) {
				Vector3 scale     = scaleData._target.localScale;
				Vector3 destScale = scaleData._destScale;
				Vector3 gapScale  = scaleData._gapScale;
				scale.x 		 += gapScale.x;
				scale.y 		 += gapScale.y;
				scale.z  		 += gapScale.z;
				scaleData._target.localScale = scale;
				scaleData._count--;
				if (scaleData._count > 0) {
					StartCoroutine(ScalingRepeater(scaleData));
				} else {
					scaleData._target.localScale = destScale;
					StopScaling(scaleData);
				}
			}
		}
	}
	
	/// <summary>
	/// Unregisters the target, ending any ScaleTo or pulse on it at its next check, then waits
	/// three steps before registering again, as FadeInOut does.
	/// </summary>
	public void ScaleInOut(IEScaleInOutData scaleData) {
		StopScaling(scaleData);
		StartCoroutine(ScaleInOutCaller(scaleData));
	}
	private IEnumerator ScaleInOutCaller(IEScaleInOutData scaleData) {
		if (scaleData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
			yield return new WaitForSeconds(0);
			yield return new WaitForSeconds(0);
		}
		if (scaleData._target != null) {
			_scalingObjects.Add(scaleData._target);
			StartCoroutine(ScaleInOutRepeater(scaleData));
		}
	}
	/// <summary>
	/// Moves x and y together between _minScale and _maxScale, steering by scale.x; z is untouched.
	/// There is no visibility check, so the pulse runs until StopScaling removes the target or the
	/// lists are cleared.
	/// </summary>
	private IEnumerator ScaleInOutRepeater(IEScaleInOutData scaleData) {
		if (scaleData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (IsAbleScaling(scaleData._target) == true) {
			Vector3 scale = scaleData._target.localScale;
			if (scaleData._dir == true) {	// up
				if (scale.x >= scaleData._maxScale) {
					scaleData._dir = false;
					scale.x = scale.y = scaleData._maxScale;
				} else {
					scale.x = scale.y += scaleData._increaseGapValue;
				}
			} else {
				if (scale.x <= scaleData._minScale) {
					scaleData._dir = true;
					scale.x = scale.y = scaleData._minScale;
				} else {
					scale.x = scale.y -= scaleData._decreaseGapValue;
				}
			}
			scaleData._target.localScale = scale;
			StartCoroutine(ScaleInOutRepeater(scaleData));
		}
	}
	
	/// <summary>
	/// After the delay, the per-step gap is the raw difference of Euler z angles divided by the
	/// step count, with no wrap-around. Example: from 350 to 10 over 0.2 gives about 20 steps of
	/// -17.
	/// </summary>
	private IEnumerator RotateToCaller(IERotateData rotateData) {
		if (rotateData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (rotateData._delay <= 0.0f) {
			if (rotateData._duration <= 0.0f) {
				ForceApplyRotate(rotateData);
			} else {
				float count = rotateData._duration/_updateInterval;
				if (count < 0.0f) {
					count = 1.0f;
				}
				rotateData._count = (int)count;
				float changeValue = rotateData._destValue-rotateData._target.localEulerAngles.z;
				rotateData._gapValue = changeValue/count;
				_rotatingObjects.Add(rotateData._target);
				StartCoroutine(RotatingRepeater(rotateData));
			}
		} else {
			rotateData._delay -= _delayInterval;
			StartCoroutine(RotateToCaller(rotateData));
		}
	}
	
	/// <summary>
	/// Relative move. The Waiter adds the current local position to _destValue, so an offset of
	/// (10, 0, 0) from (5, 5, 0) becomes an absolute goal of (15, 5, 0).
	/// </summary>
	public void MoveBy(IEMoveData moveData) {
		StartCoroutine(MoveByWaiter(moveData));
	}
	private IEnumerator MoveByWaiter(IEMoveData moveData) {
		if (moveData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		
		if (moveData._delay <= 0.0f) {
			StopMoving(moveData._target);
			Vector3 orgPosition = moveData._target.localPosition;
			Vector3 destPosition= moveData._destValue;
			destPosition.x 		= destPosition.x+orgPosition.x;
			destPosition.y 		= destPosition.y+orgPosition.y;
			destPosition.z 		= destPosition.z+orgPosition.z;
			moveData._destValue = destPosition;
			MoveTo(moveData);
		} else {
			moveData._delay -= _delayInterval;
			StartCoroutine(MoveByWaiter(moveData));
		}
	}
	/// <summary>
	/// Cancels any move on the target. With no delay and no duration the goal is applied and
	/// CompleteMoving fires at once; otherwise the Caller chain starts.
	/// </summary>
	public void MoveTo(IEMoveData moveData) {
		StopMoving(moveData._target);
		if (moveData._delay <= 0.0f && moveData._duration <= 0.0f) {
			ForceApplyMoving(moveData);
		} else {
			StartCoroutine(MoveToCaller(moveData));
		}
	}
	
	/// <summary>
	/// After the delay, splits the distance to the goal into per-axis steps. Example: moving from x
	/// 0 to x 100 over 0.5 gives about 50 steps of 2.
	/// </summary>
	private IEnumerator MoveToCaller(IEMoveData moveData) {
		if (moveData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (moveData._delay <= 0.0f) {
			if (moveData._duration <= 0.0f) {
				ForceApplyMoving(moveData);
			} else if (moveData._target != null) {
				float count = moveData._duration/_updateInterval;
				if (count < 0.0f) {
					count = 1.0f;
				}
				moveData._count = (int)count;
				Vector3 orgPosition = moveData._target.localPosition;
				Vector3 destPosition= moveData._destValue;
				Vector3 gapPosition = moveData._gapValue;
				gapPosition.x = (destPosition.x-orgPosition.x)/count;
				gapPosition.y = (destPosition.y-orgPosition.y)/count;
				gapPosition.z = (destPosition.z-orgPosition.z)/count;
				moveData._gapValue = gapPosition;
				_movingObjects.Add(moveData._target);
				StartCoroutine(MovingRepeater(moveData));
			}
		} else {
			moveData._delay -= _delayInterval;
			StartCoroutine(MoveToCaller(moveData));
		}
	}
	/// <summary>
	/// Adds the gap each step. The step that brings _count to 0 sets the exact goal, calls
	/// CompleteMoving and releases the data. A move that is stopped part-way ends with no callback.
	/// </summary>
	private IEnumerator MovingRepeater(IEMoveData moveData) {
		if (moveData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (IsAbleMoving(moveData._target) == true) {
			Vector3 position  	 = moveData._target.localPosition;
			Vector3 destPosition = moveData._destValue;
			Vector3 gapPosition  = moveData._gapValue;
			position.x 			+= gapPosition.x;
			position.y 			+= gapPosition.y;
			position.z  		+= gapPosition.z;
			moveData._target.localPosition = position;
			moveData._count--;
			if (moveData._count > 0) {
				StartCoroutine(MovingRepeater(moveData));
			} else {
				moveData._target.localPosition = destPosition;
				if (moveData._callback != null) {
					moveData._callback.CompleteMoving(moveData._callbackParam);
				}
				StopMoving(moveData);
			}
		}
	}
	/// <summary>
	/// Adds the gap to z each step. The final step sets (0, 0, goal) and releases the data; no
	/// rotating callback is called.
	/// </summary>
	private IEnumerator RotatingRepeater(IERotateData rotateData) {
		if (rotateData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (IsAbleRotating(rotateData._target) == true) {
			Vector3 rotate	  = rotateData._target.localEulerAngles;
			rotate.z 		 += rotateData._gapValue;
			rotateData._target.localEulerAngles = rotate;
			rotateData._count--;
			if (rotateData._count > 0) {
				StartCoroutine(RotatingRepeater(rotateData));
			} else {
				rotateData._target.localEulerAngles = new Vector3(0.0f, 0.0f, rotateData._destValue);
				StopRotating(rotateData);
			}
		}
	}
	
	/// <summary>
	/// Registers the text and starts an endless colour pulse between _orgColor and _dstColor. It
	/// ends only through StopTextWarn or a cleared list. Only red, green and blue change; alpha is
	/// left alone.
	/// </summary>
	public void TextWarningFX(TextWarningFXData warnData) {
		_textWarnObjects.Add(warnData._target);
		TextWarningFXCaller(warnData);
	}
	/// <summary>
	/// The gap is computed from the stored colours, not the text's current colour. Example:
	/// duration 0.3, white to red gives about 30 steps, with green and blue each falling by about
	/// 1/30 per step.
	/// </summary>
	private void TextWarningFXCaller(TextWarningFXData warnData) {
		if (IsAbleTextWarn(warnData._target) == true) {
			int count = (int)(warnData._duration/_updateInterval);
			if (count < 0) {
				count = 1;
			}
			Color orgColor = warnData._orgColor;
			Color dstColor = warnData._dstColor;
			Color gapColor = orgColor;
			gapColor.r = (dstColor.r-orgColor.r)/count;
			gapColor.g = (dstColor.g-orgColor.g)/count;
			gapColor.b = (dstColor.b-orgColor.b)/count;
			warnData._gapColor = gapColor;
			warnData._count = count;
			StartCoroutine(TextWarningFXRepeater(warnData));
		}
	}
	private IEnumerator TextWarningFXRepeater(TextWarningFXData warnData) {
		if (warnData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (IsAbleTextWarn(warnData._target) == true) {
			Color gapColor = warnData._gapColor;
			Color myColor  = warnData._target.color;
			myColor.r 		+= gapColor.r;
			myColor.g 		+= gapColor.g;
			myColor.b 		+= gapColor.b;
			warnData._target.color = myColor;
			warnData._count--;
			if (warnData._count > 0) {
				StartCoroutine(TextWarningFXRepeater(warnData));
			} else {
				// After each leg the two colours are swapped and the Caller recomputes the gap, so
				// the next leg heads back. The same data object serves every leg.
				Color tmpColor = warnData._dstColor;
				warnData._dstColor = warnData._orgColor;
				warnData._orgColor = tmpColor;
				TextWarningFXCaller(warnData);
			}
		}
	}
	
	/// <summary>
	/// Starts a blink only when no blink is already running on this renderer; see IsAbleBlink for
	/// how the entry is claimed.
	/// </summary>
	public void Blink(BlinkData blinkData) {
		if (IsAbleBlink(blinkData._target) == true) {
			BlinkCaller(blinkData);
		}
	}
	/// <summary>
	/// Sets the sprite to a highlight colour at once, then fades it back to the original. If the
	/// controller is already in Brightness mode, the highlight is the original plus 0.2 per
	/// channel. Otherwise it is the original times _dstColor per channel, and the sprite switches
	/// to Brightness mode. A new BlinkData with the colours swapped carries the return leg.
	/// </summary>
	private void BlinkCaller(BlinkData blinkData) {
		if (IsAbleBlink(blinkData._target) == true) {
            SpriteRenderer spriteRenderer = blinkData._target;
			Color orgColor = blinkData._orgColor;
			Color dstColor = blinkData._dstColor;
			Color targetColor;
			if (blinkData._characterBehaviorController != null && blinkData._characterBehaviorController.renderModeType == SpriteRenderModeType.Brightness) {
				targetColor = orgColor;
				targetColor.r += 0.2f;
				targetColor.g += 0.2f;
				targetColor.b += 0.2f;
			} else {
				targetColor = orgColor;
				targetColor.r *= dstColor.r;
				targetColor.g *= dstColor.g;
				targetColor.b *= dstColor.b;
				ChangeRenderMode(spriteRenderer, SpriteRenderModeType.Brightness);
			}
			spriteRenderer.color = targetColor;
			
			// The gap is (original - highlight) / count, where count = duration / 0.01.
			float count = blinkData._duration/_updateInterval;
			BlinkData unblinkData = new BlinkData(blinkData._target, blinkData._duration, blinkData._dstColor, blinkData._orgColor, true, blinkData._characterBehaviorController, blinkData._callback, blinkData._callbackParam);
			float r = (orgColor.r-targetColor.r)/count;
			float g = (orgColor.g-targetColor.g)/count;
			float b = (orgColor.b-targetColor.b)/count;
			Color gapColor = new Color(r, g, b);
			unblinkData._gapColor = gapColor;
			StartCoroutine(UnblinkRepeater(unblinkData));
		}
	}
	
	/// <summary>
	/// Not tied to membership: it steps while _duration stays positive, subtracting 0.02 each step
	/// while adding the gap. Example: duration 0.2 and highlight 1.2 over original 1.0 give a gap
	/// of -0.01, so about ten steps bring the colour near 1.1, and then the final branch sets the
	/// original exactly.
	/// </summary>
	private IEnumerator UnblinkRepeater(BlinkData unblinkData) {
		if (unblinkData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (unblinkData._duration > 0.0f) {
			unblinkData._duration -= 0.02f;
			Color currentColor = unblinkData._target.color;
			Color gapColor     = unblinkData._gapColor;
			float r			   = currentColor.r+gapColor.r;
			float g			   = currentColor.g+gapColor.g;
			float b			   = currentColor.b+gapColor.b;
			Color newColor	   = new Color(r, g, b, currentColor.a);
			unblinkData._target.color = newColor;
			StartCoroutine(UnblinkRepeater(unblinkData));
		} else {
			// Restores the original colour and render mode: AlphaBlend when there is no
			// controller, otherwise the controller's mode, with AlphaBlend handed to the
			// controller's ResetColor. The callback runs next, and StopBlink removes the entry so
			// the renderer can blink again.
			unblinkData._target.color = unblinkData._orgColor;
			if (unblinkData._characterBehaviorController == null) {	// AlphaBlend
				ChangeRenderMode(unblinkData._target, SpriteRenderModeType.AlphaBlend);
			} else {
                CharacterBehaviorController controller = unblinkData._characterBehaviorController;
				switch (controller.renderModeType) {
					case SpriteRenderModeType.AlphaBlend:
						controller.ResetColor();
						break;
					case SpriteRenderModeType.Additive:
						ChangeRenderMode(unblinkData._target, SpriteRenderModeType.Additive);
						break;
					case SpriteRenderModeType.Brightness:
						ChangeRenderMode(unblinkData._target, SpriteRenderModeType.Brightness);
						break;
					default:
						break;
				}
			}
			if (unblinkData._callback != null) {
				unblinkData._callback.CompleteBlinking(unblinkData._callbackParam);
			}
			StopBlink(unblinkData);
		}
	}
	
	/// <summary>
	/// Starts a shake unless one is already running. The camera first moves up by the intensity,
	/// then alternates down and up by amounts that shrink by 2 each move.
	/// </summary>
	public void ScreenShaken(float intensity = BaseSkillController.SHAKEN_INTENSITY) {
		if (_isRunningShaken == false) {
			_isRunningShaken = true;
			// A non-positive intensity clears the flag again at once, so it does not block a later
			// shake.
			if (intensity <= 0) {
				_isRunningShaken = false;
			}
			Vector3 position = _mainCamTransform.position;
			position.y += intensity;
			_mainCamTransform.position = position;
			// Turns intensity i into 2i + 1. With i = 3 the moves are up 3, down 5, up 3, down 1,
			// which brings the camera back to its starting height before the recover step.
			intensity = intensity*2.0f-1.0f+2.0f;
			StartCoroutine(ScreenShakenInverter(intensity));
		}
    }
	/// <summary>
	/// Runs after each downward move. It ends and recovers once the remaining amplitude drops to
	/// zero or below.
	/// </summary>
	private IEnumerator ScreenShakenRepeater(float intensity) {
		yield return new WaitForFixedUpdate();
		intensity -= 2.0f;
		if (intensity > 0.0f) {
			if (_mainCamTransform != null) {
				Vector3 tempPosition = _mainCamTransform.position;
				tempPosition.y += intensity;
				_mainCamTransform.position = tempPosition;
				StartCoroutine(ScreenShakenInverter(intensity));
			}
		} else {
			ScreenShakenRecover();
		}
	}
	/// <summary>
	/// Lowers the amplitude by 2 and moves the camera down by that much, waits one fixed update,
	/// then hands back to the Repeater.
	/// </summary>
	private IEnumerator ScreenShakenInverter(float intensity) {
		intensity -= 2.0f;
		Vector3 tempPosition = _mainCamTransform.position;
		tempPosition.y -= intensity;
		_mainCamTransform.position = tempPosition;
		yield return new WaitForFixedUpdate();
		StartCoroutine(ScreenShakenRepeater(intensity));
	}
	/// <summary>
	/// Sets the camera's y to the fixed half screen height rather than its height before the shake,
	/// and clears the shake flag.
	/// </summary>
	private void ScreenShakenRecover() {
		Vector3 mainCamPos 	  = _mainCamTransform.position;
		mainCamPos.y 		  = _cameraUtil.fixedHalfScreenHeight;
		_mainCamTransform.position = mainCamPos;
		_isRunningShaken 	  = false;
	}
	
	public void ScreenFlash() {
		ScreenFlash(0.0f);
	}
	/// <summary>
	/// Sets the white overlay to alpha 0.8, then lowers it by 0.1 per frame while intensity, also
	/// lowered by 0.1 per frame, stays positive; at the end alpha is set to 0. With the default
	/// intensity 0, the flash lasts one frame.
	/// </summary>
	public void ScreenFlash(float intensity) {
		if (_isRunningFlash == false) {
			_isRunningFlash = true;
			_whiteRenderer.color.a = 0.8f;
			StartCoroutine(ScreenFlashRepeater(intensity));
		}
    }
	private IEnumerator ScreenFlashRepeater(float intensity) {
		yield return new WaitForSeconds(0);
		if (intensity > 0.0f) {
			intensity -= 0.1f;
			_whiteRenderer.color.a -= 0.1f;
			StartCoroutine(ScreenFlashRepeater(intensity));
		} else {
			_isRunningFlash = false;
			_whiteRenderer.color.a = 0.0f;
		}
	}
	
	/// <summary>
	/// With a positive timeIn this zooms in to the screen size divided by ratio, centred on a
	/// clamped position; otherwise it goes straight to the zoom-out path. Example: ratio 2 on 1024
	/// by 768 targets 512 by 384.
	/// </summary>
	public void ScreenZoom(ZoomData zoomData) {
		if (_isRunningZoom == false) {
			_isRunningZoom = _isZoommed = true;
			Vector3 	position 	= zoomData._position;
			Vector2 	zoomFactor 	= new Vector2();
			Vector2		moveFactor 	= new Vector2();
			if (zoomData._timeIn > 0.0f) {
				_zoomOrgPosition 	= _cameraUtil.cameraTransform.position;
				float   newWidth  = _cameraUtil.screenWidth/zoomData._ratio;
				float   newHeight = _cameraUtil.screenHeight/zoomData._ratio;
				float   orgLeft   = _cameraUtil.cameraTransform.position.x - _cameraUtil.halfScreenWidth;
				float   orgRight  = _cameraUtil.cameraTransform.position.x + _cameraUtil.halfScreenWidth;
				// Keeps the narrower view inside the current one horizontally. With camera x 512,
				// half width 512 and newWidth 512, a requested x of 100 becomes 256. Vertically
				// the centre is clamped to the range newHeight/2 to _zoomOrgHeight - newHeight/2.
				if (position.x-newWidth*0.5f < orgLeft) {
					position.x = orgLeft+newWidth*0.5f;
 				} else if (position.x-newWidth*0.5f > orgRight-newWidth) {
					position.x = orgRight-newWidth*0.5f;
				}
				if (position.y < newHeight*0.5f) {
					position.y = newHeight*0.5f;
				} else if (position.y > _zoomOrgHeight-newHeight*0.5f) {
					position.y = _zoomOrgHeight-newHeight*0.5f;
				}
				// Per-step shrink and move amounts. timeIn 0.5 gives about 50 steps, so zooming
				// 1024 to 512 shrinks the width by about 10.24 per step.
				zoomFactor.x 	= (_zoomOrgWidth-newWidth)/(zoomData._timeIn/_updateInterval);		// 에디터 업데이트 속도
				zoomFactor.y 	= (_zoomOrgHeight-newHeight)/(zoomData._timeIn/_updateInterval);	// 에디터 업데이트 속도
				moveFactor.x  	= (position.x-_zoomOrgPosition.x)/(zoomData._timeIn/_updateInterval);	// 에디터 업데이트 속도
				moveFactor.y  	= (position.y-_zoomOrgPosition.y)/(zoomData._timeIn/_updateInterval);	// 에디터 업데이트 속도
				ZoomInnerData zoomInnerData = new ZoomInnerData(newWidth, newHeight, position, moveFactor, zoomFactor, zoomData._timeIn, zoomData._delay, zoomData._timeOut, zoomData._fixedUpdate, zoomData._callback, zoomData._callbackParam);
				StartCoroutine(ScreenZoomInRepeater(zoomInnerData));
			} else {
				// With no zoom-in time, the view widens from its current size to the fixed size
				// divided by ratio over timeOut, moving from _position back to the
				// _zoomOrgPosition saved by an earlier zoom-in. A ratio of 1 returns to the full
				// fixed view.
				float orgWidth    			 = _cameraUtil.screenWidth;
				float orgHeight   			 = _cameraUtil.screenHeight;
				float newWidth   			 = _cameraUtil.fixedScreenWidth/zoomData._ratio;
				float newHeight   			 = _cameraUtil.fixedScreenHeight/zoomData._ratio;
				zoomFactor.x 	 			 = (newWidth-orgWidth)/(zoomData._timeOut/_updateInterval);		// 에디터 업데이트 속도
				zoomFactor.y 	 			 = (newHeight-orgHeight)/(zoomData._timeOut/_updateInterval);	// 에디터 업데이트 속도
				moveFactor.x  	 			 = (_zoomOrgPosition.x-zoomData._position.x)/(zoomData._timeOut/_updateInterval);	// 에디터 업데이트 속도
				moveFactor.y  	 			 = (_zoomOrgPosition.y-zoomData._position.y)/(zoomData._timeOut/_updateInterval);	// 에디터 업데이트 속도
				ZoomInnerData zoomInnerData  = new ZoomInnerData(newWidth, newHeight, _zoomOrgPosition, moveFactor, zoomFactor, zoomData._timeIn, zoomData._delay, zoomData._timeOut, zoomData._fixedUpdate, zoomData._callback, zoomData._callbackParam);
				StartCoroutine(ScreenZoomOut(zoomInnerData));
			}
		}
	}
	/// <summary>
	/// There is no wait before the first step, so zoom-in starts on the same frame. Each step
	/// shrinks width and height while they are above the goal and moves the camera; the new size is
	/// written before the wait and the position after it. Once both reach the goal, it either plans
	/// the zoom-out or finishes.
	/// </summary>
	private IEnumerator ScreenZoomInRepeater(ZoomInnerData zoomInnerData) {
			float width  = _cameraUtil.screenWidth;
			float height = _cameraUtil.screenHeight;
			bool  retry  = false;
			if (width > zoomInnerData._width) {
				width -= zoomInnerData._zoomFactor.x;
				retry = true;
			} else {
				width  = zoomInnerData._width;
			}
			if (height > zoomInnerData._height) {
				height -= zoomInnerData._zoomFactor.y;
				retry = true;
			} else {
				height  = zoomInnerData._height;
			}
			if (retry) {
				Vector3 position = _cameraUtil.cameraTransform.position;
				position.x += zoomInnerData._moveFactor.x;
				position.y += zoomInnerData._moveFactor.y;
				_cameraUtil.screenWidth  = width;
				_cameraUtil.screenHeight = height;
				if (zoomInnerData._fixedUpdate == true) {
					yield return new WaitForFixedUpdate();
				} else {
					yield return new WaitForSeconds(0);
				}
	            _cameraUtil.gameObject.transform.position = position;
				
				StartCoroutine(ScreenZoomInRepeater(zoomInnerData));
			} else {
				// With a timeOut, the factors back to the original size and _zoomOrgPosition are
				// computed from where the zoom-in ended. The data is rewritten in place for
				// ScreenZoomOut, which runs the delay first.
				if (zoomInnerData._timeOut > 0.0f) {
					Vector2 zoomFactor = new Vector2();
					zoomFactor.x 	= (_zoomOrgWidth-width)/(zoomInnerData._timeOut/_updateInterval);		// 에디터 업데이트 속도
					zoomFactor.y 	= (_zoomOrgHeight-height)/(zoomInnerData._timeOut/_updateInterval);		// 에디터 업데이트 속도
				
					Vector2 moveFactor = new Vector2();
					moveFactor.x  	= (_zoomOrgPosition.x-zoomInnerData._position.x)/(zoomInnerData._timeOut/_updateInterval);	// 에디터 업데이트 속도
					moveFactor.y  	= (_zoomOrgPosition.y-zoomInnerData._position.y)/(zoomInnerData._timeOut/_updateInterval);	// 에디터 업데이트 속도
					
					zoomInnerData._position   = _zoomOrgPosition;
					zoomInnerData._width	  = _zoomOrgWidth;
					zoomInnerData._height	  = _zoomOrgHeight;
					zoomInnerData._zoomFactor = zoomFactor;
					zoomInnerData._moveFactor = moveFactor;
					
					StartCoroutine(ScreenZoomOut(zoomInnerData));
				} else {
					// With no timeOut the zoom stays. _isZoommed is cleared only if the final
					// width is within 4 units of the fixed width, so a real zoom-in leaves it
					// true.
					_cameraUtil.screenWidth = width;
					_cameraUtil.screenHeight= height;
					_isRunningZoom = false;
					if (Mathf.Abs(width - _cameraUtil.fixedScreenWidth) < 4) {
						_isZoommed 		= false;
					}
					if (zoomInnerData._callback != null) {
						zoomInnerData._callback.CompleteZooming(zoomInnerData._callbackParam);
					}
				}
			}
	}
	/// <summary>
	/// Hold phase: subtracts 0.01 per step while _delay is zero or more, so even a zero delay waits
	/// one extra step. Both zoom flags are set again on every step.
	/// </summary>
	private IEnumerator ScreenZoomOut(ZoomInnerData zoomInnerData) {
		if (zoomInnerData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		_isRunningZoom = _isZoommed = true;
		if (zoomInnerData._delay >= 0.0f) {
			zoomInnerData._delay -= _updateInterval;
			StartCoroutine(ScreenZoomOut(zoomInnerData));
		} else {
			StartCoroutine(ScreenZoomOutRepeater(zoomInnerData));
		}
	}
	/// <summary>
	/// Grows width and height toward the goal, clamping so they never pass it. Before each move the
	/// camera x and y are capped at the current half screen size, then the move factors are added.
	/// </summary>
	private IEnumerator ScreenZoomOutRepeater(ZoomInnerData zoomInnerData) {
		if (zoomInnerData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
			float width  = _cameraUtil.screenWidth;
			float height = _cameraUtil.screenHeight;
			bool retry = false;
			if (width < zoomInnerData._width) {
				width += zoomInnerData._zoomFactor.x;
				if (width > zoomInnerData._width) {
					width = zoomInnerData._width;
				}
				retry = true;
			} else {
				width = zoomInnerData._width;
			}
			if (height < zoomInnerData._height) {
				height += zoomInnerData._zoomFactor.y;
				if (height > zoomInnerData._height) {
					height = zoomInnerData._height;
				}
				retry = true;
			} else {
				height = zoomInnerData._height;
			}
			if (retry) {
				Vector3 position  = _cameraUtil.cameraTransform.position;
				if (position.x > _cameraUtil.halfScreenWidth) {
					position.x = _cameraUtil.halfScreenWidth;
				}
				if (position.y > _cameraUtil.halfScreenHeight) {
					position.y = _cameraUtil.halfScreenHeight;
				}
				position.x += zoomInnerData._moveFactor.x;
				position.y += zoomInnerData._moveFactor.y;
				_cameraUtil.screenWidth  = width;
				_cameraUtil.screenHeight = height;
				_cameraUtil.cameraTransform.position = position;
				StartCoroutine(ScreenZoomOutRepeater(zoomInnerData));
			} else {
				// The final step sets y to half the original height using integer division (768
				// gives 384) and leaves x where the steps put it.
				Vector3 position  = _cameraUtil.cameraTransform.position;
				position.y = _zoomOrgHeight/2;
				_cameraUtil.cameraTransform.position = position;
				_isRunningZoom = false;
				if (Mathf.Abs(_cameraUtil.screenWidth - _cameraUtil.fixedScreenWidth) < 4) {
					_isZoommed 		= false;
				}
				if (zoomInnerData._callback != null) {
					zoomInnerData._callback.CompleteZooming(zoomInnerData._callbackParam);
				}
			}
	}
	
	/// <summary>
	/// Maps the enum to the shared render mode settings in Values; any other value leaves the
	/// renderer unchanged.
	/// </summary>
	public void ChangeRenderMode(EasyMotion2D.SpriteRenderer spriteRenderer, SpriteRenderModeType type) {
		switch (type) {
			case SpriteRenderModeType.AlphaBlend:
				spriteRenderer.renderMode = Values.RenderModeAlphaBlend;
				break;
			case SpriteRenderModeType.Additive:
				spriteRenderer.renderMode = Values.RenderModeAdditive;
				break;
			case SpriteRenderModeType.Brightness:
				spriteRenderer.renderMode = Values.RenderModeBrightness;
				break;
			case SpriteRenderModeType.GrayScale:
				spriteRenderer.renderMode = Values.RenderModeGrayScale;
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Same mapping as for sprites, applied to a bitmap font text renderer.
	/// </summary>
	public void ChangeRenderMode(EasyMotion2D.BitmapFontTextRenderer bitmapFontTextRenderer, SpriteRenderModeType type) {
		switch (type) {
	        case SpriteRenderModeType.AlphaBlend:
				bitmapFontTextRenderer.renderMode = Values.RenderModeAlphaBlend;
				break;
			case SpriteRenderModeType.Additive:
				bitmapFontTextRenderer.renderMode = Values.RenderModeAdditive;
				break;
			case SpriteRenderModeType.Brightness:
				bitmapFontTextRenderer.renderMode = Values.RenderModeBrightness;
				break;
			case SpriteRenderModeType.GrayScale:
				bitmapFontTextRenderer.renderMode = Values.RenderModeGrayScale;
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Makes whichever black overlays exist fully opaque, then fades toward destValue (fully clear
	/// by default) with no callback.
	/// </summary>
	public void ScreenBlackOutFromDark(float duration, float destValue = 0f) {
		if (_blackUnderBattleSpeechRenderer != null) {
			_blackUnderBattleSpeechRenderer.color.a = 1.0f;
		}
		if (_blackUnderNormalSpeechRenderer != null) {
			_blackUnderNormalSpeechRenderer.color.a = 1.0f;
		}
		ScreenBlackOut(duration, destValue, null);
	}
	
	/// <summary>
	/// Puts the current scene's black overlay at depth 0, shows it and makes it opaque at once,
	/// with no fade. A later ScreenBlackOut restores its usual depth.
	/// </summary>
	public void ScreenBlackOutForLoading() {
		EasyMotion2D.SpriteRenderer renderer;
		if (GameManager.instance.isBattleScene) {
			_blackUnderBattleSpeechRenderer.depth = 0;
			_blackUnderBattleSpeechRenderer.visible = true;
			renderer = _blackUnderBattleSpeechRenderer;
		} else {
			_blackUnderNormalSpeechRenderer.depth = 0;
			_blackUnderNormalSpeechRenderer.visible = true;
			renderer = _blackUnderNormalSpeechRenderer;
		}
		renderer.color.a = 1.0f;	// Forced blackout
	}
	
	/// <summary>
	/// These overloads default to not on top and no callback.
	/// </summary>
	public void ScreenBlackOut(float duration, float destValue) {
		ScreenBlackOut(false, duration, destValue, null);
	}
	
	public void ScreenBlackOut(bool onTop, float duration, float destValue) {
		ScreenBlackOut(onTop, duration, destValue, null);
	}
	
	public void ScreenBlackOut(float duration, float destValue, IImageEffectCallback callback) {
		ScreenBlackOut(false, duration, destValue, callback);
	}
	
	/// <summary>
	/// Fades the current scene's black overlay toward destValue. Depth is set to 52 in battle and
	/// 25 otherwise, or 4 when onTop is set.
	/// </summary>
	private void ScreenBlackOut(bool onTop, float duration, float destValue, IImageEffectCallback callback) {
        CallbackParamData callbackParamData = new CallbackParamData(callback, CallbackHandleType.IndirectBlackOut);
		EasyMotion2D.SpriteRenderer targetRenderer;
		if (GameManager.instance.isBattleScene) {
			_blackUnderBattleSpeechRenderer.depth = 52;
			targetRenderer = _blackUnderBattleSpeechRenderer;
		} else {
			_blackUnderNormalSpeechRenderer.depth = 25;
			targetRenderer = _blackUnderNormalSpeechRenderer;
		}
		
		if (onTop == true) {
			targetRenderer.depth = 4;
		}
		
		// The fade always runs on the overlay with this component as its callback, and
		// CompleteFading then forwards completion to callback.CompleteBlackOut. Direction is
		// chosen by comparing the overlay's current alpha with the goal.
		IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, targetRenderer, null, duration, destValue, 0.0f, false, true, this, callbackParamData);
		StopFade(targetRenderer);
		if (targetRenderer.color.a > destValue) {
			FadeOut(fadeData);
		} else {
			FadeIn(fadeData);
		}
	}
	
	/// <summary>
	/// Fades the white overlay toward destValue, fading out if it is currently above the goal and
	/// in otherwise. Completion reaches callback.CompleteWhiteOut through CompleteFading; the
	/// overlay's depth is not changed.
	/// </summary>
	public void ScreenWhiteOut(float duration, float destValue, IImageEffectCallback callback) {
        CallbackParamData callbackParamData = new CallbackParamData(callback, CallbackHandleType.IndirectWhiteOut);
		IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, _whiteRenderer, null, duration, destValue, 0.0f, false, true, this, callbackParamData);
		if (_whiteRenderer.color.a > destValue) {
			FadeOut(fadeData);
		} else {
			FadeIn(fadeData);
		}
	}
	
	/// <summary>
	/// Shows startNumber at once, then counts up by increase each step. The first value is shown
	/// without digit grouping, while later values use the N0 format.
	/// </summary>
	public void NumberElevator(EasyMotion2D.BitmapFontTextRenderer textRenderer, int startNumber, int destNumber, int increase, string prefix, string surfix, bool fixedUpdate, IImageEffectCallback callback) {
		textRenderer.text = prefix + startNumber.ToString() + surfix;
		NumberElevatorData numberElevatorData = new NumberElevatorData(textRenderer, startNumber, destNumber, increase, prefix, surfix, fixedUpdate, callback);
		StartCoroutine(NumberElevatorRepeater(numberElevatorData));
	}
	
	/// <summary>
	/// Ends only once the running value passes destNumber. Example: start 0, goal 20, step 10 shows
	/// 10, 20, then 20 again on the step where 30 is clamped, and then calls the callback with
	/// null.
	/// </summary>
	private IEnumerator NumberElevatorRepeater(NumberElevatorData numberElevatorData) {
		if (numberElevatorData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		int startNumber = numberElevatorData._startNumber + numberElevatorData._increase;
		if (startNumber > numberElevatorData._destNumber) {
			startNumber = numberElevatorData._destNumber;
			numberElevatorData._textRenderer.text = numberElevatorData._prefix + startNumber.ToString("N0") + numberElevatorData._surfix;
			if (numberElevatorData._callback != null) {
				numberElevatorData._callback.CompleteNumberElevator(null);
			}
		} else {
			numberElevatorData._startNumber = startNumber;
			numberElevatorData._textRenderer.text = numberElevatorData._prefix + startNumber.ToString("N0") + numberElevatorData._surfix;
			StartCoroutine(NumberElevatorRepeater(numberElevatorData));
		}
	}
	
	/// <summary>
	/// Stops any typing run on the same renderer (its callback still fires on its next step),
	/// clears the text, and types str one character per step.
	/// </summary>
	public void TextElevator(EasyMotion2D.BitmapFontTextRenderer textRenderer, string str, bool fixedUpdate, IImageEffectCallback callback) {
		TextElevatorData textElevatorData = new TextElevatorData(textRenderer, str, fixedUpdate, callback);
		StopTextElevator(textRenderer);
		textRenderer.text = string.Empty;
		
		_textElevatorObjects.Add(textElevatorData);
		StartCoroutine(TextElevatorRepeater(textElevatorData));
	}
	
	/// <summary>
	/// _count indexes the next character to append. When it reaches _length, the run unregisters
	/// itself and calls its callback with null.
	/// </summary>
	private IEnumerator TextElevatorRepeater(TextElevatorData textElevatorData) {
		if (textElevatorData._fixedUpdate == true) {
			yield return new WaitForFixedUpdate();
		} else {
			yield return new WaitForSeconds(0);
		}
		if (textElevatorData._count < textElevatorData._length) {
			textElevatorData._textRenderer.text += textElevatorData._str[textElevatorData._count];
			textElevatorData._count++;
			StartCoroutine(TextElevatorRepeater(textElevatorData));
		} else {
			_textElevatorObjects.Remove(textElevatorData);
			if (textElevatorData._callback != null) {
				textElevatorData._callback.CompleteTextElevator(null);
			}
		}
	}
	
	/// <summary>
	/// Unlike the other effects, this delay is real time through WaitForSeconds and has no Stop
	/// method. Only stopping this component's coroutines cancels it.
	/// </summary>
	public void GameObjectDelayProcess(GameObjectDelayProcessData gameObjectDelayProcessData) {
		StartCoroutine(GameObjectDelayProcessCallee(gameObjectDelayProcessData));
	}
	
	private IEnumerator GameObjectDelayProcessCallee(GameObjectDelayProcessData gameObjectDelayProcessData) {
		yield return new WaitForSeconds(gameObjectDelayProcessData._delay);
		switch (gameObjectDelayProcessData._processType) {
			case GameObjectDelayProcessType.Destroy:
				UnityEngine.Object.Destroy(gameObjectDelayProcessData._gameObject);
				break;
			case GameObjectDelayProcessType.Enable:
				gameObjectDelayProcessData._gameObject.SetActiveRecursively(true);
				break;
			case GameObjectDelayProcessType.Disable:
				gameObjectDelayProcessData._gameObject.SetActiveRecursively(false);
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Force-stops any bobbing on the same target first, which puts it back at its original height,
	/// then starts the new animation.
	/// </summary>
	public void AnimateUpDown(AnimateUpDownData data) {
		StopAnimateUpDown(data._target, true);
		StartCoroutine(AnimateUpDownCaller(data));
	}
	
	/// <summary>
	/// Waits three fixed updates before registering. By then any loop that was just set to Idle has
	/// had a step in which to see Idle and remove its own entry.
	/// </summary>
	private IEnumerator AnimateUpDownCaller(AnimateUpDownData data) {
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		yield return new WaitForFixedUpdate();
		_animateUpDownObjects.Add(data);
		StartCoroutine(AnimateUpDownRepeater(data));
	}
	
	/// <summary>
	/// One loop per data object, advanced once per fixed update by the state field. RunningUp and
	/// RunningDown bounce between _minY and _maxY by _gap, flipping only on the step after a bound
	/// is passed. Recovering descends until below _minY, then snaps to _minY and goes Idle, and
	/// Idle removes the entry and ends the loop.
	/// </summary>
	private IEnumerator AnimateUpDownRepeater(AnimateUpDownData data) {
		bool run = true;
		while (run) {
			yield return new WaitForFixedUpdate();
			switch (data._state) {
				case AnimateUpDownStateType.Idle:
					_animateUpDownObjects.Remove(data);
					run = false;
					break;
				case AnimateUpDownStateType.RunningUp:
					if (data._position.y > data._maxY) {
						data._state = AnimateUpDownStateType.RunningDown;
					} else {
						data._position.y += data._gap;
						data._target.localPosition = data._position;
					}
					break;
				case AnimateUpDownStateType.RunningDown:
					if (data._position.y < data._minY) {
						data._state = AnimateUpDownStateType.RunningUp;
					} else {
						data._position.y -= data._gap;
						data._target.localPosition = data._position;
					}
					break;
				case AnimateUpDownStateType.Recovering:
					if (data._position.y < data._minY) {
						data._position.y = data._minY;
						data._target.localPosition = data._position;
						data._state = AnimateUpDownStateType.Idle;
					} else {
						data._position.y -= data._gap;
						data._target.localPosition = data._position;
					}
					break;
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// Changes state on every entry for the target. A forced stop sets Idle and puts the target's y
	/// back at _orgY at once; otherwise the entry switches to Recovering and settles at _minY.
	/// Entries are removed by their own loops, which is why a copy is iterated.
	/// </summary>
	public void StopAnimateUpDown(Transform target, bool forceStop) {
		AnimateUpDownData[] tempArr = _animateUpDownObjects.ToArray();
		foreach (AnimateUpDownData item in tempArr) {
			if (item._target == target) {
				if (forceStop == true) {
					item._state = AnimateUpDownStateType.Idle;
					Vector3 position = item._position;
					position.y = item._orgY;
					target.localPosition = position;
				} else {
					item._state = AnimateUpDownStateType.Recovering;
				}
			}
		}
	}
	
	/// <summary>
	/// Receives the completion of black-out and white-out fades started with this component as
	/// callback, and forwards it to the caller's callback by handle type. Fades with any other
	/// type, or with no stored callback, are dropped.
	/// </summary>
	public void CompleteFading(CallbackParamData param) {
		if (param._indirectCallback != null) {
			switch (param._type) {
				case CallbackHandleType.IndirectBlackOut:
					param._indirectCallback.CompleteBlackOut(param);
					break;
				case CallbackHandleType.IndirectWhiteOut:
					param._indirectCallback.CompleteWhiteOut(param);
					break;
				default:
					break;
			}
		}
	}
	/// <summary>
	/// No work is needed here; only fades and zooms routed through this component need forwarding.
	/// </summary>
	public void CompleteBlinking(CallbackParamData param) {
		
	}
	/// <summary>
	/// Forwards zoom-in and zoom-out completions to the stored callback; other handle types are
	/// dropped.
	/// </summary>
	public void CompleteZooming(CallbackParamData param) {
		switch (param._type) {
		case CallbackHandleType.IndirectZoomIn:
		case CallbackHandleType.IndirectZoomOut:
			param._indirectCallback.CompleteZooming(param);
			break;
		default:
			break;
		}
	}
	public void CompleteMoving(CallbackParamData param) {
		
	}
	public void CompleteRotating(CallbackParamData param) {
		
	}
	public void CompleteScaling(CallbackParamData param) {
		
	}
	public void CompleteBlackOut(CallbackParamData param) {
		
	}
	public void CompleteWhiteOut(CallbackParamData param) {
		
	}
	public void CompleteTextElevator(CallbackParamData param) {
		
	}
	public void CompleteNumberElevator(CallbackParamData param) {
		
	}
}
