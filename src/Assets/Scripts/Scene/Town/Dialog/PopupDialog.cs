/*
 * Builds and runs a framed modal popup with a title, up to three description texts, an optional
 * gold or sefirah icon, and either a single confirm button or a Yes/No pair, chosen by the
 * PopupDialogType given at construction. The constructor lays out every sprite and text relative
 * to the rect. It also puts box colliders on the button sprites and registers the dialog with the
 * shared touch interface, which then feeds touches into PressedButton. SetText fills and
 * repositions the texts, and SetActivate shows or hides the object and turns touch handling on or
 * off. A release on a button goes to a TownSceneController if one was set, otherwise to a
 * BuildingController, or, while the GameManager reports an exit pause, it quits or saves directly.
 */
using UnityEngine;
using EasyMotion2D;

public class PopupDialog : FrameDialog, ITouchInterface
{
    // Buttons
    private Transform _buttonNormalTransform_0;
    private SpriteRenderer _buttonNormalRenderer_0;
    private SpriteRenderer _buttonSelectRenderer_0;

    private Transform _buttonNormalTransform_1;
    private SpriteRenderer _buttonNormalRenderer_1;
    private SpriteRenderer _buttonSelectRenderer_1;

    // Flags
    private bool _isTouchable       = false;
    private bool _isActive          = false;

    // Private
    private bool _touchStart        = false;

    // Controllers
    private BuildingController _buildingController      = null;
    private TownSceneController _townSceneController    = null;
    private GameManager _gameManager                    = null;

    // Texts
    private SpriteRenderer _goldIconRenderer    = null;
    private SpriteRenderer _sefirahIconRenderer = null;

    private Transform _desc0Transform   = null;
    private Transform _desc1Transform   = null;

    private BitmapFontTextRenderer _titleRenderer      = null;
    private BitmapFontTextRenderer _desc0Renderer      = null;
    private BitmapFontTextRenderer _desc1Renderer      = null;
    private BitmapFontTextRenderer _desc2Renderer      = null;
    private BitmapFontTextRenderer _button0Renderer    = null;
    private BitmapFontTextRenderer _button1Renderer    = null;

    // Parameters
    private PopupDialogType _type;

    // Positions for desc text movement
    private Vector3 _desc0Position_org;
    private Vector3 _desc0Position_center;
    private Vector3 _desc1Position_org;
    private Vector3 _desc1Position_center;

    /// <summary>
    /// All positions are local offsets from the rect's corner. For a 600x400 rect the center is
    /// (300, 200), the title line is at 400 - 24 - 48 = 328 and the title text at 360. Desc0 is at
    /// 248, or 216 when centered, and desc1 is at 184.
    /// </summary>
    public PopupDialog(Rect rect, PopupDialogType type, Transform parent)
        : base (FrameType.BuildingPopup, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
    {
        // Initialize self transform.
        _selfTransform.name         = "PopupDialog " + type.ToString();
        _selfTransform.localPosition= new Vector3(rect.x, rect.y);

        _type                           = type;

        float center_x                  = rect.width * 0.5f;
        float center_y                  = rect.height * 0.5f;

        // wingTab is each wing's inset from the side edges, wingBottom its drop from the top edge,
        // and titleGap the further drop down to the title line.
        float wingTab                   = 24.0f;
        float wingBottom                = 24.0f;
        float titleGap                  = 48.0f;

        CRSprite wingLeft               = new CRSprite(new Vector3(wingTab, rect.height - wingBottom), UISettingValues.BDPopUpWing, "WingLeft", _selfTransform);
        AddImage(wingLeft.render);

        CRSprite wingRight              = new CRSprite(new Vector3(rect.width - wingTab, rect.height - wingBottom), UISettingValues.BDPopUpWing, "WingRight", _selfTransform);
        AddImage(wingRight.render);
        // The right wing reuses the left wing's sprite; anchoring it top-right and setting the x
        // scale to -1 mirrors it against the left one.
        wingRight.render.anchor         = SpriteRendererAnchor.TopRight;
        Vector3 rewriteScale            = new Vector3(-1.0f, 1.0f, 1.0f);
        wingRight.selfTransform.localScale = rewriteScale;

        float titleLine_y               = rect.height - wingBottom - titleGap;
        CRSprite titleLine              = new CRSprite(new Vector3(center_x, titleLine_y), UISettingValues.BDPopUpWingLine, "WingLine", _selfTransform);
        AddImage(titleLine.render);

        // The title text sits 32 above the title line. Desc0 starts 48 above the vertical center
        // and desc1 16 below it.
        float title_text_y              = titleLine_y + 32.0f;
        float desc0_y_org               = center_y + 48.0f;
        float desc1_y                   = center_y - 16.0f;

        _desc0Position_org              = new Vector3(center_x, desc0_y_org, 0.0f);
        _desc0Position_center           = new Vector3(center_x, center_y + 16.0f, 0.0f);

        CRText title                    = new CRText(true, new Vector3(center_x, title_text_y, 0.0f), string.Empty, "NanumMyungjo", 30.0f, Color.white, 1, SpriteRendererAnchor.TopCenter, _selfTransform);
        AddText(_titleRenderer          = title.render);

        CRText desc0                    = new CRText(true, _desc0Position_org, string.Empty, "NanumMyungjo", 28.0f, Color.white, 1, SpriteRendererAnchor.TopCenter, _selfTransform);
        AddText(_desc0Renderer          = desc0.render);
        _desc0Transform                 = desc0.selfTransform;

        // The original desc1 spot is 12 left of center because, in the priced row, desc1 is
        // right-anchored ahead of an icon at center + 24 and of desc2, which starts at center +
        // 48.
        _desc1Position_org              = new Vector3(center_x - 12.0f, desc1_y, 0.0f);
        _desc1Position_center           = new Vector3(center_x, desc1_y, 0.0f);

        // An OK dialog gets only a centered desc1, so desc2 and both icon fields stay null. Every
        // other type builds the amount row: a right-anchored desc1, the two stacked icons and a
        // left-anchored desc2.
        if (type == PopupDialogType.OK)
        {
            CRText desc1                = new CRText(true, _desc1Position_center, string.Empty, "NanumMyungjo", 26.0f, Color.white, 1, SpriteRendererAnchor.TopCenter, _selfTransform);
            AddText(_desc1Renderer      = desc1.render);
            _desc1Transform             = desc1.selfTransform;
        }
        else
        {
            CRText desc1                = new CRText(true, _desc1Position_org, string.Empty, "NanumMyungjo", 26.0f, Color.white, 1, SpriteRendererAnchor.TopRight, _selfTransform);
            CRText desc2                = new CRText(true, new Vector3(center_x + 48.0f, desc1_y, 0.0f), string.Empty, "NanumMyungjo", 26.0f, Color.white, 1, SpriteRendererAnchor.TopLeft, _selfTransform);

            CRSprite goldIcon           = new CRSprite(new Vector3(center_x + 24.0f, desc1_y - 10.0f, 0.0f), UISettingValues.goldIconData, "GoldIcon", _selfTransform);
            AddImage(_goldIconRenderer  = goldIcon.render);
            _goldIconRenderer.depth     = 2;

            CRSprite sefirahIcon        = new CRSprite(new Vector3(center_x + 24.0f, desc1_y - 10.0f, 0.0f), UISettingValues.sefirahIconData, "SefirahIcon", _selfTransform);
            AddImage(_sefirahIconRenderer= sefirahIcon.render);
            _sefirahIconRenderer.depth  = 2;

            AddText(_desc1Renderer      = desc1.render);
            AddText(_desc2Renderer      = desc2.render);
            _desc1Transform             = desc1.selfTransform;
        }

        // Despite the names, these hold x coordinates, since they become the first component of
        // each button vector. For YesNo at width 600, Yes sits at x 428 and No at x 172; other
        // types put the single button at x 300.
        float buttonNomal_0_y;
        float buttonNomal_1_y;

        // Every button sits at y 90, and its label text sits 14 higher, at 104.
        const float button_y        = 90.0f;
        const float button_text_y   = button_y + 14.0f;
        const float button_x        = 128.0f;

        if (_type == PopupDialogType.YesNo)
        {
            buttonNomal_0_y  = center_x + button_x;
            buttonNomal_1_y  = center_x - button_x;
        }
        else
        {
            buttonNomal_0_y  = center_x;
            buttonNomal_1_y  = center_x;
        }

        Vector3 buttonNomal_0       = new Vector3(buttonNomal_0_y, button_y, 0.0f);
        Vector3 buttonNomal_1       = new Vector3(buttonNomal_1_y, button_y, 0.0f);
        Vector3 buttonText_0        = new Vector3(buttonNomal_0_y, button_text_y, 0.0f);
        Vector3 buttonText_1        = new Vector3(buttonNomal_1_y, button_text_y, 0.0f);

        CRSprite buttonNormal_0     = new CRSprite(buttonNomal_0, UISettingValues.BDConfirmButtonNormal, "ButtonNormal_0", _selfTransform);
        AddImage(_buttonNormalRenderer_0 = buttonNormal_0.render);
        // The normal and select sprites share one position. The select sprite starts hidden, and
        // ActivateButton toggles it to show the highlight.
        _buttonNormalRenderer_0.depth   = 6;
        _buttonNormalTransform_0        = buttonNormal_0.selfTransform;

        CRSprite buttonSelect_0     = new CRSprite(buttonNomal_0, UISettingValues.BDConfirmButtonSelect, "ButtonSelect_0", _selfTransform);
        AddImage(_buttonSelectRenderer_0 = buttonSelect_0.render);
        _buttonSelectRenderer_0.depth   = 5;
        _buttonSelectRenderer_0.visible = false;

        CRText button0              = new CRText(true, buttonText_0, string.Empty, "NanumMyungjo", 30.0f, Color.white, 3, SpriteRendererAnchor.TopCenter, _selfTransform);
        AddText(_button0Renderer    = button0.render);

        if (_type == PopupDialogType.YesNo)
        {
            CRSprite buttonNormal_1     = new CRSprite(buttonNomal_1, UISettingValues.BDConfirmButtonNormal, "ButtonNormal_1", _selfTransform);
            AddImage(_buttonNormalRenderer_1 = buttonNormal_1.render);
            _buttonNormalRenderer_1.depth   = 6;
            _buttonNormalTransform_1        = buttonNormal_1.selfTransform;

            CRSprite buttonSelect_1     = new CRSprite(buttonNomal_1, UISettingValues.BDConfirmButtonSelect, "ButtonSelect_1", _selfTransform);
            AddImage(_buttonSelectRenderer_1 = buttonSelect_1.render);
            _buttonSelectRenderer_1.depth   = 5;
            _buttonSelectRenderer_1.visible = false;

            CRText button1              = new CRText(true, buttonText_1, string.Empty, "NanumMyungjo", 30.0f, Color.white, 3, SpriteRendererAnchor.TopCenter, _selfTransform);
            AddText(_button1Renderer    = button1.render);
        }

        //  Add collision component
        _buttonNormalTransform_0.gameObject.AddComponent(typeof(BoxCollider));

        BoxCollider boxCollider     = _buttonNormalTransform_0.GetComponent<BoxCollider>();
        boxCollider.size            = new Vector3(200.0f, 48.0f, 0.0f);

        if (_type == PopupDialogType.YesNo)
        {
            _buttonNormalTransform_1.gameObject.AddComponent(typeof(BoxCollider));

            BoxCollider boxCollider1= _buttonNormalTransform_1.GetComponent<BoxCollider>();
            boxCollider1.size       = new Vector3(200.0f, 48.0f, 0.0f);
        }

        // PressedButton receives touches only through this registration; if the shared touch
        // interface is null here, the dialog never gets input.
        CommonTouchInterface commonTouchInterface = CameraUtil.instance.commonTouchInterface;
        if (commonTouchInterface != null)
        {
            commonTouchInterface.AddListener(this);
        }
    }

    /// <summary>
    /// Reports the object state last passed to SetActivate, not whether touches are accepted.
    /// </summary>
    public bool isActive
    {
        get
        {
            return _isActive;
        }
    }

    /// <summary>
    /// Input is disabled first, then each renderer is cleared and dropped. The null checks cover
    /// renderers a given type never built, such as button 1 outside YesNo, or the icons and desc2
    /// for OK.
    /// </summary>
    public void ReleaseSelf()
    {
        _isTouchable                = false;
        _touchStart                 = false;
        _buttonNormalTransform_0    = null;
        if (_buttonNormalRenderer_0 != null)
        {
            _buttonNormalRenderer_0.Clear();
            _buttonNormalRenderer_0     = null;
        }

        if (_buttonSelectRenderer_0 != null)
        {
            _buttonSelectRenderer_0.Clear();
            _buttonSelectRenderer_0    = null;
        }

        _buttonNormalTransform_1    = null;

        if (_buttonNormalRenderer_1 != null)
        {
            _buttonNormalRenderer_1.Clear();
            _buttonNormalRenderer_1     = null;
        }

        if (_buttonSelectRenderer_1 != null)
        {
            _buttonSelectRenderer_1.Clear();
            _buttonSelectRenderer_1    = null;
        }

        _buildingController         = null;
        _townSceneController        = null;

        if (_goldIconRenderer != null)
        {
            _goldIconRenderer.Clear();
            _goldIconRenderer           = null;
        }

        if (_sefirahIconRenderer != null)
        {
            _sefirahIconRenderer.Clear();
            _sefirahIconRenderer        = null;
        }

        _desc0Transform             = null;
        _desc1Transform             = null;

        if (_titleRenderer != null)
        {
            _titleRenderer.Clear();
            _titleRenderer              = null;
        }

        if (_desc0Renderer != null)
        {
            _desc0Renderer.Clear();
            _desc0Renderer              = null;
        }

        if (_desc1Renderer != null)
        {
            _desc1Renderer.Clear();
            _desc1Renderer              = null;
        }

        if (_desc2Renderer != null)
        {
            _desc2Renderer.Clear();
            _desc2Renderer              = null;
        }

        if (_button0Renderer != null)
        {
            _button0Renderer.Clear();
            _button0Renderer            = null;
        }

        if (_button1Renderer != null)
        {
            _button1Renderer.Clear();
            _button1Renderer            = null;
        }

        base.ReleaseSelf();
    }

    /// <summary>
    /// A null paramData leaves everything unchanged. Button 1's label is set only when that button
    /// exists.
    /// </summary>
    public void SetText(PopupDialogParamData paramData)
    {
        // Set title
        if (paramData != null)
        {
            _titleRenderer.text         = paramData.title;
            _desc0Renderer.text         = paramData.description_0;
            _desc1Renderer.text         = paramData.description_1;
            _button0Renderer.text       = paramData.button_0;

            if (_button1Renderer != null)
            {
                _button1Renderer.text   = paramData.button_1;
            }

            // The comparison is with string.Empty, so only an empty string centers desc0; a null
            // description_1 keeps the original position. In the 400-high example, desc0 moves from
            // 248 down to 216 when only one description line is used.
            if (paramData.description_1 == string.Empty)
            {
                _desc0Transform.localPosition   = _desc0Position_center;
            }
            else
            {
                _desc0Transform.localPosition   = _desc0Position_org;
            }

            // The same rule applies to desc1: an empty description_2 centers it, otherwise it
            // shifts 12 left to leave room for the icon and amount.
            if (paramData.description_2 == string.Empty)
            {
                _desc1Transform.localPosition   = _desc1Position_center;
            }
            else
            {
                _desc1Transform.localPosition   = _desc1Position_org;
            }

            // Desc2 and the icons exist for every non-OK layout, but only YesNo fills and arranges
            // them here.
            if (_type == PopupDialogType.YesNo)
            {
                _desc2Renderer.text         = paramData.description_2;

                switch (paramData.currencyType)
                {
                // With no currency, both icons hide and desc1 is centered on its own; desc2 keeps
                // whatever anchor it had before.
                case CurrencyType.None:
                    _goldIconRenderer.visible       = false;
                    _sefirahIconRenderer.visible    = false;

                    _desc1Renderer.anchor           = SpriteRendererAnchor.TopCenter;
                    break;

                case CurrencyType.Gold:
                    _goldIconRenderer.visible       = true;
                    _sefirahIconRenderer.visible    = false;

                    _desc1Renderer.anchor           = SpriteRendererAnchor.TopRight;
                    _desc2Renderer.anchor           = SpriteRendererAnchor.TopLeft;
                    break;

                case CurrencyType.Sefirah:
                    _goldIconRenderer.visible       = false;
                    _sefirahIconRenderer.visible    = true;

                    _desc1Renderer.anchor           = SpriteRendererAnchor.TopRight;
                    _desc2Renderer.anchor           = SpriteRendererAnchor.TopLeft;
                    break;

                // Dollar shows no icon and instead prefixes the amount text, so a description_2 of
                // 4.99 is drawn as "$ 4.99".
                case CurrencyType.Dollar:
                    _goldIconRenderer.visible       = false;
                    _sefirahIconRenderer.visible    = false;

                    _desc1Renderer.anchor           = SpriteRendererAnchor.TopRight;
                    _desc2Renderer.anchor           = SpriteRendererAnchor.TopLeft;
                    _desc2Renderer.text             = "$ " + paramData.description_2;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// touchActive gates PressedButton, and objectActive shows or hides the dialog together with
    /// all its children. The two can differ, for example visible but not yet touchable.
    /// </summary>
    public void SetActivate(bool touchActive, bool objectActive)
    {
        _isTouchable                = touchActive;
        _isActive                   = objectActive;

        _selfTransform.gameObject.SetActiveRecursively(objectActive);
    }
    
    public void SetBuildingController(BuildingController buildingController)
    {
        _buildingController         = buildingController;
    }

    public void SetTownSceneController(TownSceneController townSceneController)
    {
        _townSceneController        = townSceneController;
    }

    public void SetGameManager(GameManager gameManager)
    {
        _gameManager                = gameManager;
    }

    /// <summary>
    /// Receives, from the shared touch interface, the collider transform under the touch, or null.
    /// Began and Move only move the highlight; End performs the action.
    /// </summary>
    public void PressedButton(Vector3 position, TouchState state, Transform transform)
    {
        if (_isTouchable == false)
        {
            return;
        }

        switch (state)
        {
        // A Began on empty space (null transform) still arms the touch but leaves the highlight as
        // it was.
        case TouchState.Began:
            _touchStart = true;

            if (transform != null)
            {
                // For non-YesNo types only button 0 exists, and it maps to Ok.
                if (_type == PopupDialogType.YesNo)
                {
                    if (transform == _buttonNormalTransform_0)
                    {
                        ActivateButton(PopupButtonType.Yes);
                    }
                    else if ((_buttonNormalTransform_1 != null) && (transform == _buttonNormalTransform_1))
                    {
                        ActivateButton(PopupButtonType.No);
                    }
                    else
                    {
                        ActivateButton(PopupButtonType.None);
                    }
                }
                else
                {
                    if (transform == _buttonNormalTransform_0)
                    {
                        ActivateButton(PopupButtonType.Ok);
                    }
                    else
                    {
                        ActivateButton(PopupButtonType.None);
                    }
                }
            }
            break;

        // Dragging moves the highlight to whichever button is under the finger and clears it when
        // the finger is off any collider. A drag whose touch was never armed by Began is ignored.
        case TouchState.Move:
            if (_touchStart == false)
            {
                break;
            }

            if (transform != null)
            {
                if (_type == PopupDialogType.YesNo)
                {
                    if (transform == _buttonNormalTransform_0)
                    {
                        ActivateButton(PopupButtonType.Yes);
                    }
                    else if ((_buttonNormalTransform_1 != null) && (transform == _buttonNormalTransform_1))
                    {
                        ActivateButton(PopupButtonType.No);
                    }
                    else
                    {
                        ActivateButton(PopupButtonType.None);
                    }
                }
                else
                {
                    if (transform == _buttonNormalTransform_0)
                    {
                        ActivateButton(PopupButtonType.Ok);
                    }
                    else
                    {
                        ActivateButton(PopupButtonType.None);
                    }
                }
            }
            else
            {
                ActivateButton(PopupButtonType.None);
            }
            break;

        case TouchState.End:

            // The exit-pause confirmation is handled before the normal flow and does not need a
            // Began. Button 0 resumes time, hides the dialog and carries out the pending
            // selection, while button 1 only resumes and hides. The break inside each branch
            // leaves the whole switch; a release anywhere else falls through to the normal
            // handling.
            if (_gameManager != null && _gameManager.isExitPause == true)
            {
                if (transform == _buttonNormalTransform_0)
                {
                    Time.timeScale = 1.0f;
                    ActivateButton(PopupButtonType.None);

                    _gameManager.isExitPause = false;
                    SetActivate(false, false);

                    // Only Exit and SaveToServer act here; the pending selection is reset to None
                    // afterwards in every case.
                    switch (_gameManager.currentSelectionPopup)
                    {
                    case SelectionPopupType.Exit:
                        Application.Quit();
                        break;
                    case SelectionPopupType.SaveToServer:
                        GameCenterAdaptor.instance.SaveGameProgress(null);
                        break;
                    default:
                        break;
                    }

                    _gameManager.currentSelectionPopup = SelectionPopupType.None;
                    break;
                }
                else if ((_buttonNormalTransform_1 != null) && (transform == _buttonNormalTransform_1))
                {
                    ActivateButton(PopupButtonType.None);

                    _gameManager.isExitPause = false;
                    SetActivate(false, false);
                    Time.timeScale = 1.0f;
                    break;
                }
            }

            // A release counts only if a Began was seen while touchable, and clearing the flag
            // keeps a repeated End from firing the action twice.
            if (_touchStart == false)
            {
                break;
            }

            _touchStart = false;

            // Where the finger lifts decides the result, wherever the touch started. The town
            // scene controller takes priority, and the click sound plays only when some controller
            // receives the result.
            if (_type == PopupDialogType.YesNo)
            {
                if (transform == _buttonNormalTransform_0)
                {
                    ActivateButton(PopupButtonType.Yes);

                    if (_townSceneController != null)
                    {
                        SoundManager.instance.Play(EffectSoundId.Btn_01);
                        _townSceneController.PopupButtonDo(PopupButtonType.Yes);
                    }
                    else if(_buildingController != null)
                    {
                        SoundManager.instance.Play(EffectSoundId.Btn_01);
                        _buildingController.PopupButtonDo(PopupButtonType.Yes);
                    }
                }
                else if ((_buttonNormalTransform_1 != null) && (transform == _buttonNormalTransform_1))
                {
                    ActivateButton(PopupButtonType.No);

                    if (_townSceneController != null)
                    {
                        SoundManager.instance.Play(EffectSoundId.Btn_01);
                        _townSceneController.PopupButtonDo(PopupButtonType.No);
                    }
                    else if (_buildingController != null)
                    {
                        SoundManager.instance.Play(EffectSoundId.Btn_01);
                        _buildingController.PopupButtonDo(PopupButtonType.No);
                    }
                }
            }
            else
            {
                if (transform == _buttonNormalTransform_0)
                {
                    ActivateButton(PopupButtonType.Ok);

                    if (_townSceneController != null)
                    {
                        SoundManager.instance.Play(EffectSoundId.Btn_01);
                        _townSceneController.PopupButtonDo(PopupButtonType.Ok);
                    }
                    else if (_buildingController != null)
                    {
                        SoundManager.instance.Play(EffectSoundId.Btn_01);
                        _buildingController.PopupButtonDo(PopupButtonType.Ok);
                    }
                }
            }
            // The highlight set just above is always cleared once the release is handled, so no
            // button stays in its pressed look.
            ActivateButton(PopupButtonType.None);
            break;
        }
    }

    /// <summary>
    /// Shows the select sprite of at most one button; Ok and Yes both map to button 0. No touches
    /// button 1 without a null check, so it must only come from the YesNo paths, where that button
    /// exists.
    /// </summary>
    private void ActivateButton(PopupButtonType type)
    {
        switch(type)
        {
        case PopupButtonType.Ok:
        case PopupButtonType.Yes:
            _buttonSelectRenderer_0.visible = true;

            if (_buttonSelectRenderer_1 != null)
            {
                _buttonSelectRenderer_1.visible = false;
            }
            break;

        case PopupButtonType.No:
            _buttonSelectRenderer_0.visible = false;
            _buttonSelectRenderer_1.visible = true;
            break;

        case PopupButtonType.None:
            _buttonSelectRenderer_0.visible = false;

            if (_buttonSelectRenderer_1 != null)
            {
                _buttonSelectRenderer_1.visible = false;
            }
            break;
        }
    }
}
