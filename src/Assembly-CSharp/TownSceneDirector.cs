/*
 * Plays the town's scripted speech: on the first visit to the street it scrolls the camera across
 * the street and then loads speech data. That data is the pending event direction data handed over
 * by the game manager plus per-building intro and greeting speech copied from a prefab. It picks
 * what the current building should say and steps through it page by page as touches end. Awake
 * must run before Start, and SetSpeechData must run before PlaySpeechData. Played events are
 * nulled out of _eventSpeechData and counted off _numOfRequiredEvent, which decides whether the
 * mission clears when a dialog ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TownSceneDirector : MonoBehaviour, ITouchInterface
{
    private GameManager _gameManager;
    private CameraUtil _cameraUtil;
    private CommonTouchInterface _commonTouchInterface;

    /// <summary>
    /// Pending town events taken from the game manager. A slot becomes null once its event has
    /// played, so later lookups skip it.
    /// </summary>
    private StageDirectionData[] _eventSpeechData;
    /// <summary>
    /// Intro and greeting speech for each building, copied from the BuildingSpeechData prefab in
    /// SetSpeechData.
    /// </summary>
    private BuildingSpeechDataCopy _buildingSpeechData;
    /// <summary>
    /// Speech shown by AbleToLeaveTown when required events still block leaving.
    /// </summary>
    private SpeechData _blockSpeechData;
    private TownSceneController _townSceneController;

    /// <summary>
    /// Page count of _currentSpeechData, and the index of the page now on screen; the dialog ends
    /// when the index reaches the count.
    /// </summary>
    private int _totalDialogPage;
    private int _currentDialogPage;
    private SpeechDialog _speechDialog;
    private SpeechData[] _currentSpeechData;
    /// <summary>
    /// Required events not yet played: incremented once per required entry when data is loaded and
    /// decremented as each required event plays. When a dialog ends with this at zero or below,
    /// MisunClear is called.
    /// </summary>
    private int _numOfRequiredEvent;
    private bool _isRunningDialogPending;
    /// <summary>
    /// Achievement flags set while speech plays and logged in SpeechDialogGone, where Good Day
    /// takes precedence and only one is logged.
    /// </summary>
    private bool _achieve_goodDay;
    private bool _achieve_cureAriana;

    private DefaultFlicker _defaultFlicker;

    private Transform _camTransform;

    private void OnDestroy()
    {
        ReleaseSelf();
    }

    /// <summary>
    /// Releases every owned object and drops cached singletons; runs from OnDestroy. Array slots
    /// are released and nulled one by one before the array reference itself is dropped.
    /// </summary>
    public void ReleaseSelf()
    {
        _gameManager = null;
        _commonTouchInterface = null;
        _cameraUtil = null;

        if (_eventSpeechData != null)
        {
            for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
            {
                if (_eventSpeechData[i] != null)
                {
                    _eventSpeechData[i].ReleaseSelf();
                    _eventSpeechData[i] = null;
                }
            }
            _eventSpeechData = null;
        }

        if (_buildingSpeechData != null)
        {
            _buildingSpeechData.ReleaseSelf();
        }

        if (_townSceneController != null)
        {
            _townSceneController.ReleaseSelf();
            _townSceneController = null;
        }

        if (_speechDialog != null)
        {
            _speechDialog.ReleaseSelf();
            _speechDialog = null;
        }

        if (_currentSpeechData != null)
        {
            for (int i = 0, length = _currentSpeechData.Length; i < length; i++)
            {
                if (_currentSpeechData[i] != null)
                {
                    _currentSpeechData[i].ReleaseSelf();
                    _currentSpeechData[i] = null;
                }
            }
            _currentSpeechData = null;
        }

        if (_defaultFlicker != null)
        {
            _defaultFlicker.ReleaseSelf();
            _defaultFlicker = null;
        }

        _camTransform = null;
    }

    /// <summary>
    /// Reports the scene transition as finished and caches collaborators. TownSceneController and
    /// DefaultFlicker must sit on the main camera, since later methods mostly use them without null
    /// checks.
    /// </summary>
    void Awake()
    {
        _gameManager = GameManager.instance;
        _gameManager.DidFinishedSceneTransition();

        _townSceneController = Camera.main.GetComponent<TownSceneController>();
        _defaultFlicker = Camera.main.GetComponent<DefaultFlicker>();

        _cameraUtil = CameraUtil.instance;
        _commonTouchInterface = _cameraUtil.commonTouchInterface;
    }

    void Start()
    {
        // The street scroll plays once per profile and only when entering the street area. The
        // flag is set before scrolling starts, so it cannot repeat on a later entry.
        if (!_gameManager.currentProfile._onceScrollingTownStreet && _gameManager.townSceneArea == BuildingType.Street)
        {
            _gameManager.currentProfile._onceScrollingTownStreet = true;
            _townSceneController.BlackOut(0.4f);
            TownScrollViewer();
        }
        else
        {
            EndScrollViewer();
        }
    }

    /// <summary>
    /// Reached either directly from Start or after the street scroll finishes. Speech data is
    /// loaded here, so it always exists before PlaySpeechData runs.
    /// </summary>
    private void EndScrollViewer()
    {
        GameManager.instance.ReadyToReceiveTouch();
        // *** Set speech data. ***
        SetSpeechData();

        // With neither events nor building speech there is nothing to say, so control goes
        // straight to the controller.
        if (_eventSpeechData == null && _buildingSpeechData == null)
        {
            if (_townSceneController != null)
            {
                _townSceneController.DirectionPass();
            }
        }
        else
        {
            // Speech only plays automatically in the street area; in other areas this method
            // returns without playing anything.
            if (_gameManager.townSceneArea != BuildingType.Street)
            {
                return;
            }

            GameManager.instance.ReadyToReceiveTouch();

            // Building signs are hidden while speech plays.
            _townSceneController.BuildingSignTurn(false);
            PlaySpeechData();
        }
    }

    // *** Town Scroll Viewer ***
    private void TownScrollViewer()
    {
        // The back button is disabled for the scroll, and the camera is placed at x = 1440 to
        // start.
        _townSceneController.BackButtonController(false);

        _camTransform = Camera.main.transform;
        Vector3 newxy = _camTransform.position;
        newxy.x = 1440f;
        _camTransform.position = newxy;
        StartCoroutine(TownScrolling());
    }

    /// <summary>
    /// Moves the camera 4 units left per step, starting a fresh coroutine for each step instead of
    /// looping. From 1440 down to 480 that takes (1440 - 480) / 4 = 240 steps; at exactly 480 the
    /// test fails and the scroll ends.
    /// </summary>
    private IEnumerator TownScrolling()
    {
        yield return new WaitForSeconds(0f);

        Vector3 camPosition = _camTransform.position;

        if (camPosition.x > 480f)
        {
            camPosition.x -= 4f;
            _camTransform.position = camPosition;
            StartCoroutine(TownScrolling());
        }
        else
        {
            // After a 0.4 second pause, x is snapped to exactly 480 so the view ends in the same
            // place even if a step overshot.
            yield return new WaitForSeconds(0.4f);
            camPosition.x = 480f;
            _camTransform.position = camPosition;
            EndScrollViewer();
        }
    }

    /// <summary>
    /// Takes the game manager's pending direction data and clears it there, so those events are
    /// handed to the town only once.
    /// </summary>
    private void SetSpeechData()
    {
        if (_gameManager.townDirectionData != null)
        {
            _eventSpeechData = _gameManager.townDirectionData;

            if (_eventSpeechData != null)
            {
                CalculateRequiredEventNumber();
            }

            _blockSpeechData = _gameManager.blockSpeechData;

            // The owner-missing state is passed to the controller only when fresh direction data
            // arrives.
            _townSceneController.SetOwnerMissing(_gameManager.ownerMissingArray);
            _gameManager.townDirectionData = null;
        }

        // BuildingSpeechData Prefab 에서 각 건물별 SpeechData를 꺼내 쓴다
        GameObject obj = Instantiate(Resources.Load("GameData/BuildingSpeechData", typeof(GameObject))) as GameObject;

        if (obj != null)
        {
            // The prefab instance only exists long enough for its data to be copied, then it is
            // destroyed.
            BuildingSpeechData objBuildingSpeechData = obj.GetComponent<BuildingSpeechData>();
            _buildingSpeechData = new BuildingSpeechDataCopy(objBuildingSpeechData);

            Destroy(obj);
        }
    }

    /// <summary>
    /// Adds to the existing count without resetting it; in this class it runs once, on the pass
    /// that takes fresh direction data.
    /// </summary>
    private void CalculateRequiredEventNumber()
    {
        for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
        {
            if (_eventSpeechData[i]._isRequired == true)
            {
                _numOfRequiredEvent++;
            }
        }
    }

    /// <summary>
    /// Returns false and starts the block speech if any unplayed required event is in a building
    /// other than the street. If either the block speech or the event data is missing, leaving is
    /// always allowed.
    /// </summary>
    public bool AbleToLeaveTown()
    {
        if (_blockSpeechData != null && _eventSpeechData != null)
        {
            for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
            {
                StageDirectionData data = _eventSpeechData[i];
                if (data != null && data._isRequired && data._area != BuildingType.Street)
                {
                    BlockSpeechStart(_blockSpeechData);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// True if any unplayed event, required or not, targets the given building.
    /// </summary>
    public bool IsHaveEvent(BuildingType buildingType) // 이벤트 발생 여부
    {
        if (_eventSpeechData != null)
        {
            for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
            {
                StageDirectionData data = _eventSpeechData[i];
                if (data != null && data._area == buildingType)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Wraps a single speech as a one-page dialog and registers for touches so the player can
    /// dismiss it.
    /// </summary>
    public void BlockSpeechStart(SpeechData blockSpeech)
    {
        _townSceneController.BuildingSignTurn(false);
        _defaultFlicker.StopFlicking();

        _currentSpeechData = new SpeechData[1];
        _currentSpeechData[0] = blockSpeech;
        _currentDialogPage = 0;
        _totalDialogPage = _currentSpeechData.Length;
        _commonTouchInterface.AddListener(this);
        StartDialog();
    }

    /// <summary>
    /// Builds five flags indexed by EventBuildings and lights icons for buildings holding a
    /// required, non-street event that passes the priority check. For example, a required Forge
    /// event whose priority no other required event undercuts sets the Forge slot and its icon.
    /// </summary>
    public void SetRequiredEventIcon()
    {
        bool[] buildingBoolArray = new bool[5];

        if (_eventSpeechData != null)
        {
            for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
            {
                StageDirectionData data = _eventSpeechData[i];
                if (data != null && data._isRequired && data._area != BuildingType.Street && DirectionDataPriorityCheck(data))
                {
                    _townSceneController.EventIconTurnOn(data._area);

                    EventBuildings building = EventBuildings.None;

                    switch (data._area)
                    {
                        case BuildingType.Barrack: building = EventBuildings.Barrack; break;
                        case BuildingType.Forge: building = EventBuildings.Forge; break;
                        case BuildingType.HallOfFame: building = EventBuildings.HallOfFame; break;
                        case BuildingType.Pub: building = EventBuildings.Pub; break;
                        case BuildingType.BlackMarket: building = EventBuildings.BlackMarket; break;
                    }

                    buildingBoolArray[(int)building] = true;
                }
            }
        }

        _townSceneController.SetEventIndicator(buildingBoolArray);
    }

    /// <summary>
    /// Chooses what the current building says. The first choice is an unplayed event that passes
    /// the priority check. Otherwise a one-time intro plays, or failing that a random greeting.
    /// Whatever is chosen is shown as a dialog; if nothing is found, control passes back to the
    /// controller.
    /// </summary>
    public void PlaySpeechData()
    {
        _currentSpeechData = null;

        StageDirectionData data = GetBuildingDirectionData(_townSceneController.currentBuilding);
        if (data != null && DirectionDataPriorityCheck(data))
        {
            // The event is removed before playing so it cannot replay on a later visit. A required
            // event also lowers the outstanding count.
            RemoveBuildingDirectionData(data);
            _currentSpeechData = data._SpeechData;
            if (data._isRequired)
            {
                _numOfRequiredEvent--;
            }

            // Cure Ariana is earned only by an event in the Barrack whose speech includes Ariana.
            if (_townSceneController.currentBuilding == BuildingType.Barrack &&
                _gameManager.CheckSpeechDataIncludeSomeone(_currentSpeechData, IllustAssetGroupType.Ariana))
            {
                _achieve_cureAriana = true;
            }
        }

        if (_currentSpeechData == null)
        {
            BuildingType building = _townSceneController.currentBuilding;
            bool isIntroShown = false;

            // Each building's intro flag is read and then set in the same step, so the intro is
            // offered exactly once per profile.
            switch (building)
            {
                case BuildingType.Barrack:
                    isIntroShown = !_gameManager.currentProfile._onceMsgShowBarrack;
                    _gameManager.currentProfile._onceMsgShowBarrack = true;
                    break;
                case BuildingType.Forge:
                    isIntroShown = !_gameManager.currentProfile._onceMsgShowForge;
                    _gameManager.currentProfile._onceMsgShowForge = true;
                    break;
                case BuildingType.HallOfFame:
                    isIntroShown = !_gameManager.currentProfile._onceMsgShowHallOfFame;
                    _gameManager.currentProfile._onceMsgShowHallOfFame = true;
                    break;
                case BuildingType.Pub:
                    isIntroShown = !_gameManager.currentProfile._onceMsgShowPub;
                    _gameManager.currentProfile._onceMsgShowPub = true;
                    break;
                case BuildingType.BlackMarket:
                    isIntroShown = !_gameManager.currentProfile._onceMsgShowBlackMarket;
                    _gameManager.currentProfile._onceMsgShowBlackMarket = true;
                    break;
            }

            // Logged whenever all five intro flags are set at this point, meaning every building
            // has been visited.
            if (_gameManager.currentProfile._onceMsgShowBarrack &&
                _gameManager.currentProfile._onceMsgShowForge &&
                _gameManager.currentProfile._onceMsgShowHallOfFame &&
                _gameManager.currentProfile._onceMsgShowPub &&
                _gameManager.currentProfile._onceMsgShowBlackMarket)
            { // 최초의 방문자
                CRLog.Log("NEW ACHIEVEMENT [Wanderer]");
            }

            if (isIntroShown)
            {
                _currentSpeechData = GetBuildingIntroData(building);
                if (_currentSpeechData != null)
                {
                    // An empty intro array counts as no intro, so the code falls through to a
                    // greeting. The profile is still saved because the flag has already changed.
                    if (_currentSpeechData.Length < 1)
                    {
                        _currentSpeechData = null;
                    }

                    _gameManager.SaveProfile();
                }
            }

            if (_currentSpeechData == null)
            {
                SpeechDataArray[] speechDataArray = GetBuildingGreetingData(building);
                if (speechDataArray != null)
                {
                    int maxValue = speechDataArray.Length;
                    // Random.Range with ints excludes the upper bound, so the index runs from 0 to
                    // Length - 1.
                    int rndValue = Random.Range(0, maxValue);

                    if (speechDataArray[rndValue] != null)
                    {
                        _currentSpeechData = speechDataArray[rndValue]._speechs;
                    }
                    else
                    {
                        CRLog.Log("speechDataArray[" + rndValue + "] has null");
                    }
                }
            }

            // The screen dims only for intro or greeting speech, never for event speech.
            _townSceneController.BlackOut(0.2f);
        }

        if (_currentSpeechData != null)
        {
            _currentDialogPage = 0;
            _totalDialogPage = _currentSpeechData.Length;
            _commonTouchInterface.AddListener(this);
            StartDialog();
        }
        else
        {
            _townSceneController.DirectionPass();
        }
    }

    private SpeechData[] GetBuildingIntroData(BuildingType type)
    {
        if (_buildingSpeechData == null)
            return null;

        switch (type)
        {
            case BuildingType.Street:
                return null;
            case BuildingType.Barrack:
                return _buildingSpeechData._barrackIntro;
            case BuildingType.Forge:
                return _buildingSpeechData._forgeIntro;
            case BuildingType.HallOfFame:
                return _buildingSpeechData._hallOfFameIntro;
            case BuildingType.Pub:
                return _buildingSpeechData._pubIntro;
            case BuildingType.BlackMarket:
                return _buildingSpeechData._blackMarketIntro;
            default:
                return null;
        }
    }

    private SpeechDataArray[] GetBuildingGreetingData(BuildingType type)
    {
        if (_buildingSpeechData == null)
            return null;

        switch (type)
        {
            case BuildingType.Street:
                return null;
            case BuildingType.Barrack:
                return _buildingSpeechData._barrackGreetings;
            case BuildingType.Forge:
                return _buildingSpeechData._forgeGreetings;
            case BuildingType.HallOfFame:
                return _buildingSpeechData._hallOfFameGreetings;
            case BuildingType.Pub:
                return _buildingSpeechData._pubGreetings;
            case BuildingType.BlackMarket:
                return _buildingSpeechData._blackMarketGreetings;
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the first unplayed event for the building in array order; any later events for the
    /// same building wait for later visits.
    /// </summary>
    private StageDirectionData GetBuildingDirectionData(BuildingType type)
    {
        if (_eventSpeechData == null)
            return null;

        for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
        {
            if (_eventSpeechData[i] != null && _eventSpeechData[i]._area == type)
            {
                return _eventSpeechData[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Nulls the slot holding this exact instance, compared by reference, and leaves the array
    /// length unchanged.
    /// </summary>
    private void RemoveBuildingDirectionData(StageDirectionData data)
    {
        if (_eventSpeechData == null)
            return;

        for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
        {
            if (_eventSpeechData[i] != null && _eventSpeechData[i] == data)
            {
                _eventSpeechData[i] = null;
                break;
            }
        }
    }

    /// <summary>
    /// A lower _priority value goes first. The event passes unless some unplayed required event has
    /// a strictly smaller value. For example, with required priorities 1 and 2 pending, the
    /// priority 2 event is held back; ties and non-required events never block.
    /// </summary>
    private bool DirectionDataPriorityCheck(StageDirectionData stageDirectionData)
    {
        if (_eventSpeechData == null)
            return false;

        for (int i = 0, length = _eventSpeechData.Length; i < length; i++)
        {
            if (_eventSpeechData[i] != null && _eventSpeechData[i]._isRequired && _eventSpeechData[i]._priority < stageDirectionData._priority)
            {
                return false;
            }
        }

        return true;
    }

    private SpeechDialog MakeSpeechDialog(SpeechDialogType type, SpeechData speechData, float width, Color bgColor, float startAlpha)
    {
        // Centres the dialog horizontally: with a fixed screen width of 1024 and width 940, x =
        // (1024 - 940) * 0.5 = 42. The dialog height is 128, placed at the top.
        float initX = (CameraUtil.instance.fixedScreenWidth - width) * 0.5f;
        SpeechDialog dialog = new SpeechDialog(type, speechData, new Rect(initX, 0.0f, width, 128.0f), bgColor, startAlpha);
        return dialog;
    }

    private void StartDialog()
    {
        _defaultFlicker.StopFlicking();

        // Good Day is earned when any speech shown includes Angela.
        if (_gameManager.CheckSpeechDataIncludeSomeone(_currentSpeechData, IllustAssetGroupType.Angela))
        {
            _achieve_goodDay = true;
        }

        SpeechData speechData = _currentSpeechData[_currentDialogPage];

        // The dialog is created once and afterwards reactivated, faded in and refilled for each
        // new conversation.
        if (_speechDialog == null)
        {
            _speechDialog = MakeSpeechDialog(SpeechDialogType.BattleSpeech, speechData, 940.0f, new Color(0.16f, 0.12f, 0.10f, 1.0f), 1.0f);
        }
        else
        {
            _speechDialog.selfTransform.gameObject.SetActiveRecursively(true);
            _speechDialog.ForceFadeIn();
            _speechDialog.SetSpeechData(speechData);
        }

        // A screen-fade page with a destination of zero or less shows nothing to read, so it is
        // skipped immediately.
        if (speechData._type == DRSpeechType.ScreenFade && speechData._destValue <= 0.0f)
        {
            StepUpDialog();
        }
    }

    /// <summary>
    /// Advances on each touch. Input is ignored while void text runs, and remaining text on the
    /// current page is pushed before moving on. After the last page the dialog closes.
    /// </summary>
    private void StepUpDialog()
    {
        if (_speechDialog == null)
        {
            return;
        }

        if (_speechDialog.isRunningVoidText)
            return;

        if (_speechDialog.IsTextRemain())
        {
            _speechDialog.PushText();
        }
        else
        {
            ++_currentDialogPage;

            if (_currentDialogPage >= _totalDialogPage)
            {
                SpeechDialogGone();
            }
            else
            {
                SpeechData speechData = null;
                speechData = _currentSpeechData[_currentDialogPage];
                // A null page leaves the dialog on its previous page without advancing further. A
                // screen-fade page advances immediately by recursion, so consecutive fades are
                // passed in a single call.
                if (speechData != null)
                {
                    _speechDialog.PageTo(speechData);
                    if (speechData._type == DRSpeechType.ScreenFade)
                    {
                        StepUpDialog();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes the dialog and unregisters from touches. The mission clears once no required events
    /// remain.
    /// </summary>
    private void SpeechDialogGone()
    {
        if (_achieve_goodDay)
        {
            CRLog.Log("NEW ACHIEVEMENT [Good Day]");
        }
        else if (_achieve_cureAriana)
        {
            CRLog.Log("NEW ACHIEVEMENT [Cure Ariana]");
        }

        if (_speechDialog != null)
        {
            _currentSpeechData = null;
            _speechDialog.Deactivate();
            _commonTouchInterface.RemoveListener(this);

            if (_numOfRequiredEvent <= 0)
            {
                _gameManager.MisunClear();
            }

            // prologue play end
            if (_gameManager.currentGameStage != null && _gameManager.currentGameStage.isPrologue)
            {
                _gameManager.currentProfile._isProloguePlayed = ProlougeState.DirectionComplete;
                _gameManager.SaveProfile();
                // 프롤로그 종료뒤 타운으로 나갈 경우 YG지역 바로 진입 조검으로 Stage Select Scene으로 이동 한다.
                GameManager.instance.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, false, StageSelectAreaType.YGArea));
            }
            else
            {
                _townSceneController.DirectionPass();
            }
        }
    }

    /// <summary>
    /// Only the end of a touch advances the dialog, so one tap moves exactly one step.
    /// </summary>
    public void PressedButton(Vector3 position, TouchState state, Transform transform)
    {
        if (state == TouchState.End)
        {
            if (_speechDialog != null)
            {
                StepUpDialog();
            }
        }
    }
}
