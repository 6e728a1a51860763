/*
 * Plays a story scene chosen by StartStory. Prologue and chapter 1 and 2 endings show an
 * illustration, fade in text lines one after another through a coroutine that restarts itself, and
 * slowly darken the picture. Chapter 3 endings instead raise a clear counter, save, and hand
 * ending speech data to the scene manager's dialog. For the illustrated scenes the state moves
 * from IllustText to Report to End. Update advances it only after the CheckToSkip or
 * AutoSkipperCaller coroutines set _skippable. Awake must run first, because it finds the child
 * renderers that every later step uses.
 */
using System.Collections;
using System.Collections.Generic;

using EasyMotion2D;

using UnityEngine;

using SpriteRenderer = EasyMotion2D.SpriteRenderer;
using Sprite = EasyMotion2D.Sprite;

public class StoryTeller : MonoBehaviour
{
    private GameSceneManager _gameSceneManager;

    /// <summary>
    /// Only filled for the chapter 3 endings, from the instantiated ending speech prefab.
    /// </summary>
    private SpeechData[] _speechDataSet;

    private StoryTellerType _storyType;

    private SpriteRenderer _illustMain;

    /// <summary>
    /// Twelve slots are filled in Awake. ShowTextLineByLineRepeater uses the line index as the slot
    /// index, and HideStory fades only the first _textStrings.Length of them.
    /// </summary>
    private BitmapFontTextRenderer[] _textRenderers = null;
    private BitmapFontTextRenderer[] _textShadowRenderers = null;
    private string[] _textStrings = null;

    /// <summary>
    /// CheckToSkip and AutoSkipperCaller compare states with &gt;, so they rely on the enum's
    /// declaration order.
    /// </summary>
    private StoryTellingStateType _state;

    /// <summary>
    /// Update ignores input until a skip coroutine sets this, and each transition clears it again.
    /// </summary>
    private bool _skippable;

    private bool _isStoryEnd;
    public bool isStoryEnd { get { return this._isStoryEnd; } }

    /// <summary>
    /// Set by AutoSkipperCaller so that the next Update advances as if clicked. It is cleared as
    /// soon as Update consumes it.
    /// </summary>
    private bool _autoSkip;

    private BitmapFontTextRenderer _tabToSkip;
    private BitmapFontTextRenderer _tabToSkipShadow;

    /// <summary>
    /// Bundles the delay, target state and auto flag into one object, because the string-named
    /// StartCoroutine calls can pass only a single argument.
    /// </summary>
    private class StoryStateSkipData
    {
        public float _delay;
        public StoryTellingStateType _nextState;
        public bool _autoSkip;

        public StoryStateSkipData(float delay, StoryTellingStateType nextState, bool autoSkip)
        {
            this._delay = delay;
            this._nextState = nextState;
            this._autoSkip = autoSkip;
        }
    }

    private void Awake()
    {
        var object_Transform_StoryShow = this.transform;

        this._illustMain = object_Transform_StoryShow.Find("Illust").GetComponent<SpriteRenderer>();

        // Update has no transition for Illust, so clicks do nothing until StartStory sets
        // IllustText.
        this._state = StoryTellingStateType.Illust;
        this._gameSceneManager = Camera.main.GetComponent<GameSceneManager>();

        // 대사 연출 쪽
		_textRenderers = new BitmapFontTextRenderer[12];
		_textShadowRenderers = new BitmapFontTextRenderer[12];
        for (int i = 0; i < 12; i++)
        {
            // The D2 format pads the index, so i = 3 looks up Text_03 and its shadow Text_03_s.
            var object_BitmapFontTextRenderer_Text = object_Transform_StoryShow.Find("Text_" + i.ToString("D2"));
            var bitmapFontTextRenderer = object_BitmapFontTextRenderer_Text.GetComponent<BitmapFontTextRenderer>();
            bitmapFontTextRenderer.font = GameManager.instance.LanguageFont;
            this._textRenderers[i] = bitmapFontTextRenderer;
            // Text and shadow get the fixed depths 18 and 19, so each pair always layers the same
            // way. The skip prompt below uses the same pair.
            this._textRenderers[i].depth = 18;

            var object_BitmapFontTextRenderer_Text_s = object_Transform_StoryShow.Find("Text_" + i.ToString("D2") + "_s");
            var bitmapFontTextShadowRenderer = object_BitmapFontTextRenderer_Text_s.GetComponent<BitmapFontTextRenderer>();
            bitmapFontTextShadowRenderer.font = GameManager.instance.LanguageFont;
            _textShadowRenderers[i] = bitmapFontTextShadowRenderer;
            _textShadowRenderers[i].depth = 19;
        }

        var object_Transform_TabToSkip = object_Transform_StoryShow.Find("TabToSkip");
        var object_Transform_TabToSkipShadow = object_Transform_StoryShow.Find("TabToSkipShadow");

        this._tabToSkip = object_Transform_TabToSkip.GetComponent<BitmapFontTextRenderer>();
        this._tabToSkipShadow = object_Transform_TabToSkipShadow.GetComponent<BitmapFontTextRenderer>();


        this._tabToSkip.font = GameManager.instance.LanguageFont;
        this._tabToSkipShadow.font = GameManager.instance.LanguageFont;

        this._tabToSkip.depth = 18;
        this._tabToSkipShadow.depth = 19;
        this._tabToSkip.color = Color.yellow;

        this._tabToSkip.scaleFactor = this._tabToSkipShadow.scaleFactor = 0.8f;
        this._tabToSkip.visible = this._tabToSkipShadow.visible = false;

        // 문자열 세팅하고 편집했던 포지션으로 옮김 
        object_Transform_TabToSkip.localPosition = new Vector3(480.0f, 140.0f);
        // The shadow sits one unit right of and one unit below the prompt, matching the offsets
        // used for the text lines.
        object_Transform_TabToSkipShadow.localPosition = new Vector3(481.0f, 140.0f - 1.0f);
    }

    private void Update()
    {
        if (this._skippable)
        {
            if (Input.GetMouseButtonUp(0) || this._autoSkip)
            {
                this._autoSkip = false;

                switch (this._state)
                {
                    // No transition from Illust; the click is consumed and nothing changes.
                    case StoryTellingStateType.Illust:
                        break;
                    // HideStory fades everything out and schedules an automatic step to End, so
                    // Report is normally passed without a second click.
                    case StoryTellingStateType.IllustText:
                        this._state = StoryTellingStateType.Report;
                        this._skippable = false;

                        this.HideStory();
                        break;
                    // The end flag is set before deactivation because an inactive object stops
                    // getting Update calls.
                    case StoryTellingStateType.Report:
                        this._state = StoryTellingStateType.End;
                        this._skippable = false;

                        this._isStoryEnd = true;
                        this.gameObject.SetActiveRecursively(false);
                        break;
                }
            }
        }
    }

    // 스토리 봇물 
    private void SetStory()
    {
        // These defaults stand for the chapter 3 cases, which leave prefix empty and only change
        // the two flags.
        string prefix = string.Empty;
        int illustIndex = 0;
        bool showIllust = true;
        bool isNomalEnding = true;

        switch (this._storyType)
        {
            case StoryTellerType.Prologue:
                prefix = "PrologueStory_";
                illustIndex = 0;
                break;
            case StoryTellerType.Chapter1ED:
                prefix = "YGStory_";
                illustIndex = 1;
                break;
            case StoryTellerType.Chapter2ED:
                prefix = "GDStory_";
                illustIndex = 2;
                break;
            case StoryTellerType.Chapter3ED:
                showIllust = false;
                break;
            case StoryTellerType.Chapter3NED:
                showIllust = false;
                isNomalEnding = false;
                break;
        }

        if (showIllust)
        {
            // illustIndex selects the frame in the first sprite group: 0 for the prologue, 1 and 2
            // for the chapter 1 and 2 endings.
            SpriteAsset illustAsset = Resources.Load("SpriteAssets/" + AssetFileType.StoryAssets, typeof(SpriteAsset)) as SpriteAsset;
            Sprite sprite = illustAsset.spriteGroups[0].frames[illustIndex];

            this._illustMain.Clear();
            this._illustMain.AttachSprite(sprite);
            this._illustMain.depth = 20;

            // 각 텍스트 셋팅 
            List<string> textList = new List<string>();

            // Reads keys prefix0, prefix1 and so on until a lookup is null, empty or returns the
            // key itself, which marks it as missing. For example, if PrologueStory_0 to
            // PrologueStory_4 exist, five lines result.
            for(int i=0;; i++)  //텍스트 세팅이 특이함. 위에서부터 차례대로...
            {
                string label = prefix + i.ToString();
                string text = TextManager.GetText(label);

                if (text == null || text == string.Empty || text == label) break;

                textList.Add(text);
            }

            this._textStrings = textList.ToArray();

            this._tabToSkip.text = TextManager.GetText("StorySkip"); 
            this._tabToSkipShadow.text = TextManager.GetText("StorySkip");
        }
        else if (isNomalEnding)
        {
            // Every StartStory call with this type counts as another clear and saves the profile
            // before loading the dialog data.
            GameManager.instance.commonSaveData._scenarioClearCount++;
            GameManager.instance.SaveProfile();
            AchievementManager.instance.CheckGameClearCount();
            string soundLoadString = "GameData/EndingSpeechData";
            // Instantiates the prefab only to read the _speechData array from its EndingSpeechData
            // component.
            Transform transform = (GameObject.Instantiate(Resources.Load(soundLoadString, typeof(GameObject))) as GameObject).transform;
            EndingSpeechData data = transform.GetComponent<EndingSpeechData>();
            this._speechDataSet = data._speechData;
        }
        else
        {
            // The alternate ending keeps its own clear counter and loads a separate speech prefab.
            GameManager.instance.commonSaveData._inannaScenarioClearCount++;
            GameManager.instance.SaveProfile();
            AchievementManager.instance.CheckGameClearCount();
            string soundLoadString = "GameData/EndingSpeechData2";
            Transform transform = (GameObject.Instantiate(Resources.Load(soundLoadString, typeof(GameObject))) as GameObject).transform;
            EndingSpeechData data = transform.GetComponent<EndingSpeechData>();
            this._speechDataSet = data._speechData;
        }
    }

    // 보이기 
    public void StartStory(StoryTellerType storyType)
    {
        CRLog.Log("StartStory");
        this._storyType = storyType;

        this.SetStory();
		
		// The screen fade-in is used only for the illustrated stories. The chapter 3 dialog
		// manages its own presentation.
		if (storyType != StoryTellerType.Chapter3ED && storyType != StoryTellerType.Chapter3NED)
		{
			ImageEffect.instance.ScreenBlackOutFromDark(0.8f, 0.0f);
		}

        // Set after SetStory, so the skip coroutine later started with target Report finds a later
        // state and enables the click.
        this._state = StoryTellingStateType.IllustText;

        switch (this._storyType)
        {
            case StoryTellerType.Prologue:
                this.ShowTextLineByLine();
                break;
            case StoryTellerType.Chapter1ED:
                this.ShowTextLineByLine();
                break;
            case StoryTellerType.Chapter2ED:
                this.ShowTextLineByLine();
                break;
            case StoryTellerType.Chapter3ED:
                this.ShowSpeechDialogEnding();
                break;
            case StoryTellerType.Chapter3NED:
                this.ShowSpeechDialogEnding();
                break;
        }

        
    }

    // 대화하는 것처럼 텍스트 장면으로 
    private void ShowTextLineByLine()
    {
        // Both coroutines run side by side: text lines appear while the illustration darkens.
        this.StartCoroutine(this.ShowTextLineByLineRepeater(0));
        this.StartCoroutine(this.ChromEaterCaller());
    }

    private IEnumerator ChromEaterCaller()
    {
        // Darkening starts two seconds after the scene begins.
        yield return new WaitForSeconds(2.0f);

        this.StartCoroutine(this.ChromEaterRepeater());
    }

    /// <summary>
    /// Each run waits 0.02 s. If red is still above 0.5, it lowers blue by 0.002, copies it to
    /// green and red, and starts a fresh instance. The do-while(false) body runs once. From 1.0,
    /// reaching 0.5 takes about 250 steps, roughly five seconds plus frame time.
    /// </summary>
    private IEnumerator ChromEaterRepeater()
    {
        do
        {
            yield return new WaitForSeconds(0.02f);
            
            if (this._illustMain.color.r > 0.5f)
            {
                this._illustMain.color.r = this._illustMain.color.g = this._illustMain.color.b -= 0.002f;
                this.StartCoroutine(this.ChromEaterRepeater());
            }
        } while (false);
    }

    // 보임! 
    private IEnumerator ShowTextLineByLineRepeater(int index)
    {
        // Lines appear 1.6 s apart, because each instance waits before showing its line.
        yield return new WaitForSeconds(1.6f);

        // Spreads the lines over 320 units with integer division, so _textStrings must be
        // non-empty here. With 4 lines the gap is 80, giving y values of 480, 400, 320 and 240.
        int gap = 320 / this._textStrings.Length;

        if (index < this._textStrings.Length)
        {
            var textRenderer = this._textRenderers[index];
            // Alpha starts at zero so the FadeIn that follows brings the line up from invisible.
            textRenderer.color.a = 0;
            textRenderer.transform.position = new Vector3(480.0f, 160.0f + (320 - index * gap));
            textRenderer.text = this._textStrings[index];

            var textShadowRenderer = this._textShadowRenderers[index];
            textShadowRenderer.color.a = 0;
            textShadowRenderer.transform.position = new Vector3(481.0f, 160.0f - 1.0f + (320 - index * gap));
            textShadowRenderer.text = this._textStrings[index];

            var textFadeData = new IEFadeData(ImageObjectType.Text, null, textRenderer, 0.8f, 1.0f, 0.0f, true, false);
            ImageEffect.instance.FadeIn(textFadeData);

            var shadowFadeData = new IEFadeData(ImageObjectType.Text, null, textShadowRenderer, 0.8f, 1.0f, 0.0f, true, false);
            ImageEffect.instance.FadeIn(shadowFadeData);

            index += 1;
            // Starts a new instance for the next line and lets this one end, so only one line
            // timer runs at a time.
            this.StartCoroutine(this.ShowTextLineByLineRepeater(index));
        }
        else
        {
            // After the last line there is one more pause, then the skip prompt starts blinking.
            yield return new WaitForSeconds(1.6f);
            
            var skipInoutData = new IEFadeInOutData(ImageObjectType.Text, null, this._tabToSkip, 0.02f, 0.02f, 1.0f, 0.6f, true);
            var skipShadowInoutData = new IEFadeInOutData(ImageObjectType.Text, null, this._tabToSkipShadow, 0.02f, 0.02f, 1.0f, 0.6f, true);
            ImageEffect.instance.FadeInOut(skipInoutData);
            ImageEffect.instance.FadeInOut(skipShadowInoutData);

            this._tabToSkip.visible = true;
            this._tabToSkipShadow.visible = true;

            // Started by name so AutoSkipperCaller can stop it by name. A zero delay with target
            // Report enables the click right away.
            this.StartCoroutine("CheckToSkip", new StoryStateSkipData(0.0f, StoryTellingStateType.Report, false));
        }
    }

    // 대사 시퀀스 시작시키궈~ 
    private void ShowSpeechDialogEnding()
    {
        // Hands the speech set to GameSceneManager.
        this._gameSceneManager.StartDialogFromExternal(this._speechDataSet);
    }

    // 다음 스테이트로 변경 될지도 
    private IEnumerator CheckToSkip(StoryStateSkipData data)
    {
        // The auto path defers to AutoSkipperCaller. The manual path waits and enables clicking
        // only if the target state is still ahead of the current one, so a late call for a passed
        // state does nothing.
        if (data._autoSkip)
        {
            this.StartCoroutine("AutoSkipperCaller", data);
        }
        else
        {
            yield return new WaitForSeconds(data._delay);

            if (data._nextState > _state)
            {
                this._skippable = true;
            }
        }
    }

    // 다음 스테이트로 변경 될지도22
    private IEnumerator AutoSkipperCaller(StoryStateSkipData data)
    {
        yield return new WaitForSeconds(data._delay);

        if (data._nextState > _state)
        {
            // Stops every coroutine started under these names, including this one.
            this.StopCoroutine("CheckToSkip");
            this.StopCoroutine("AutoSkipperCaller");

            this._skippable = true;
            // With both flags set, the next Update advances without any click.
            this._autoSkip = true;
        }
    }

    /// <summary>
    /// Called from Update when leaving IllustText, and the state is already Report at that point.
    /// </summary>
    public void HideStory()
    {
        ImageEffect.instance.ScreenBlackOut(0.2f, 1.0f);

        this._tabToSkip.visible = false;
        this._tabToSkipShadow.visible = false;

        var fadeData = new IEFadeData(ImageObjectType.Sprite, this._illustMain, null, 0.4f, 0.0f, 0.4f, false, true);
        ImageEffect.instance.FadeOut(fadeData);

        // Fades only the slots that were given text.
        int limit = this._textStrings.Length;
        for (int i = 0; i < limit; ++i)
        {
            if (this._textRenderers[i] != null)
            {
                var textFadeData = new IEFadeData(ImageObjectType.Text, null, this._textRenderers[i], 0.4f, 0.0f, 0.0f, true, true);
                ImageEffect.instance.FadeOut(textFadeData);
            }

            if (this._textShadowRenderers[i] != null)
            {
                var shadowFadeData = new IEFadeData(ImageObjectType.Text, null, this._textShadowRenderers[i], 0.4f, 0.0f, 0.0f, true, true);
                ImageEffect.instance.FadeOut(shadowFadeData);
            }
        }

        // Waits 0.4 s, matching the 0.4 s fades, then auto-advances. Since End is later than
        // Report, this always fires unless the state changed meanwhile.
        this.StartCoroutine("CheckToSkip", new StoryStateSkipData(0.4f, StoryTellingStateType.End, true));
    }

    /// <summary>
    /// The order here is what the &gt; comparisons in the skip coroutines depend on.
    /// </summary>
    private enum StoryTellingStateType
    {
        Illust,
        IllustText,
        Report,
        End
    }

    private void OnDestroy()
    {
        this.ReleaseSelf();
    }

    /// <summary>
    /// Each field is null-checked before release and nulled after, so calling this again from
    /// OnDestroy does nothing further.
    /// </summary>
    public void ReleaseSelf()
    {
        this._gameSceneManager = null;

        if (this._speechDataSet != null)
        {
            for (int i = this._speechDataSet.Length, j = 0; j < i; j++)
            {
                if (this._speechDataSet[j] != null)
                {
                    this._speechDataSet[j].ReleaseSelf();
                    this._speechDataSet[j] = null;
                }
            }

            this._speechDataSet = null;
        }

        if (this._illustMain != null)
        {
            this._illustMain.Clear();
            this._illustMain = null;
        }

        // 대사 연출 쪽
        if (this._textRenderers != null)
        {
            for (int i = this._textRenderers.Length, j = 0; j < i; j++)
            {
                if (this._textRenderers[j] != null)
                {
                    this._textRenderers[j].Clear();
                    this._textRenderers[j] = null;
                }
            }

            this._textRenderers = null;
        }

        if (_textShadowRenderers != null)
        {
            for(int i=0, limit= _textShadowRenderers.Length; i < limit; ++i)
            {
                if (_textShadowRenderers[i] != null)
                {
                    _textShadowRenderers[i].Clear();
                    _textShadowRenderers[i] = null;
                }
            }
            _textShadowRenderers = null;
        }

        if(_textStrings != null)
        {
            for(int i=0, limit=_textStrings.Length; i < limit; ++i)
            {
                _textStrings[i] = null;
            }
            _textStrings = null;
        }

        if (this._tabToSkip != null)
        {
            this._tabToSkip.Clear();
            this._tabToSkip = null;
        }

        if(_tabToSkipShadow != null)
        {
            _tabToSkipShadow.Clear();
            _tabToSkipShadow = null;
        }
    }
}
