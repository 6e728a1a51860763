/*
 * Builds and drives a row of tappable party icons under the scene's UIContainer: one leading slot
 * plus one slot per non-empty mercenary entry in the current profile. Init reads two save-data
 * switches, compacts the profile's mercenary IDs and creates, for each slot, a hidden selection
 * frame, an outline (mercenary slots only) and an icon sprite with a BoxCollider, keeping their
 * renderers in parallel arrays indexed by slot. Slot i+1 always stands for m_mercenatyID[i], while
 * slot 0 has no mercenary. Later calls show selection frames, gray out icons on death and restore
 * them, and Show/Hide switch the whole row on or off; the arrays they touch exist only after Init
 * ran with the touch helper enabled.
 */
using UnityEngine;

public class TouchHelperSet : MonoBehaviour, IImageEffectCallback
{
    /// <summary>
    /// Root "TouchHelper" object created in Init; Show and Hide activate or deactivate its whole
    /// hierarchy at once.
    /// </summary>
    private Transform m_TouchIconFrame = null;//Parent
    /// <summary>
    /// Number of non-None mercenary entries; every per-slot array below has this many entries plus
    /// one.
    /// </summary>
    private int m_NumberOfCharacter = 0;
    /// <summary>
    /// Outline renderers by slot; Init fills only slots 1..N, so slot 0 stays null.
    /// </summary>
    private EasyMotion2D.SpriteRenderer[] m_TouchIconFrameRenderers = null;
    private Transform[] m_TouchIcons = null;//Child2
    private EasyMotion2D.SpriteRenderer[] m_TouchIconsRenderers = null;
    /// <summary>
    /// Selection frames by slot, created hidden and made visible by the selection methods.
    /// </summary>
    private EasyMotion2D.SpriteRenderer[] m_TouchSelectIcon = null;
    /// <summary>
    /// Compacted IDs: same length as the profile's entry list, non-None IDs first in their original
    /// order, then None.
    /// </summary>
    private MercenaryId[] m_mercenatyID = null;
    /// <summary>
    /// True while the row is active; the selection, death and resurrection methods do nothing while
    /// it is false.
    /// </summary>
    private bool m_IsShow = false;
    /// <summary>
    /// Set by Show and Hide even when the helper is off or the party is empty, so it follows the
    /// last call rather than the row's state.
    /// </summary>
    private bool m_IsDmgShow = false;

    private bool m_HaveTouchIcon = false;
    private bool m_IsDamageView = false;

    public bool IsShow
    {
        get
        {
            return m_IsShow;
        }
    }

    public bool IsDamageView
    {
        get
        {
            return m_IsDamageView;
        }
    }

    public bool IsDmgShow
    {
        get
        {
            return m_IsDmgShow;
        }
    }

    public bool HaveTouchIcon
    {
        get
        {
            return m_HaveTouchIcon;
        }
    }

    public int NumberOfCharacter
    {
        get
        {
            return m_NumberOfCharacter;
        }
    }

    public int Size
    {
        get
        {
            return m_TouchIcons.Length;
        }
    }

    private void OnDestroy()
    {
        ReleaseSelf();
    }

    /// <summary>
    /// Drops the references only and does not destroy the created objects; a second call finds
    /// every field already null and does nothing.
    /// </summary>
    public void ReleaseSelf()
    {
        m_TouchIconFrame = null;

        if (m_TouchIconFrameRenderers != null)
        {
            int length = m_TouchIconFrameRenderers.Length;
            for (int i = 0; i < length; i++)
            {
                if (m_TouchIconFrameRenderers[i] != null)
                {
                    m_TouchIconFrameRenderers[i] = null;
                }
            }
            m_TouchIconFrameRenderers = null;
        }

        if (m_TouchIcons != null)
        {
            int length = m_TouchIcons.Length;
            for (int i = 0; i < length; i++)
            {
                if (m_TouchIcons[i] != null)
                {
                    m_TouchIcons[i] = null;
                }
            }
            m_TouchIcons = null;
        }

        if (m_TouchIconsRenderers != null)
        {
            int length = m_TouchIconsRenderers.Length;
            for (int i = 0; i < length; i++)
            {
                if (m_TouchIconsRenderers[i] != null)
                {
                    m_TouchIconsRenderers[i] = null;
                }
            }
            m_TouchIconsRenderers = null;
        }

        if (m_TouchSelectIcon != null)
        {
            int length = m_TouchSelectIcon.Length;
            for (int i = 0; i < length; i++)
            {
                if (m_TouchSelectIcon[i] != null)
                {
                    m_TouchSelectIcon[i] = null;
                }
            }
            m_TouchSelectIcon = null;
        }
    }

    public void Init()
    {
        // Slot pitch is MoveIndex + IntervalIndex = 110 units along x.
        int MoveIndex = 100;
        Transform UIContainer = GameObject.Find("UIContainer").transform;
        float IntervalIndex = 10.0f;

        // A stored value of 0 means on and any other value off; the damage-view switch below
        // follows the same rule.
        if ((int)GameManager.instance.commonSaveData._touchHelper == 0)
        {
            m_HaveTouchIcon = true;
        }
        else
        {
            m_HaveTouchIcon = false;
        }
        if ((int)GameManager.instance.commonSaveData.m_DamageView == 0)
        {
            m_IsDamageView = true;
        }
        else
        {
            m_IsDamageView = false;
        }

        CRLog.L("HaveTouchIcon : " + m_HaveTouchIcon);
        if (m_HaveTouchIcon)
        {

            m_TouchIconFrame = (new GameObject("TouchHelper")).transform;
            m_TouchIconFrame.parent = UIContainer;
            m_TouchIconFrame.localPosition = new Vector3(0, 0, 0);

            // All sprites come from the first group of this asset; the indices used below select
            // frames from it.
            EasyMotion2D.SpriteAsset spriteAsset = (EasyMotion2D.SpriteAsset)Resources.Load("SpriteAssets/TouchHelper", typeof(EasyMotion2D.SpriteAsset));
            EasyMotion2D.SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
            EasyMotion2D.Sprite[] sprites = spriteGroups[0].frames;

            // Collider center and size in the icon's local space, larger for slot 0 than for
            // mercenary slots.
            Vector3 TouchCollObjLeaderPos = new Vector3(50, -38, 0);
            Vector3 TouchCollObjLeaderSize = new Vector3(100, 80, 1);

            Vector3 TouchCollObjNormalPos = new Vector3(42, -22, 0);
            Vector3 TouchCollObjNormalSize = new Vector3(100, 60, 1);

            m_mercenatyID = new MercenaryId[GameManager.instance.currentProfile._entryMercenary.Length];

            for (int i = 0; i < m_mercenatyID.Length; i++)
            {
                m_mercenatyID[i] = MercenaryId.None;
            }

            m_NumberOfCharacter = 0;
            // Compaction example: entries [A, None, B] give m_mercenatyID [A, B, None] and
            // m_NumberOfCharacter 2, so three slots are built.
            for (int i = 0; i < GameManager.instance.currentProfile._entryMercenary.Length; i++)
            {
                if (GameManager.instance.currentProfile._entryMercenary[i] != MercenaryId.None)
                {
                    m_mercenatyID[m_NumberOfCharacter] = GameManager.instance.currentProfile._entryMercenary[i];
                    m_NumberOfCharacter++;
                }
            }

            m_TouchIconFrameRenderers = new EasyMotion2D.SpriteRenderer[m_NumberOfCharacter + 1];
            m_TouchIcons = new Transform[m_NumberOfCharacter + 1];
            m_TouchIconsRenderers = new EasyMotion2D.SpriteRenderer[m_NumberOfCharacter + 1];
            m_TouchSelectIcon = new EasyMotion2D.SpriteRenderer[m_NumberOfCharacter + 1];

            for (int i = 0; i < m_NumberOfCharacter + 1; i++)
            {
                int SpriteNum;
                Vector3 FramePos;
                // Slot 0 uses frame sprite 15 at y 80; mercenary slots use sprite 16 at y 60.
                if (i == 0)
                {
                    SpriteNum = 15;
                    FramePos = new Vector3(i * (MoveIndex + IntervalIndex), 80, 0);
                }
                else
                {
                    SpriteNum = 16;
                    FramePos = new Vector3(i * (MoveIndex + IntervalIndex), 60, 0);
                }
                // For i = 2 the frame sits at x 220 and the icon at (228, 52); slot 0's icon uses
                // FramePos instead.
                Vector3 IconPos = new Vector3(i * (MoveIndex + IntervalIndex) + 8, 52, 0);


                // Selection frame, hidden until one of the select methods shows it.
                CRSprite frame = new CRSprite(true, FramePos, sprites[SpriteNum], 493, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, SpriteRenderModeType.AlphaBlend, "Box" + "_" + i, m_TouchIconFrame);
                EasyMotion2D.SpriteRenderer frameRender = frame.render;
                frameRender.color.a = 1.0f;
                frameRender.visible = false;
                m_TouchSelectIcon[i] = frameRender;

                // Only mercenary slots get an outline sprite.
                if (i != 0)
                {
                    CRSprite frameLine = new CRSprite(true, FramePos, sprites[17], 493, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, SpriteRenderModeType.AlphaBlend, "BoxLine" + "_" + i, m_TouchIconFrame);
                    EasyMotion2D.SpriteRenderer frameLineRender = frameLine.render;
                    frameLineRender.color.a = 1.0f;
                    frameLineRender.visible = true;
                    m_TouchIconFrameRenderers[i] = frameLineRender;
                }

                CRSprite icon;
                int k = 0;
                if (i == 0)
                {
                    k = 0;
                    icon = new CRSprite(true, FramePos, sprites[k], 493, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, SpriteRenderModeType.AlphaBlend, "" + i, m_TouchIconFrame);
                }
                else
                {
                    // Icon sprite index is the mercenary ID value plus one, read through the
                    // slot-to-ID offset; slot 0 always uses sprite 0.
                    k = (int)m_mercenatyID[i - 1] + 1;
                    icon = new CRSprite(true, IconPos, sprites[k], 493, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, SpriteRenderModeType.AlphaBlend, "" + i, m_TouchIconFrame);
                }

                // Adds a BoxCollider to the icon so hit tests can find it.
                GameObject collObj = icon.selfTransform.gameObject;
                collObj.AddComponent(typeof(BoxCollider));
                BoxCollider boxCollider = collObj.GetComponent<BoxCollider>();

                if (i == 0)
                {
                    boxCollider.center = TouchCollObjLeaderPos;
                    boxCollider.size = TouchCollObjLeaderSize;
                }
                else
                {
                    boxCollider.center = TouchCollObjNormalPos;
                    boxCollider.size = TouchCollObjNormalSize;
                }

                // frameRender is reused here for the icon's renderer; these are the renderers
                // whose render mode marks a slot as alive or grayed.
                frameRender = icon.render;
                frameRender.color.a = 1.0f;
                frameRender.visible = true;
                m_TouchIcons[i] = icon.selfTransform;
                m_TouchIconsRenderers[i] = frameRender;
            }
            // The row starts shown, and the damage flag is set to match.
            m_IsShow = true;
            m_IsDmgShow = true;
            m_TouchIconFrame.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Returns true when the helper is on and slotNum is at most the party size; with two
    /// mercenaries, slots 0, 1 and 2 give true and 3 gives false.
    /// </summary>
    public bool IsRunning(int slotNum)
    {
        if (m_HaveTouchIcon == false)
        {
            return false;
        }

        if (slotNum <= m_NumberOfCharacter)
        { //플레이어 숫자의 터치도우미 아이콘 활성
            return true;
        }
        return false;
    }

    private void ActivateTouchIcons()
    {
        if (m_HaveTouchIcon == false)
        { //설정창의 터치도우미 on/off 값
            return;
        }

        if (m_HaveTouchIcon == true)
        {
            for (int i = 0; i < m_NumberOfCharacter + 1; i++)
            {
                m_TouchIconFrameRenderers[i].visible = true;
                m_TouchIconsRenderers[i].visible = true;
            }
        }
    }

    private void DeactivateWithout()
    {
        if (m_HaveTouchIcon == false)
        { //설정창의 터치도우미 on/off 값
            return;
        }
        if (m_HaveTouchIcon == true)
        {
            for (int i = 0; i < m_NumberOfCharacter + 1; i++)
            {
                m_TouchIconFrameRenderers[i].visible = false;
                m_TouchIconsRenderers[i].visible = false;
                m_TouchSelectIcon[i].visible = false;
            }
        }
    }


    /// <summary>
    /// Hides the selection frame of every slot, slot 0 included.
    /// </summary>
    private void SelectClear()
    {
        if (m_IsShow == false)
        {
            return;
        }

        for (int i = 0; i < m_NumberOfCharacter + 1; i++)
        {
            m_TouchSelectIcon[i].visible = false;
        }
    }

    /// <summary>
    /// Shows the selection frame of every slot whose icon is still alpha-blended, so grayed icons
    /// stay unselected.
    /// </summary>
    public void AllSelect()
    {
        if (m_IsShow == false)
        {
            return;
        }

        for (int i = 0; i < m_NumberOfCharacter + 1; i++)
        {
            if (m_TouchIconsRenderers[i].renderMode == Values.RenderModeAlphaBlend &&
                m_TouchSelectIcon != null)
            {
                m_TouchSelectIcon[i].visible = true;
            }
        }
    }

    /// <summary>
    /// Number is a slot index (0..N), not an index into m_mercenatyID.
    /// </summary>
    public void SelectOne(int Number)
    {
        if (m_IsShow == false)
        {
            return;
        }
        if (m_TouchIconsRenderers[Number].renderMode == Values.RenderModeAlphaBlend)
        {
            m_TouchSelectIcon[Number].visible = true;
        }
    }

    /// <summary>
    /// Clearing happens first when requested; SelectClear applies its own m_IsShow check.
    /// </summary>
    public void IDSelectOne(bool ClearOnOff, MercenaryId ch)
    {
        if (ClearOnOff == true)
        {
            SelectClear();
        }

        if (m_IsShow == false)
        {
            return;
        }

        // Every slot holding ch is highlighted, so duplicate IDs each get their frame; slot is the
        // ID index plus one.
        for (int i = 0; i < m_NumberOfCharacter; i++)
        {
            if (ch == m_mercenatyID[i])
            {
                if (m_TouchIconsRenderers[i + 1].renderMode == Values.RenderModeAlphaBlend)
                {
                    m_TouchSelectIcon[i + 1].visible = true;
                }
            }
        }
    }

    /// <summary>
    /// Number indexes the compacted ID list, so slot s corresponds to Number s - 1.
    /// </summary>
    public MercenaryId GetMercenaryName(int Number)
    {
        return m_mercenatyID[Number];
    }

    /// <summary>
    /// Returns true while the slot's icon is alpha-blended, false once DeadChar switched it to
    /// grayscale.
    /// </summary>
    public bool GetDeadState(int Number)
    {
        if (m_TouchIconsRenderers[Number].renderMode == Values.RenderModeAlphaBlend)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Hides the selection frame and grays the icon of every slot holding ch, which also keeps the
    /// select methods from reselecting it.
    /// </summary>
    public void DeadChar(MercenaryId ch)
    {
        if (m_IsShow == false)
        {
            return;
        }

        for (int i = 0; i < m_NumberOfCharacter; i++)
        {
            if (ch == m_mercenatyID[i])
            {
                m_TouchSelectIcon[i + 1].visible = false;
                m_TouchIconsRenderers[i + 1].renderMode = Values.RenderModeGrayScale;
            }
        }
    }

    /// <summary>
    /// Restores alpha blending on every slot, slot 0 included, regardless of which ones were
    /// grayed.
    /// </summary>
    public void ResurrectionChar()
    {
        if (m_IsShow == false)
        {
            return;
        }
        for (int i = 0; i < m_TouchIconsRenderers.Length; i++)
        {
            if (m_TouchIconsRenderers[i].renderMode != Values.RenderModeAlphaBlend)
            {
                m_TouchIconsRenderers[i].renderMode = Values.RenderModeAlphaBlend;
            }
        }
    }

    /// <summary>
    /// Reactivates the row only when the helper is on, the party is not empty and the row is
    /// currently hidden.
    /// </summary>
    public void Show()
    {
        m_IsDmgShow = true;
        if (m_HaveTouchIcon == false)
        {
            return;
        }
        if (m_NumberOfCharacter <= 0)
        {
            return;
        }
        if (m_IsShow == false)
        {
            m_IsShow = true;
            m_TouchIconFrame.gameObject.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Mirror of Show: deactivates the row under the same conditions and clears m_IsDmgShow first
    /// in every case.
    /// </summary>
    public void Hide()
    {
        m_IsDmgShow = false;
        if (m_HaveTouchIcon == false)
        {
            return;
        }

        if (m_NumberOfCharacter <= 0)
        {
            return;
        }

        if (m_IsShow == true)
        {
            m_IsShow = false;
            m_TouchIconFrame.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The image-effect callbacks from here to the end have empty bodies, so effect completions
    /// cause no change here.
    /// </summary>
    public void CompleteFading(CallbackParamData param)
    {
    }

    public void CompleteBlinking(CallbackParamData param)
    {
    }

    public void CompleteZooming(CallbackParamData param)
    {
    }

    public void CompleteMoving(CallbackParamData param)
    {
    }

    public void CompleteRotating(CallbackParamData param)
    {
    }

    public void CompleteScaling(CallbackParamData param)
    {
    }

    public void CompleteBlackOut(CallbackParamData param)
    {
    }

    public void CompleteWhiteOut(CallbackParamData param)
    {
    }

    public void CompleteTextElevator(CallbackParamData param)
    {
    }

    public void CompleteNumberElevator(CallbackParamData param)
    {
    }
}
