/*
 * Shows a floating damage or heal number over a character. SetDamageNumber looks up the child
 * renderers on first use (Init) and resets state (StartInit). ShowDamageNumber then picks the
 * text, color and offset, places the number beside the HP bar and starts the Play coroutine. Play
 * takes one step about every 0.01 seconds, moving, scaling and fading the text for up to
 * m_ViewCountMax steps, then hides it through StartInit. Zero or negative values count as damage
 * and positive ones as heals, and m_NumberType and m_IsRunning carry that state into the
 * coroutine.
 */
using UnityEngine;
using EasyMotion2D;
using System.Collections;

public class DamageNumber : MonoBehaviour
{
    /// <summary>
    /// Play runs at most this many steps, each waiting at least 0.01 s, so the number stays visible
    /// for at least about 0.8 s.
    /// </summary>
    private int m_ViewCountMax = 80; // 가장 많이 보고 있을 시간
    /// <summary>
    /// The heal rise per step is (m_ViewCountMax - count) times this value, so step 1 rises 79 *
    /// 0.005 = 0.395 and step 79 rises 0.005.
    /// </summary>
    private float m_HealMoveSpeed = 0.005f; //회복시 표시되는 숫자 간격 
    /// <summary>
    /// The damage rise per step from step 13 onward is (m_ViewCountMax - count) times this value,
    /// so step 13 rises 0.67 and step 79 rises 0.01.
    /// </summary>
    private float m_DamageMoveSpeed = 0.01f;  //데미지 표시시 보여지는 숫자간격
    /// <summary>
    /// Damage steps 9 to 12 each add half of this value, 7.5, to the text's y.
    /// </summary>
    private float m_OneTwoLen = 15f;  //10~19 폰트의 x좌표 수정값
    /// <summary>
    /// Alpha lost per step: heals subtract it once, and damage subtracts it twice (0.02).
    /// </summary>
    private float m_FadeOutANum = 0.01f; //사라짐 수치

    private Transform m_SelfTransform;
    private BitmapFontTextRenderer m_TextRenderer;
    private BitmapFontTextRenderer m_TextShadowRenderer;
    private SpriteAnimation m_CrSpriteAni;
    private Transform m_AllText;
    private Transform m_CriTransform;

    private bool m_IsRunning;
    private bool m_Inited;
    /// <summary>
    /// Final text color, set at step 9 for damage and at step 1 for heals; assigning it also
    /// restores full alpha.
    /// </summary>
    private Color m_SaveColor;
    private float m_TextScale;
    /// <summary>
    /// The base scale of the DamageNum child, captured once in Init; the damage pop is 1.5 times
    /// this value.
    /// </summary>
    private float m_SaveScale;
    /// <summary>
    /// Anchor point beside the HP bar that the damage pop offsets from and returns to.
    /// </summary>
    private Vector3 m_SaveTran;
    private NumberType m_NumberType;
    /// <summary>
    /// X and y offsets from the HP bar, 10 and 0 by default; the y offset is subtracted, so a
    /// negative value moves the number up.
    /// </summary>
    private float m_GapXLen;
    private float m_GapYLen;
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
    /// <summary>
    /// Clears the text and shadow renderers and drops the references; OnDestroy calls it too.
    /// </summary>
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

    /// <summary>
    /// Expects children named DamageNum (holding Text and TextShadow) and Critical under this
    /// object; if one is missing, Find returns null and the following lookups fail.
    /// </summary>
    void Init() //컴퍼넌트 가져오기
    {
        m_SelfTransform = transform;
        m_AllText = m_SelfTransform.Find("DamageNum");
        Transform textTransform = m_AllText.Find("Text");
        Transform textShadowTransform = m_AllText.Find("TextShadow");
        m_CriTransform = m_SelfTransform.Find("Critical");
        m_TextRenderer = textTransform.GetComponent<BitmapFontTextRenderer>();
        m_TextShadowRenderer = textShadowTransform.GetComponent<BitmapFontTextRenderer>();
        m_CrSpriteAni = m_CriTransform.GetComponent<SpriteAnimation>();
        
        m_Inited = true;
        // The base scale must be captured before StartInit, because StartInit copies it into
        // m_TextScale.
        m_SaveScale = m_AllText.localScale.x;

        StartInit();
    }
    /// <summary>
    /// Returns the number to its hidden, idle state; Play calls it after its last step, and
    /// ShowDamageNumber calls it when there is no HP bar.
    /// </summary>
    void StartInit()//초기화 하기 
    {
        m_IsRunning = false;
        m_TextRenderer.visible = m_TextShadowRenderer.visible = false;
        m_TextRenderer.text = string.Empty;
        m_TextScale = m_SaveScale;
        m_NumberType = NumberType.None;
    }
    public void SetDamageNumber(int Dmg, CharacterBehaviorController targetController, HPBar hpBar, bool CrFlag)
    {
        if (!m_Inited)  // 컴퍼넌드 아직 안받았으면
        {
            Init(); //컴퍼넌드 받기
        }
        else
        {
            StartInit();//초기화 하기
        }

        // Both branches above clear m_IsRunning, so this check always passes, and a call made
        // while a number is still animating restarts it.
        if (!m_IsRunning)
        {
            m_IsRunning = true; //실행중인 상태값 true로 전환
            ShowDamageNumber(Dmg,targetController,hpBar,CrFlag);  // 숫자표시 함수
        }

    }

    /// <summary>
    /// Picks the displayed damage near the real value, with the max bound exclusive. For example, 5
    /// shows 8 to 11, 50 shows 30 to 69, 150 shows 50 to 249, and 2000 shows 1800 to 2199.
    /// </summary>
    int RandomDamageSet(int Dmg)
    {
        int RanDmg = 0;
        if(Dmg < 10)
        {
            RanDmg = Random.Range(8, 12);
        }
        if(Dmg >= 10 && Dmg < 100)
        {
            RanDmg = Random.Range(Mathf.Max(Dmg-20, 1), Dmg+20);
        }
        if(Dmg >= 100 && Dmg < 1000)
        {
            RanDmg = Random.Range(Mathf.Max(Dmg-100, 1), Dmg+100);
        }
        if (Dmg >= 1000 && Dmg < 10000)
        {
            RanDmg = Random.Range(Dmg-200, Dmg+200);
        }
        if (Dmg >= 10000 && Dmg < 100000)
        {
            RanDmg = Random.Range(Dmg-400, Dmg+400);
        }
        return RanDmg;
    }

    //데미지 표시 함수
    void ShowDamageNumber(int Dmg, CharacterBehaviorController targetController, HPBar hpBar, bool CrFlag)
    {
        int RDmg;
        int RAnimation;
        Vector3 TargetXY;
        

        // A value of 0 also takes the damage path; the sign is flipped so that RandomDamageSet
        // receives a positive amount.
        if (Dmg <= 0)//데미지 여부에 따른 구분
        {
            Dmg *= -1;
            m_NumberType = NumberType.Damage;
        }
        else
        {
            m_NumberType = NumberType.Heal;
        }

        if (m_NumberType == NumberType.Damage)
        {
            RDmg = RandomDamageSet(Dmg);
            m_TextRenderer.text = m_TextShadowRenderer.text = RDmg.ToString(); //텍스트에 출력할 숫자
            // Character types from 0 to 199 get red damage or neon green heals; all other types
            // get yellow damage or cyan heals.
            if (targetController.characterType >= (CharacterType)0 && targetController.characterType < (CharacterType)200) //폰트 색상 
            {
                m_SaveColor = new Color(1f, 0.25f, 0.3f);  //등록된 비오 아닐시 레드
            }
            else
            {
                m_SaveColor = new Color(1f, 0.8f, 0.2f);  //등록된 비오 일시 옐로우
            }
            m_GapXLen = 10;  //비오 일시 x좌표 값 
            m_GapYLen = 0; // 비오일시 y좌표 값
        }
        else if (m_NumberType == NumberType.Heal)
        {
            m_TextRenderer.text = m_TextShadowRenderer.text = "+" + Dmg.ToString();  //텍스트에 출력할 숫자
            if (targetController.characterType >= (CharacterType)0 && targetController.characterType < (CharacterType)200)
            {
                m_SaveColor = new Color(0.6f, 0.95f, 0.1f);  //회복 적군 일시 니온 그린
            }
            else
            {
                m_SaveColor = new Color(0.3f, 0.95f, 1.0f);  //회복 아군 일시 큐어
            }
            
            m_GapXLen = 10;
            m_GapYLen = 0;
        }
        // Runs after the defaults above, so a per-type gap replaces the 10, 0 offset.
        SetNPCXYGap(targetController.characterType); //NPC별 x,y좌표값

        //크리 애니메이션
        if (CrFlag)
        {            
            // The int overload of Range excludes its max, so the result is 0, 1 or 2, one value
            // for each animation below.
            RAnimation = Random.Range(0, 3); //크리 애니메이션 랜덤출력
            m_CrSpriteAni.Stop();
            if (RAnimation == 0) 
            {
                m_CrSpriteAni.Play("Critical");// 그냥 크리
            }
            if (RAnimation == 1)
            {
                // Shifts the critical sprite 10 units up in world space before playing, and the
                // Shock branch below shifts it 10 units down.
                m_CriTransform.position = new Vector3(m_CriTransform.position.x, m_CriTransform.position.y + 10, m_CriTransform.position.z);
                m_CrSpriteAni.Play("Crash");// 위에서 내리 치기
            }
            if (RAnimation == 2)
            {
                m_CriTransform.position = new Vector3(m_CriTransform.position.x, m_CriTransform.position.y - 10, m_CriTransform.position.z);
                m_CrSpriteAni.Play("Shock");// 아래에서 치기
            }            
        }
        TargetXY = targetController.selfTransform.position;
        //몬스터 또는 캐릭터
        if (hpBar != null)
        {
            // With the default gap and an HP bar at (100, 50), the anchor is (110, 50) and this
            // object is placed at (110, 60).
            TargetXY = new Vector3(hpBar.selfTransform.position.x + m_GapXLen, (hpBar.selfTransform.position.y - m_GapYLen), hpBar.selfTransform.position.z);
            m_SaveTran = TargetXY; //save
            TargetXY.y += 10;  //텍스트 높이 조절
            m_SelfTransform.position = TargetXY; // 위치값 대입
            //표시
            m_TextRenderer.visible = m_TextShadowRenderer.visible = true;
            // Stops any earlier Play chain first, so that two chains never move the same text at
            // once.
            StopAllCoroutines();
            StartCoroutine (Play(0)); 
        }
        else
        {
            // With no HP bar the number stays hidden and m_IsRunning returns to false.
            StartInit();  // 에러나면 취소하고 초기화
        }

        
    }

    /// <summary>
    /// Only Stone_Golem has its own offset: 80 to the right and 40 up, since the y value is
    /// subtracted.
    /// </summary>
    void SetNPCXYGap(CharacterType NpcType)  // NPC별로 숫자 출력 값
    {
        if (NpcType == CharacterType.Stone_Golem) //돌골렘
        {
            GapSetting(80, -40);//돌골렘 출력 값 설정
        }
    }
    void GapSetting(int x, int y)
    {
        m_GapXLen = x;  //몬스터별 출력 x값 값
        m_GapYLen = y; //몬스터별 출력 y값 값
    }

    /// <summary>
    /// Each step schedules the next by starting a new Play with the updated count; the chain ends
    /// once count reaches m_ViewCountMax or m_IsRunning is cleared.
    /// </summary>
    IEnumerator Play(float count)  // 숫자 표시 함수
    {
        if (count < m_ViewCountMax && m_IsRunning)
        {
            count++;
            // The count is raised before the wait, so the first visible change uses count 1.
            yield return new WaitForSeconds(0.01f);

            Vector3 Tran = m_AllText.position;

            if (m_NumberType == NumberType.Damage)  //데미지 표시 애니메이션
            {
                // Steps 1 and 2 show the pop: white text at 1.5 times the base scale, shifted 10
                // left and 10 up from the anchor.
                if (count >= 0 && count < 3)  // 1 ~ 3
                {
                    m_TextRenderer.color = Color.white; //숫자폰트 흰색
                    m_TextScale = m_SaveScale * 1.5f; // 스케일링을 커진 상태로 대입
                    Tran.x = m_SaveTran.x - 10f; // 보여지는 구간까지는 음수로 이동
                    Tran.y = m_SaveTran.y + 10f;
                }
                // The scale test makes this happen once, at step 3, snapping back to the anchor
                // and the base scale.
                if (count >= 3 && count < 9 && m_TextScale > m_SaveScale) // 3 ~ 9
                {
                    Tran = m_SaveTran;  //돌아오기
                    m_TextScale = m_SaveScale; //스케일링 원래대로 대입
                }
                if (count >= 9 && count < m_ViewCountMax) //9 ~ 1초
                {
                    // Step 9 switches from white to the saved color, which also resets alpha
                    // before the fade starts.
                    if (count == 9)
                    {
                        m_TextRenderer.color = m_SaveColor; //숫자폰트 색상
                    }
                    if (count >= 9 && count < 13) //9 ~ 1  보여지는 구간
                    {
                        Tran.y += m_OneTwoLen/2;
                    }
                    else if (count >= 13) // 보여지는 구간 이후
                    {
                        // The rise shrinks as count grows, because m_ViewCountMax - count falls
                        // toward 1.
                        Tran.y += (m_ViewCountMax - count) * m_DamageMoveSpeed;  // += 플러스(점점 이동 커지게)
                    }
                    // The fade stops once alpha reaches 0.1 or below, so the damage number never
                    // fully disappears before it is hidden.
                    if (m_TextRenderer.color.a > 0.1f)
                    {
                        m_TextRenderer.color.a -= m_FadeOutANum * 2;
                    }
                }

            }
            else if (m_NumberType == NumberType.Heal)//회복 애니메이션
            {
                // Step 1 sets the heal's start point 10 left of the anchor and applies its color,
                // and later steps rise from there.
                if(count <= 1)
                {
                    Tran.y = m_SaveTran.y;
                    Tran.x = m_SaveTran.x - 10f; // 보여지는 구간까지는 음수로 이동
                    m_TextRenderer.color = m_SaveColor; //숫자출력
                }
                Tran.y += (m_ViewCountMax - count) * m_HealMoveSpeed; // += 플러스(점점 이동 커지게)

                if (m_TextRenderer.color.a > 0.01f)
                {
                    m_TextRenderer.color.a -= m_FadeOutANum;
                }
            }

            // On the last step the text is hidden, but this pass still applies scale and position,
            // and the Play started below exits at once.
            if (count >= m_ViewCountMax)
            {
                StartInit();  //숫자 애니메이션 끝나면 초기화 해줌
            }

            m_AllText.localScale = new Vector3(m_TextScale, m_TextScale, m_TextScale);
            // Keeps the shadow's alpha matched to the main text so that both fade together.
            if(m_TextShadowRenderer.color.a != m_TextRenderer.color.a)
            {
                m_TextShadowRenderer.color.a = m_TextRenderer.color.a;
            }
            m_AllText.position = Tran;
            StartCoroutine(Play(count));
        }
    }
   
}
