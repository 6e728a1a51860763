/*
 * Turns the first finger's touch into battle commands for a group of mercenaries, and forwards
 * touches to popups and to the exit dialog. Each frame, Update picks one route. The Android back
 * key opens the exit popup. While the game is in exit pause, touch ends go to the exit interface.
 * While a popup listener is set, touches go to MouseSelectPopup; otherwise MouseSelectMain reads
 * them. MouseSelectMain treats a touch as a skill icon, a touch-helper icon or a battlefield tap,
 * depending on where it lands. Selection state lives in _grabCharTran (the lead) and
 * _grabCharTrans (the group), and ReleaseGrapCharacter and SelectUnitFromExternal also change it.
 * SetStageData supplies the vertical bounds that move orders are clamped to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTouchInterface : MonoBehaviour
{
	/// <summary>
	/// Holds the popup listener; it is non-null exactly when _popupEnable is true, because
	/// SetListenerForPopup sets both together.
	/// </summary>
	private ITouchInterface _popupITouchInterface;
	private ITouchInterface _exitInterface;					// 종료 알림창의 인터페이스

	private CameraUtil _cameraUtil;
	private GameManager _gameManager;
	private GameSceneManager _gameSceneManager;
	private GameSceneDirector _gameSceneDirector;
	private StageManager _stageManager;
	/// <summary>
	/// The lead of the current selection: it shows the skill icons, supplies the target marker and
	/// anchors group commands; null when nothing is selected.
	/// </summary>
	private Transform _grabCharTran;
	/// <summary>
	/// The group of selected characters, in order. The first one added shows the skill icons, and
	/// each later one draws its command line to the entry just before it.
	/// </summary>
	private List<Transform> _grabCharTrans;

	/// <summary>
	/// The last touch point in world space, shared by the menu hit test, the battlefield hit tests
	/// and the move target.
	/// </summary>
	private Vector3 _currentPosition;
	private Vector3 _startPosition;

	/// <summary>
	/// Set on a popup Began, so that Moved and Ended are forwarded only for a press that began
	/// while the popup was listening.
	/// </summary>
	private bool _isPressed;
	/// <summary>
	/// False for 0.2 seconds after each battlefield Began and again after Ended; a drag adds
	/// mercenaries to the group only once this is true.
	/// </summary>
	private bool _groupEnable;						// 일정시간 동안 연속 클릭에 대한 뭉치기 말을 활성화 비활성화 시키기 위한 쿠루틴 변수

	/// <summary>
	/// Vertical bounds for move targets; both stay 0 until SetStageData is called.
	/// </summary>
	private int _fieldHeightMin;
	private int _fieldHeightMax;

	private bool _popupEnable ;

	private bool _isSpeeching;

	/// <summary>
	/// Time of the last battlefield tap that got past the early returns; a new tap within 0.2
	/// seconds of it counts as a double tap and selects all.
	/// </summary>
	private float _firstTouchTime;

	/// <summary>
	/// Touch-helper icon bar, cached in Start from GameSceneManager.
	/// </summary>
	private TouchHelperSet m_TouchHelper;


	/// <summary>
	/// Write-only: when set and the game is in exit pause, touch ends are routed here instead of to
	/// gameplay.
	/// </summary>
	public ITouchInterface exitInterface
	{
		set
		{
			_exitInterface = value;
		}
	}

	public Transform grabCharTran
	{
		get
		{
			return _grabCharTran;
		}
	}

	public List<Transform> grabCharTrans
	{
		get
		{
			return _grabCharTrans;
		}
	}

	public bool isSpeeching
	{
		get
		{
			return _isSpeeching;
		}

		set
		{
			_isSpeeching = value;
		}
	}

	#region MonoBehaviours
	/// <summary>
	/// The scene managers are components on Camera.main, so a main camera with all three must exist
	/// when this object wakes.
	/// </summary>
	void Awake()
	{
		_cameraUtil = CameraUtil.instance;
		_gameSceneManager = Camera.main.GetComponent<GameSceneManager>();
		_gameSceneDirector = Camera.main.GetComponent<GameSceneDirector>();
		_stageManager = Camera.main.GetComponent<StageManager>();
		_grabCharTrans = new List<Transform>();
		_gameManager = GameManager.instance;
		_gameManager.DisableReceiveTouch();

		_groupEnable = _isPressed = _popupEnable = false;
	}

	public void SetStageData(StageDataCopy stageData)
	{
		_fieldHeightMin = stageData._fieldHeightMin;
		_fieldHeightMax = stageData._fieldHeightMax;
	}

	/// <summary>
	/// Unity runs Start before the first Update, so the touch helper is cached before any touch
	/// handling reads it.
	/// </summary>
	void Start()
	{
		m_TouchHelper = _gameSceneManager.touchHelperSet;
	}

void OnDestroy()
{
	ReleaseSelf();
}

/// <summary>
/// Called from OnDestroy and also public. Each manager reference is cleared right after its
/// ReleaseSelf call, so a second call skips the managers. The list entries are nulled before the
/// list itself is dropped.
/// </summary>
public void ReleaseSelf()
{
	_popupITouchInterface = null;

	_exitInterface = null;											// 종료 알림창의 인터페이스

	_cameraUtil = null;

	_gameManager = null;

	if (_gameSceneManager != null)
	{
		_gameSceneManager.ReleaseSelf();
		_gameSceneManager = null;
	}
	if (_gameSceneDirector != null)
	{
		_gameSceneDirector.ReleaseSelf();
		_gameSceneDirector = null;
	}

	if (_stageManager != null)
	{
		_stageManager.ReleaseSelf();
		_stageManager = null;
	}

	_grabCharTran = null;
	if (_grabCharTrans != null)
	{
		for (int i = 0, loopCount = _grabCharTrans.Count; i < loopCount; i++)
		{
			_grabCharTrans[i] = null;
		}
		_grabCharTrans = null;
	}
}

	void Update()
	{
		// The back key is ignored during exit pause, while touch is disabled or while a popup is
		// floating; the return keeps that frame's touch from also being handled.
		if (Application.platform == RuntimePlatform.Android && !_gameManager.isExitPause && _gameManager.isAbleTouch && !_gameManager.popupFloating && Input.GetKeyUp(KeyCode.Escape))
		{
			_gameManager.ShowSelectionPopup(SelectionPopupType.Exit);
			return;
		}

		if (_gameManager.isAbleTouch)
		{
			// In exit pause only touch ends count. The cast uses the camera-relative x and a y
			// offset of 3520. It starts 8 units above that point at z = -256 with radius 32 and
			// sweeps 512 units forward, and every hit is sent to the exit interface as an End.
			if (_gameManager.isExitPause && _exitInterface != null)
			{
				if (Input.touchCount < 1)
				{
					return;
				}
				Touch mouse = Input.GetTouch(0);

				if (mouse.phase == TouchPhase.Ended)
				{
					_currentPosition = Camera.main.ScreenToWorldPoint(mouse.position);
					float capsuleMaxY = 8;
					float capsuleRadius = 32;

					float floorX = _currentPosition.x - _cameraUtil.CurrentPositionX();
					float floorY = _currentPosition.y - 3520f;
					Vector3 start = new Vector3(floorX, floorY + capsuleMaxY, (-capsuleRadius * 8));
					Vector3 end = start + Vector3.up * capsuleMaxY;
					RaycastHit[] hits = Physics.CapsuleCastAll(start, end, capsuleRadius, Vector3.forward, capsuleRadius * 16);

					foreach (RaycastHit hit in hits)
					{
						Transform tran = hit.transform;
						_exitInterface.PressedButton(_currentPosition, TouchState.End, tran);
					}
				}
			}
			else
			{
				// An open popup listener takes all touches away from gameplay until it is cleared
				// by passing null.
				if (!_popupEnable)
				{
					MouseSelectMain();
				}
				else
				{
					MouseSelectPopup();
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// 지정된 캐릭터가 (플레이어에 의해) 조작 불가능하게 되었을 시 작동하는 함수
	/// </summary>
	/// <param name="corpse">조작 불가능하게 된 캐릭터</param>
	public void ReleaseGrapCharacter(CharacterBehaviorController corpse)
	{
		m_TouchHelper.DeadChar(corpse.characterData.mercenaryId);	// 터치 가이드 뷰 껐다 켰다 하기
		// If the lost character is the lead, its skill icon and its target's marker are hidden. If
		// the group has other members, it is removed and the entry now at index 0 becomes the
		// lead: for a group [A, B, C] where A dies, the group becomes [B, C] and B leads.
		// Otherwise the selection is emptied.
		if (corpse.transform.Equals(_grabCharTran))								// 만약 지정된 캐릭터가 현재 선택된 캐릭터라면
		{
			corpse.SkillIconHide();
			Transform target = corpse.targetTransform;
			if (target != null)
			{
				CharacterBehaviorController enemy = target.GetComponent<CharacterBehaviorController>();
				enemy.RoundHide();
			}
			if (_grabCharTrans.Count > 1)									// 만약 현재 그룹핑되어 있는 캐릭터들이 있다면
			{
				_grabCharTrans.Remove(corpse.transform);						// 캐릭터를 그룹핑된 캐릭터들 리스트에서 지운다.
				_grabCharTran = _grabCharTrans[0];								// 배열의 첫 번째 인덱스에 있는 다른 캐릭터를 현재 캐릭터로 설정한다.
				CharacterBehaviorController playable = 
							_grabCharTran.GetComponent<CharacterBehaviorController>();
				playable.SkillIconShow();
				target = playable.targetTransform;

				if (target != null)
				{
					CharacterBehaviorController targetController = target.GetComponent<CharacterBehaviorController>();
					// The new lead's target marker uses the friendly style for the same force and
					// the hostile style otherwise.
					if (IsFriendlyCharacter(playable, targetController))
					{
						targetController.RoundShow(false);
					}
					else
					{
						targetController.RoundShow(true);
					}
				}
			}
			else
			{
				_grabCharTran = null;										// 현재 그룹핑 되어 있는 캐릭터가 없다면 현재 캐릭터 지정을 null로 설정
				_grabCharTrans.Clear();										// 현재 그룹핑 되어 있는 캐릭터들 리스트를 초기화한다.
			}
		}

		else if (_grabCharTrans != null)
		{
			Transform corpseTran = corpse.transform;
			// A non-lead member is removed at its first match. The break is needed because Remove
			// shifts the list while loopCount stays at the old count.
			for (int i = 0, loopCount = _grabCharTrans.Count; i < loopCount; i++)
			{
				if (_grabCharTrans[i] == corpseTran)
				{
					_grabCharTrans.Remove(corpseTran);
					break;
				}
			}
		}
	}

	//이 캐릭터 두개가 팀원인가
	private bool IsFriendlyCharacter(CharacterBehaviorController me, CharacterBehaviorController other)
	{
		// Two characters are friendly exactly when their belongForceType values are equal.
		if (me.belongForceType == other.belongForceType)
		{
			return true;
		}
		return false;
	}

	public void SetListenerForPopup(ITouchInterface iTouchInterface)
	{
		// Passing null hands touches back to gameplay; any other value routes every touch to that
		// listener.
		if (iTouchInterface == null)
		{
			_popupEnable = false;
		}
		else
		{
			_popupEnable = true;
		}
		_popupITouchInterface = iTouchInterface;
	}

	/// <summary>
	/// 끌어 놓기 이벤트가 연속 발생할 경우 부대지정 이벤트로 처리되지 않게 하기 위해 일정한 시간 동안
	/// 끌어 놓기 이벤트를 무시하는 코루틴 함수
	/// </summary>
	IEnumerator GroupEnabler()
	{
		// Started and stopped by name, so StopCoroutine("GroupEnabler") can cancel a pending
		// timer; each Began restarts the 0.2-second wait.
		yield return new WaitForSeconds(0.2f);
		_groupEnable = true;
	}

	/// <summary>
	/// 마우스 터치가 팝업창 상에서 일어났는지 체크하는 함수
	/// </summary>
	void MouseSelectPopup()
	{
		// Popup touches are projected with the GUI camera. Each Began, Moved or Ended casts a
		// zero-length capsule of radius 16 from z = -64, 128 units forward. The first element of
		// the hit array, or null, is sent with the phase, and other phases are ignored.
		if (Input.touchCount < 1)
		{
			return;
		}
		Touch mouse = Input.GetTouch(0);
		Vector3 touchPosition = _cameraUtil.guiCamera.ScreenToWorldPoint(mouse.position);
		if (mouse.phase == TouchPhase.Began)
		{
			_isPressed = true;
			_currentPosition = touchPosition;

			float capsuleRadius = 16;
			Vector3 start = new Vector3(_currentPosition.x, _currentPosition.y, (-capsuleRadius * 4));
			Vector3 end = start;
			RaycastHit[] hits = Physics.CapsuleCastAll(start, end, capsuleRadius, 
													   Vector3.forward, capsuleRadius * 8);

			Transform tran = null;
			foreach (RaycastHit hit in hits)
			{
				tran = hit.transform;
				break;
			}
			_popupITouchInterface.PressedButton(_currentPosition, TouchState.Began, tran);
		}

		else if (mouse.phase == TouchPhase.Ended)
		{
			// Ended clears _isPressed, so a later Moved does nothing until the next Began.
			if (_isPressed)
			{
				_isPressed = false;
				_currentPosition = touchPosition;

				float capsuleRadius = 16;
				Vector3 start = new Vector3(_currentPosition.x, _currentPosition.y, (-capsuleRadius * 4));
				Vector3 end = start;
				RaycastHit[] hits = Physics.CapsuleCastAll(start, end, capsuleRadius, 
														   Vector3.forward, capsuleRadius * 8);

				Transform tran = null;
				foreach (RaycastHit hit in hits)
				{
					tran = hit.transform;
					break;
				}
				_popupITouchInterface.PressedButton(_currentPosition, TouchState.End, tran);
			}
		}

		else if (mouse.phase == TouchPhase.Moved)
		{
			if (_isPressed)
			{
				_currentPosition = touchPosition;
				float capsuleRadius = 16;
				Vector3 start = new Vector3(_currentPosition.x, _currentPosition.y, (-capsuleRadius * 4));
				Vector3 end = start;
				RaycastHit[] hits = Physics.CapsuleCastAll(start, end, capsuleRadius, 
														   Vector3.forward, capsuleRadius * 8);

				Transform tran = null;
				foreach (RaycastHit hit in hits)
				{
					tran = hit.transform;
					break;
				}
				_popupITouchInterface.PressedButton(_currentPosition, TouchState.Move, tran);
			}
		}
	}

	/// <summary>
	/// 게임스킵버튼을 터치했는지 체크
	/// </summary>
	bool IsTouchInSkipButton()
	{
		// The x is made relative to the camera's left edge. The region is x between width-128 and
		// width-32 with y above height-64; for a fixed width of 960, x must fall between 832 and
		// 928.
		Vector3 localTouchPosition = _currentPosition;
		localTouchPosition.x -= _cameraUtil.CurrentPositionX();

		if (localTouchPosition.x > _cameraUtil.fixedScreenWidth - 128 && localTouchPosition.x < _cameraUtil.fixedScreenWidth - 32
			&& localTouchPosition.y > _cameraUtil.fixedScreenHeight - 64)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 인게임 메뉴 버튼을 터치했는지 체크
	/// </summary>
	bool IsTouchInGameMenu()
	{
		// The menu region is only tested while its icon is visible; it is the top-right corner, 76
		// units on each side.
		if (!_gameSceneManager.GetInGameMenuIconVisible())
		{
			return false;
		}
		Vector3 localTouchPosition = _currentPosition;
		localTouchPosition.x -= _cameraUtil.CurrentPositionX();

		if (localTouchPosition.x > _cameraUtil.fixedScreenWidth - 76 
			&& localTouchPosition.y > _cameraUtil.fixedScreenHeight - 76)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 마우스로 터치했을 때 비기, 적 중 어떤 것이 선택되었는지 체크하는 함수
	/// </summary>
	void MouseSelectMain()
	{
		//터치 상태를 체크한다
		if (Input.touchCount < 1)
		{
			return;
		}

		// Only the first touch is read; other fingers are ignored.
		Touch mouse = Input.GetTouch(0);

		// 마우스가 눌렸을경우
		if ( mouse.phase == TouchPhase.Began )
		{
			// 현재 클릭된 지점을 기록한다.
			_currentPosition = Camera.main.ScreenToWorldPoint(mouse.position);

			// The menu check runs before the control check, so the menu still opens while gameplay
			// control is locked.
			if (IsTouchInGameMenu())
			{
				_gameSceneManager.InGameMenu();
				return;
			}

			if (!_gameSceneManager.ableToControl)
			{
				return;
			}

			// 짧게 연속으로 터치했을 경우 부대 지정 이벤트로 처리하기 위해 일정 시간 동안 끌어안기 이벤트를 무시한다.
			{
				// Each new press restarts the timer, so a drag joins mercenaries only once 0.2
				// seconds have passed since the press.
				StopCoroutine("GroupEnabler");
				_groupEnable = false;
				StartCoroutine("GroupEnabler");
			}

			RaycastHit[] hits;

			// 만약 Y축 값이 500보다 높다면(즉, 캐릭터를 선택하는경우가 아니라면)
			if (_currentPosition.y > 500)
			{
				// Above y 500 the touch is re-projected with the GUI camera from
				// Input.mousePosition. Touches with x above 880 are dropped, and only the first
				// hit is used.
				_currentPosition = _cameraUtil.guiCamera.ScreenToWorldPoint(Input.mousePosition);
				if (_currentPosition.x > 880)
				{
					return;
				}
				float capsuleMaxY = 4;
				float capsuleRadius = 4;

				// 캡슐 캐스팅한 결과물의 배열을 받는다
				float yPosition = _currentPosition.y;
				Vector3 start = new Vector3(_currentPosition.x, yPosition, (-capsuleRadius * 4));
				Vector3 end = start + Vector3.up * capsuleMaxY;
				hits = Physics.CapsuleCastAll(start, end, capsuleRadius, 
														   Vector3.forward, capsuleRadius * 8);

				// 히트된 객체가 있다면
				if (hits.Length > 0)
				{
					foreach (RaycastHit hit in hits)
					{
						Transform tranTemp = hit.transform;

						if (_grabCharTran != null)
						{
							// The hit object's name is parsed as a skill code. The skill spawns on
							// the lead only when that code is not already running, and only if a
							// lead exists.
							int code = int.Parse(tranTemp.name);
							CharacterBehaviorController charBehavior = _grabCharTran.GetComponent<CharacterBehaviorController>();
							SkillIconSet skillIconSet = charBehavior.skillIconSet;
							if (!skillIconSet.IsRunning(code))
							{
								skillIconSet.Spawn(charBehavior, code);
							}
						}

						break;
					}
				}
			}
			
			// 만약 Y축 포지션 값이 500 이하라면 (즉, 하단부의 60픽셀 이하라면)
			// 터치가이드가 있으면서 60이하
			else if (_gameSceneManager.touchHelperSet.HaveTouchIcon && _currentPosition.y < 60
				&& _cameraUtil.guiCamera.ScreenToWorldPoint(Input.mousePosition).x < 45 + 100 * m_TouchHelper.Size)
			{
				// The touch-helper branch needs a helper icon, a main-camera y below 60 and a GUI
				// x below 45 + 100 × Size; with Size 3 the limit is 345. The hit object's name is
				// parsed as the icon index.
				_currentPosition = _cameraUtil.guiCamera.ScreenToWorldPoint(Input.mousePosition);
				// 캡슐 캐스팅
				float capsuleMaxY = 4;
				float capsuleRadius = 4;
				float yPosition = _currentPosition.y;
				Vector3 start = new Vector3(_currentPosition.x, yPosition, (-capsuleRadius * 4));
				Vector3 end = start + Vector3.up * capsuleMaxY;
				hits = Physics.CapsuleCastAll(start, end, capsuleRadius, 
															Vector3.forward, capsuleRadius * 8);
				
				// 히트된 객체가 있다면
				if (hits.Length > 0)
				{
					foreach (RaycastHit hit in hits)
					{
						Transform tranTemp = hit.transform;

						// 버튼이 작동중일 때만 터치한 버튼에 해당하는 캐릭터를 선택
						int index = int.Parse(tranTemp.name);
						if (m_TouchHelper.IsRunning(index))
						{
							// Index 0 selects every mercenary. SelectAllMercenary skips the lead,
							// so when there was none all of them are added, and then the first
							// mercenary becomes the lead.
							if (index == 0) {
								if (_stageManager.mercenaries.Count > 0)
								{
									SelectAllMercenary();

									if (_grabCharTran == null)
									{
										_grabCharTran = _stageManager.mercenaries[0].transform;
									}
								}
							}
							else if (m_TouchHelper.GetDeadState(index))
							{
								// Any other index replaces the group with the mercenary whose id
								// equals GetMercenaryName(index - 1); helper icons are offset by
								// one from the names.
								ClearGroup ();
								for (int i = 0; i < _stageManager.mercenaries.Count; i++)
								{
									if (_stageManager.mercenaries[i].characterData.mercenaryId == m_TouchHelper.GetMercenaryName(index - 1))
									{
										AddGroup(true, _stageManager.mercenaries [i].transform);
										_grabCharTran = _stageManager.mercenaries[i].transform;
									}
								}
							}
						}
						break;
					}
				}
			}
			// Y 포지션이 500보다 높지도 않고 하단부의 60픽셀 이하도 아닌 경우
			else
			{
					// 캡슐 캐스팅
					float capsuleMaxY = 8;
					// The battlefield cast uses radius 32 and starts at z = -256, with a capsule 8
					// units tall whose base is 8 units above the touch. It sweeps 512 units
					// forward.
					float capsuleRadius = 32;
					Vector3 start = new Vector3(_currentPosition.x, _currentPosition.y + capsuleMaxY, (-capsuleRadius * 8));
					Vector3 end = start + Vector3.up * capsuleMaxY;
					hits = Physics.CapsuleCastAll(start, end, capsuleRadius, 
																Vector3.forward, capsuleRadius * 16);

					Transform enemyTransform = null;
					// 히트된 객체가 있다면
					if (hits.Length > 0)
					{
						Transform selectedTransform = null;
						foreach (RaycastHit hit in hits)
						{
							Transform hitTransform = hit.transform;

							// 히트된 객체 중 어떤것이라도 용병이라면, 용병인 것부터 체크
							if (hitTransform.tag == "Mercenary")
							{
								// With no lead, each mercenary hit overwrites both candidates, so
								// the last mercenary in the hit array wins. Enemies are skipped in
								// that case because the enemy branch needs a lead.
								if (_grabCharTran == null)
								{
									selectedTransform = enemyTransform = hitTransform;
								}
								else
								{
									// 처음 터치한 때부터 0.2초 사이 다시 터치했으면
									if (Time.time - _firstTouchTime < 0.2f)
									{
										SelectAllMercenary();
										_firstTouchTime = Time.time;
										return;
									}

									float charX = hitTransform.position.x;
									// Distance is measured to the character's controller center.
									// For a touch at (100, 50) and a character at (100, 20) with
									// center y 20, the point is (100, 40) and the distance is 10.
									// Whichever mercenary or enemy is nearest becomes
									// enemyTransform.
									float charY = hitTransform.position.y + hitTransform.gameObject.GetComponent<CharacterController>().center.y;
									float touchToCharDistance = Vector3.Distance(_currentPosition, new Vector3(charX, charY, 0));
									if (enemyTransform != null)
									{
										float enemyX = enemyTransform.position.x;
										float enemyY = enemyTransform.position.y + enemyTransform.gameObject.GetComponent<CharacterController>().center.y;
										float touchToEnemyDistance = Vector3.Distance(_currentPosition, new Vector3(enemyX, enemyY, 0));
										if (touchToCharDistance < touchToEnemyDistance)
										{
											enemyTransform = hitTransform;
										}
									}
									else
									{
										enemyTransform = hitTransform;
									}
									// Records the current nearest candidate whenever a mercenary
									// hit leaves it different from the lead. This can be an enemy
									// if that enemy was nearer at that moment.
									if (enemyTransform != _grabCharTran)
									{
										selectedTransform = enemyTransform;
									}
								}
							}
							// 히트된 객체가 현재 조작 캐릭터가 아니라면
							else if (_grabCharTran != null)
							{
									if (hitTransform.tag.Equals("Enemy") || hitTransform.tag.Equals("NeutralEvil"))
									{
										float charX = hitTransform.position.x;
										float charY = hitTransform.position.y + hitTransform.gameObject.GetComponent<CharacterController>().center.y;
										float touchToCharDistance = Vector3.Distance(_currentPosition, new Vector3(charX, charY, 0));

										if (enemyTransform != null)
										{
											float enemyX = enemyTransform.position.x;
											float enemyY = enemyTransform.position.y + enemyTransform.gameObject.GetComponent<CharacterController>().center.y;
											float touchToEnemyDistance = Vector3.Distance(_currentPosition, new Vector3(enemyX, enemyY, 0));
											if (touchToCharDistance < touchToEnemyDistance)
											{
												enemyTransform = hitTransform;
											}
										}
										else
										{
											enemyTransform = hitTransform;
										}
									}
							}
						}

						
						// Nothing usable was hit, so the tap ends here without updating
						// _firstTouchTime.
						if (enemyTransform == null)
						{
							return;
						}
						// With several hits, the value recorded at the last mercenary hit replaces
						// the final nearest candidate, which favours switching to a mercenary over
						// targeting.
						if (hits.Length > 1)
						{
							if (selectedTransform != null)
							{
								enemyTransform = selectedTransform;
							}
						}


						// 터치된 지점이 조작중인 캐릭터가 아닐 때
						if (_grabCharTran != null && enemyTransform != null)
						{
							// 히트된 객체가 이미 그룹에 존재한다면
							if (_grabCharTran == enemyTransform)
							{
								// Tapping the lead again selects all if it comes within 0.2
								// seconds, and otherwise shrinks the group to the lead alone.
								if (Time.time - _firstTouchTime < 0.2f)
								{
									SelectAllMercenary();
								}
								else
								{
									ClearGroup();
									AddGroup(true, enemyTransform);
								}
							}
							else if (enemyTransform.tag.Equals("Mercenary"))
							{
								// 히트된 객체가 그룹에 존재하지 않는 아군 캐릭터라면
								// 히트된 곳의 아군 캐릭터 번호와 조작 시작 캐릭터의 번호를 서로 바꾼다.
								CharacterBehaviorController enemyController = enemyTransform.GetComponent<CharacterBehaviorController>();

								// The tapped mercenary becomes the only group member and the new
								// lead. Its own target, if any, is then marked in the friendly or
								// hostile style.
								ClearGroup();
								AddGroup(true, enemyTransform);
								Transform target = enemyController.targetTransform;

								if (target != null)
								{
									target.GetComponent<CharacterBehaviorController>().RoundHide();
								}
								_grabCharTran = enemyTransform;
								CharacterBehaviorController playable = 
											_grabCharTran.GetComponent<CharacterBehaviorController>();
										
								target = playable.targetTransform;
								if (target != null)
								{
									CharacterBehaviorController targetController = target.GetComponent<CharacterBehaviorController>();
									if (IsFriendlyCharacter(playable, targetController))
									{
										targetController.RoundShow(false);
									}
									else
									{
										targetController.RoundShow(true);
									}
										
								}
							}
							else if (enemyTransform.tag.Equals("Enemy") || enemyTransform.tag.Equals("NeutralEvil"))
							{
								CharacterBehaviorController playable = 
										_grabCharTran.GetComponent<CharacterBehaviorController>();

								// 이미 타겟팅 되어있던 적이 없는경우 적이 아닌 곳을 타겟팅
								if (playable.skillModule.isNonTarget) {
									// A non-target skill fires at the touched enemy and the group
									// attacks, with no marker change or blink.
									playable.OnSkill (enemyTransform);
									GroupAttack (enemyTransform);
								} 
								else {
									// 히트된 객체가 적이라면 일단 이미 타겟팅 되어있던 적을 초기화한다.
									Transform target = playable.targetTransform;
								
									// 타겟으로 등록된 객체가 있고 그 객체가 지금 터치된(공격하고자 하는) 객체가 아닐 때만(같은 것을 터치하면 변화 x)
									if (target != null && target != enemyTransform)
									{
										target.GetComponent<CharacterBehaviorController>().RoundHide ();
									}

									// 타겟팅 객체 설정 및 표시등 설정
									CharacterBehaviorController enemy = enemyTransform.GetComponent<CharacterBehaviorController>();
									enemy.RoundShow(true);
									GroupAttack(enemyTransform);

									// The touched enemy blinks for 0.1 seconds toward this color
									// with alpha 0, then returns to its current color.
									Color color = new Color (0.6f, 0.4f, 0.4f, 0.0f);

									BlinkData blinkData = new BlinkData(enemyTransform.GetComponent<EasyMotion2D.SpriteRenderer>(), 0.1f, color, enemyTransform.GetComponent<CharacterBehaviorController>().currentColor, true, enemyTransform.GetComponent<CharacterBehaviorController>());
									ImageEffect.instance.Blink(blinkData);
								}
							}
						}
						// 터치된 지점이 조작 캐릭터일 때
						else if (enemyTransform != null)
						{
							// With no lead, the touched mercenary becomes the lead and the whole
							// group.
							ClearGroup();
							AddGroup(true, enemyTransform);
							_grabCharTran = enemyTransform;
						}
					}
					// 히트된 객체가 없다면
					else if (_grabCharTran != null)
					{

						CharacterBehaviorController playable = 
								_grabCharTran.GetComponent<CharacterBehaviorController>();
						
						Transform target = playable.targetTransform;
						// A tap on empty ground clears the lead's target and hides its marker.
						// Only the lead's target is cleared; the other members keep theirs.
						playable.targetTransform = null;
						if (target != null)
						{
							target.GetComponent<CharacterBehaviorController>().RoundHide();
						}

						// The move target's y is clamped into the field range; with a max of 300,
						// a touch at y 420 moves the group to y 300.
						if (_currentPosition.y > _fieldHeightMax)
						{
							_currentPosition.y = _fieldHeightMax;
						}
						else if (_currentPosition.y < _fieldHeightMin)
						{
							_currentPosition.y = _fieldHeightMin;
						}

						GroupMove(_currentPosition);
					}
				// Every battlefield tap that reaches this point stamps the time used for
				// double-tap detection.
				_firstTouchTime = Time.time;
			}
			
		}

		// 터치가 끝났을 경우
		else if (mouse.phase == TouchPhase.Ended)
		{
			_currentPosition = Camera.main.ScreenToWorldPoint(mouse.position);

			// Both end states advance to their next state on release and skip all other handling.
			switch (_gameSceneManager.state)
			{
			case GameSceneStateType.Ribbon_End:
				_gameSceneManager.StateTransitionTo(GameSceneStateType.Result_Start);
				return;
			case GameSceneStateType.Result_End:
				_gameSceneManager.StateTransitionTo(GameSceneStateType.Report_Start);
				return;
			}

			// During battle direction, a release only advances the director's dialog.
			if (_gameManager.isBattleDirection)
			{
				_gameSceneDirector.StepUpDialog();
				return;
			}

			if (_gameSceneManager.stageReady && !_gameSceneManager.ableToControl && _gameSceneManager.speechHolding)
			{
				_gameSceneManager.StepUpDialog();
			}

			// A release cancels the group timer, so the next drag must wait again, and hides the
			// group's command lines.
			StopCoroutine("GroupEnabler");
			_groupEnable = false;
			ClearCmdLine();
		}

		// 터치가 움직이는 상태라면
		else if (mouse.phase == TouchPhase.Moved) 
		{	
			_currentPosition = Camera.main.ScreenToWorldPoint(mouse.position);

			// 여러 객체 선택 모드인 상태에서
			// 그룹핑은 되어있고, 비기, 적 중에 어떤 것도 타겟이 되지 않은 상태에서
			// 그루핑은 조작 캐릭터가 없는 상태에서 터치가 시작되었다면
			// 터치하면서 지나가는 캐릭터들을 부대로 추가한다.
			if (_groupEnable && _grabCharTran != null)
			{
				RaycastHit[] hits;
					
				float capsuleMaxY = 32;
				float capsuleRadius = 32;
				Vector3 start = new Vector3(_currentPosition.x, _currentPosition.y + capsuleMaxY, (-capsuleRadius * 4));
				Vector3 end = start + Vector3.up * capsuleMaxY;
				hits = Physics.CapsuleCastAll(start, end, capsuleRadius,  
															Vector3.forward, capsuleRadius * 8);

				// 히트된 객체가 있다면
				if (hits.Length > 0)
				{
					// 히트된 객체들을 순회한다.
					foreach (RaycastHit hit in hits)
					{
						Transform tran = hit.transform;
						if (tran.tag == "Mercenary")
						{
							AddGroup (tran);
						}
					}
				}
			}
		}
	}
	
	public void ClearCmdLine()
	{
		// Command lines are only hidden when more than one character is grouped, because a single
		// member never draws one.
		if(_grabCharTrans.Count > 1)
		{
			foreach (Transform tran in _grabCharTrans)
			{
				CharacterBehaviorController merBehavior = tran.GetComponent<CharacterBehaviorController>();
				merBehavior.CmdHide();
			}
		}
	}

	void TapSelect()
	{
		foreach(Touch mouse  in Input.touches)
		{
			// 마우스가 눌렸을경우
			if ( mouse.phase == TouchPhase.Began )
			{
				continue;
			}

			// 마우스 버튼이 위로 올라갔을 경우
			if ( mouse.phase == TouchPhase.Ended )
			{
				continue;
			}

			// 마우스 버튼이 현재 눌러진 상태라면
			if ( mouse.phase == TouchPhase.Moved )
			{
			}
		}
	}

	void SelectAllMercenary()
	{
		// The lead is skipped on the assumption that it is already grouped; the single-argument
		// AddGroup updates the helper with the flag set to false.
		for (int i = 0, loopCount = _stageManager.mercenaries.Count; i < loopCount; i++)
		{
			if (_stageManager.mercenaries[i].transform.Equals(_grabCharTran))
			{
				continue;
			}
			AddGroup(_stageManager.mercenaries[i].transform);
		}

		m_TouchHelper.AllSelect();
	}

	void SelectAllMercenary2()
	{
		for (int i = 0, loopCount = _stageManager.mercenaries.Count; i < loopCount; i++)
		{
			if (_stageManager.mercenaries[i].transform.Equals(_grabCharTran))
			{
				continue;
			}
			AddGroup(_stageManager.mercenaries[i].transform);
		}

		m_TouchHelper.AllSelect();
	}

	/// <summary>
	/// 게임씬 관제센터(GameSceneManager 등)에서 부대지정을 지시하면 작동하는 함수
	/// </summary>
	/// <param name="selectedCharacters">부대지정을 들어갈 캐릭터들의 배열</param>
	public void SelectUnitFromExternal(Transform[] selectedCharacters)
	{
		// The array must have at least one element: element 0 becomes the lead. The caller's
		// entries are nulled while the group is built.
		ClearGroup();

		int selectedCharactersLength = selectedCharacters.Length;
		_grabCharTran = selectedCharacters[0];
		for (int i = 0; i < selectedCharactersLength; i++)
		{
			AddGroup(selectedCharacters[i]);
			selectedCharacters[i] = null;
		}
		selectedCharacters = null;
	}

	private void AddGroup(Transform hitTransform)
	{
		// Does nothing while control is locked, and the touch helper is not updated in that case
		// either.
		if (!_gameSceneManager.ableToControl)
		{
			return;
		}

		// A duplicate is not added again, but the helper is still told about it. For a group [A,
		// B], adding C calls C.CmdShow(B).
		if (!_grabCharTrans.Contains(hitTransform))
		{
			_grabCharTrans.Add(hitTransform);
			CharacterBehaviorController charBehavior = hitTransform.GetComponent<CharacterBehaviorController>();
			
			charBehavior.Selected();
				if (_grabCharTrans.Count == 1)
				{
					charBehavior.SkillIconShow();
				}
				else
				{
					int index = _grabCharTrans.IndexOf(hitTransform);
					hitTransform.GetComponent<CharacterBehaviorController>().CmdShow(_grabCharTrans[index - 1]);
				}
		}

		CharacterBehaviorController selectedBehavior = hitTransform.GetComponent<CharacterBehaviorController>();
		m_TouchHelper.IDSelectOne(false, selectedBehavior.characterData.mercenaryId);
	}

	private void AddGroup(bool TouchHelpOnOff, Transform hitTransform)
	{
		// Same as the overload above, except that TouchHelpOnOff is passed through to the helper
		// instead of false.
		if (!_gameSceneManager.ableToControl)
		{
			return;
		}

		if (!_grabCharTrans.Contains(hitTransform))
		{
			_grabCharTrans.Add(hitTransform);
			CharacterBehaviorController charBehavior = hitTransform.GetComponent<CharacterBehaviorController>();
			
			charBehavior.Selected();
			if (_grabCharTrans.Count == 1)
			{
				charBehavior.SkillIconShow();
			}
			else
			{
				int index = _grabCharTrans.IndexOf(hitTransform);
				hitTransform.GetComponent<CharacterBehaviorController>().CmdShow(_grabCharTrans[index - 1]);
			}
		}

		CharacterBehaviorController selectedBehavior = hitTransform.GetComponent<CharacterBehaviorController>();
		m_TouchHelper.IDSelectOne(TouchHelpOnOff, selectedBehavior.characterData.mercenaryId);
	}

	/// <summary>
	/// 지금까지 지정된 그룹핑을 해제
	/// </summary>
	void ClearGroup()
	{
		// Unselects every member and hides its command line; _grabCharTran is left as is, so
		// callers set the lead themselves.
		foreach(Transform tran in _grabCharTrans)
		{
			CharacterBehaviorController merBehavior = tran.GetComponent<CharacterBehaviorController>();

			merBehavior.Unselected();
			merBehavior.CmdHide();
		}

		_grabCharTrans.Clear();
	}

	/// <summary>
	/// 지금까지 지정된 그룹이 입력받은 객체를 공격하게 만드는 함수
	/// </summary>
	/// <param name="target">공격 받을 대상</param>
	void GroupAttack(Transform target)
	{
		// Each member attacks the target and hides its command line.
		foreach(Transform tran in _grabCharTrans)
		{
			CharacterBehaviorController merBehavior = tran.GetComponent<CharacterBehaviorController>();
			
			merBehavior.OnAttack(target);
			merBehavior.CmdHide();
		}
	}

	/// <summary>
	/// 지금까지 지정된 그룹이 입력받은 포지션으로 움직이게 하는 함수
	/// </summary>
	/// <param name="position">그룹으로 지정된 객체들이 움직일 대상 포지션</param>
	void GroupMove(Vector3 position)
	{
		// A lone member gets a plain move order, while group members get the move with the flag
		// set to true.
		TouchPointerShow(position);

		foreach(Transform tran in _grabCharTrans)
		{
			CharacterBehaviorController merBehavior = tran.GetComponent<CharacterBehaviorController>();
			
			if (_grabCharTrans.Count == 1)
			{
				merBehavior.OnMove(position);
			}
			else
			{
				merBehavior.OnMove(position, true);
			}
			merBehavior.CmdHide();
		}
	}

	void TouchPointerShow(Vector3 position)
	{
		// Loads and instantiates the pointer prefab on every move order and parents it under the
		// object named UIContainer. Destroying it is left to TouchPointerHide.
		GameObject mouseFX = (GameObject)Instantiate((GameObject)Resources.Load("Prefab/UI/TouchPointer", typeof(GameObject)));
		mouseFX.name = "TouchPointer";
		Transform mouseFXTransform = mouseFX.transform;
		mouseFXTransform.position = position;
		mouseFXTransform.parent = GameObject.Find("UIContainer").transform;

		EasyMotion2D.SpriteAnimation touchPointerAnimation = mouseFX.GetComponent<EasyMotion2D.SpriteAnimation>();
		touchPointerAnimation.Play("TouchPointer");

		StartCoroutine(TouchPointerHide(touchPointerAnimation));
	}

	IEnumerator TouchPointerHide(EasyMotion2D.SpriteAnimation touchPointerAnimation)
	{
		// Checks every 0.1 seconds by starting a fresh coroutine, and destroys the pointer once
		// its animation has stopped.
		yield return new WaitForSeconds(0.1f);
		if (touchPointerAnimation.isPlaying)
		{
			StartCoroutine(TouchPointerHide(touchPointerAnimation));
		}
		else
		{
			Destroy(touchPointerAnimation.gameObject);
		}
	}
}
