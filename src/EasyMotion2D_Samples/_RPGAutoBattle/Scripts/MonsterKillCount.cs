/*
 * Displays a running kill counter that pops with a scale and slide bounce each time the count
 * changes. Awake looks up the child renderers and stores the text's base scale and local position.
 * SetKillCount chooses a left shift for wider numbers and passes the value to ShowKillCount, which
 * ignores repeated values and restarts the Play coroutine. Play grows the text for 11 steps and
 * shrinks it back over the next 11, and it raises the resting scale slightly on each change. Hide
 * turns off the counter and label renderers.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections;

public class MonsterKillCount : MonoBehaviour
{
    private Transform m_SelfTransform;
    private BitmapFontTextRenderer m_TextRenderer;
    private BitmapFontTextRenderer m_TextImpactRenderer;
    private BitmapFontTextRenderer m_TextShadowRenderer;

    private BitmapFontTextRenderer m_KillRanderer;
    private BitmapFontTextRenderer m_KillShadowRenderer;
    private SpriteAnimation m_SpriteAni;
    private Transform m_AllText;
    private Transform m_Transform;
    private bool m_IsRunning;
    private bool m_Inited;
    private float m_TextScale;
    /// <summary>
    /// Scale and offset added for the bounce; they grow by 0.1, -3 and +5 per step, then unwind by
    /// the same amounts.
    /// </summary>
    private float m_AniScale;
    private float m_SaveScale;
    private float m_SaveAllTextX;
    /// <summary>
    /// Together with the field above, the local position of the KillCount child read in Init; Play
    /// always positions the text relative to it.
    /// </summary>
    private float m_SaveAllTextY;
    private float m_ScaleGapX;
    private float m_ScaleGapY;
    private float m_AniX;
    private float m_AniY;
    private float m_GapX;
    /// <summary>
    /// The value currently shown; ShowKillCount skips a call that repeats it.
    /// </summary>
    private int m_SaveKillCount;
    /// <summary>
    /// Number of growth steps not yet undone, so the shrink phase reverses exactly as many steps as
    /// the growth phase applied.
    /// </summary>
    private int m_Count;
    
    public bool IsRunning
    {
        get
        {
            return m_IsRunning;
        }
    }

    void OnDestroy()
    {
        ReleaseSelf();
    }
    public void ReleaseSelf()
    {
        m_SelfTransform = null;

        if (m_TextRenderer != null)
        {
            m_TextRenderer.Clear();
            m_TextRenderer = null;
        }

        if (m_TextShadowRenderer != null)
        {
            m_TextShadowRenderer.Clear();
            m_TextShadowRenderer = null;
        }
    }

    void Awake()
    {
        Init();
    }
    void Init()
    {
        m_SelfTransform = transform;
        m_AllText = m_SelfTransform.Find("KillCount");
        m_Transform = m_SelfTransform.Find("Impact");
        Transform KillAllText = m_SelfTransform.Find("KillText");
        Transform textTransform = m_AllText.Find("Text");
        Transform textImpactTransform = m_AllText.Find("TextImpact");
        Transform textShadowTransform = m_AllText.Find("TextShadow");
        Transform KillTransform = KillAllText.Find("Kill");
        Transform KillShadowTransform = KillAllText.Find("KillShadow");
        m_SpriteAni = m_Transform.GetComponent<SpriteAnimation>();
        m_TextRenderer = textTransform.GetComponent<BitmapFontTextRenderer>();
        m_TextImpactRenderer = textImpactTransform.GetComponent<BitmapFontTextRenderer>();
        m_TextShadowRenderer = textShadowTransform.GetComponent<BitmapFontTextRenderer>();
        m_KillRanderer = KillTransform.GetComponent<BitmapFontTextRenderer>();
        m_KillShadowRenderer = KillShadowTransform.GetComponent<BitmapFontTextRenderer>();
        m_Inited = true;
        // The base scale and position are read before StartInit, which copies the scale into
        // m_TextScale.
        m_SaveScale = m_AllText.localScale.x; //기본 스케일 세이브
        m_SaveAllTextX = m_AllText.transform.localPosition.x;//처음 X 값
        m_SaveAllTextY = m_AllText.transform.localPosition.y;//처음 Y 값

        StartInit();
    }
    void StartInit()
    {
        m_IsRunning = false;
        m_TextRenderer.text = "0";
        m_TextScale = m_SaveScale; //기본 스케일로 변경
        m_SaveKillCount = 0;
        m_TextImpactRenderer.visible = false;
        m_ScaleGapX = 0;
        m_ScaleGapY = 0;
        m_AniY = 0;
        m_AniX = 0;
        m_AniScale = 0;
        m_Count = 0;
    }

    /// <summary>
    /// Wider counts shift the text further left. For example, 15 gives -10, 60 gives -25 and 300
    /// gives -70. If m_GapX already holds a branch's value, the later branches do not match and the
    /// gap is kept.
    /// </summary>
    public void SetKillCount(int KillCount)
    {
        if (KillCount >= 10 && KillCount < 20 && KillCount != -10)
        {
            m_GapX = -10;
        }
        else if (KillCount >= 20 && KillCount < 50 && m_GapX != -20)
        {
            m_GapX = -20;
        }
        else if (KillCount >= 50 && KillCount < 70 && m_GapX != -25)
        {
            m_GapX = -25;
        }
        else if (KillCount >= 70 && KillCount < 100 && m_GapX != -70)
        {
            m_GapX = -30;
        }
        else if (KillCount >= 100 && KillCount < 120 && m_GapX != -50)
        {
            m_GapX = -50;
        }
        else if (KillCount >= 120 && KillCount < 200 && m_GapX != -60)
        {
            m_GapX = -60;
        }
        else if (KillCount >= 200 && KillCount < 250 && m_GapX != -65)
        {
            m_GapX = -65;
        }
        else if (KillCount >= 250 && KillCount != -70)
        {
            m_GapX = -70;
        }
        // Shows the impact copy of the number, and Play hides it again at step 5.
        m_TextImpactRenderer.visible = true;
        ShowKillCount(KillCount);
    }
    void ShowKillCount(int KillCount)
    {
        // Repeating the current count does nothing, so the bounce does not restart.
        if (m_SaveKillCount != KillCount)
        {
            m_SaveKillCount = KillCount;

            m_TextRenderer.text = m_TextShadowRenderer.text = m_SaveKillCount.ToString();

            m_TextImpactRenderer.text = m_SaveKillCount.ToString();
            m_SpriteAni.Play("KillCount"); // 타격시 하얗게 번쩍번쩍
           
            // Stops the previous bounce so that only one chain changes the accumulators.
            StopAllCoroutines();
            StartCoroutine(Play(0)); //텍스트 처음부터 시작 

        }

    }

    /// <summary>
    /// Steps 0 to 10 each add 0.1 scale, move 3 left and 5 up, reaching +1.1, -33 and +55 after 11
    /// steps. Steps 11 to 21 undo one step each. After that the chain keeps rewriting the same
    /// transform every step until ShowKillCount restarts it.
    /// </summary>
    IEnumerator Play(float count)
    {
        if(count >= 0 && count <= 10)
        {
            if (count == 5)
            {
                m_TextImpactRenderer.visible = false;
            }
            m_Count += 1;
            m_AniScale += 0.1f;
            m_AniX -= 3;
            m_AniY += 5;
        }
        else if(count > 10)
        {
            if(m_Count > 0)
            {
                m_Count -= 1;
                m_AniScale -= 0.1f;
                m_AniX += 3;
                m_AniY -= 5;
            }
            // Runs once per bounce, so each new count adds 0.01 to the resting scale and moves the
            // text 0.3 left and 0.3 up, while the scale is 2 or less.
            if(count == 12)
            {
                if (m_TextScale <= 2)
                {
                    m_TextScale += 0.01f;
                    m_ScaleGapX -= 0.3f;
                    m_ScaleGapY += 0.3f;
                }
            }


        }
        // Caps the resting scale at 2.1, since the step above can push it just over 2.
        if(m_TextScale > 2.1f)
        {
            m_TextScale = 2.1f;
        }

        m_AllText.transform.localScale = new Vector3(m_TextScale + m_AniScale, m_TextScale + m_AniScale, m_TextScale + m_AniScale);
        // The final position adds the base position, the width gap, the accumulated scale drift
        // and the current bounce offset.
        m_AllText.transform.localPosition = new Vector3(m_SaveAllTextX + m_GapX + m_ScaleGapX + m_AniX, m_SaveAllTextY + m_ScaleGapY + m_AniY, m_AllText.transform.localPosition.z);



        yield return new WaitForSeconds(0.01f);
        count += 1f;
        StartCoroutine(Play(count));
    }
    public void Hide()
    {
        if (m_TextRenderer != null)
        {
            m_TextRenderer.visible = false;
        }
        if (m_TextShadowRenderer != null)
        {
            m_TextShadowRenderer.visible = false;
        }
        if (m_KillRanderer != null)
        {
            m_KillRanderer.visible = false;
        }
        if (m_KillShadowRenderer != null)
        {
            m_KillShadowRenderer.visible = false;
        }

    }
}
