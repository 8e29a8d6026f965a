/*
 * Runs the power-up dashboard. Each rewarded video watched raises UserData.m_DashboardRewardIndex
 * by one, up to 5, sets TurntablePower from m_AddReward and adds m_AddTime seconds to
 * TurntableDelay. The pointer's z rotation is lerped over half a second from the tier it showed to
 * the current tier, after which its animation restarts and the button follows video availability
 * again. While TurntableDelay is above 1 the remaining time is shown. When the delay stops being
 * above 1, the label is hidden, the pointer lerp restarts and the texts fall back to the tier 0
 * and 1 values. Update does work only while IsOpen.
 */
using System;
using GameBasic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDashboard : MenuManager
{

    [Header("Dashboard")]
    public RectTransform m_Pointer;
    [Space(20)]

    [Header("Anim")]
    public Animation m_PointerAnim;
    [Space(20)]

    [Header("Button")]
    public Button m_CloseButton;
    public Button m_GetBuffButton;
    [Space(20)]

    [Header("Text")]
    public Text m_TitleText;
    public Text m_CurrentDashboardText;
    public Text m_CurrentDashboardTime;
    public Text m_TipsText;
    public Text m_NextBonusText;
    public Text m_GetBuffButText;
    [Header("Attribute")]

    private UserData userdata;
    private UnityADSClass ADSClass;
    /// <summary>
    /// The four tables below are all indexed by tier 0–5 and must keep six entries each; for
    /// example, tier 5 means ×5 attack for another 600 seconds.
    /// </summary>
    private float[] m_Angle = new float[] { 0.8f, 0.4f, 0f, -.4f, -.8f, -1f };
    private string[] m_TextStr = new string[] { "No Time", "+2Min", "+3Min","+4Min","+5Min","+10Min" };
    /// <summary>
    /// Tier the pointer currently shows; it is the lerp's start and is set to the current tier when
    /// the lerp ends.
    /// </summary>
    private int m_TempRewardIndex;
    private float[] m_AddTime = new float[] { 0, 120, 180, 240, 300, 600 };
    private int[] m_AddReward = new int[] { 1, 2, 3, 4, 5, 5 };

    private TimeCounter m_LerpTime = new TimeCounter();
    private float TempAngle;

    /// <summary>
    /// While false, the button's interactable state stops following video availability, which keeps
    /// it disabled during the pointer lerp.
    /// </summary>
    private bool m_CanUpdateADS = false;

    private void Awake()
    {
        userdata = UserData.instance;
        ADSClass = UnityADSClass.m_Instance;
        m_TempRewardIndex = userdata.m_DashboardRewardIndex;

        m_CloseButton.onClick.AddListener(() => { Close(); });
        // The event name uses the next tier capped at 5: index 2 logs "power_x3", index 5 logs
        // "power_x5".
        m_GetBuffButton.onClick.AddListener(() => { GameController.instance.GADesignEvent("power_x" + ((userdata.m_DashboardRewardIndex + 1) < 5 ? (userdata.m_DashboardRewardIndex + 1) : 5) + "_click_behave");
            // Set while the video plays; GetBuff, the close callback and the no-ad callback each
            // clear it.
            userdata.IsPlayTurntableADS = true;
            ADSClass.NewShowVideoADS(GetBuff, () =>
            {
                userdata.IsPlayTurntableADS = false;
            }, () => { userdata.IsPlayTurntableADS = false; GameController.instance.GADesignEvent("power_x" + userdata.m_DashboardRewardIndex + "_click : ADSType-NoAD"); });
        });
    }

    private void Update()
    {
        if (IsOpen)
        {

            if (m_CanUpdateADS)
            {
                m_GetBuffButton.interactable = ADSClass.m_HasVideoADS;
            }

            if (m_LerpTime.HasTarget() && !m_LerpTime.ReachTarget())
            {
                m_LerpTime.Update();
                // For example, lerping from tier 1 (0.4) to tier 2 (0) at a Completion of 0.5
                // gives 0.2.
                TempAngle = Mathf.Lerp(m_Angle[m_TempRewardIndex], m_Angle[userdata.m_DashboardRewardIndex], m_LerpTime.Completion);

                // The table value goes straight into the quaternion's z with w fixed at 1, without
                // an Euler conversion.
                m_Pointer.rotation = new Quaternion(0,0, TempAngle,1);
                
            }

            // Zeroing the counter makes this end step run once, then restores the animation and
            // the button's tracking.
            if (m_LerpTime.HasTarget() && m_LerpTime.ReachTarget())
            {
                SetLerpTime(0);
                m_PointerAnim.Play();
                m_CanUpdateADS = true;
                m_TempRewardIndex = userdata.m_DashboardRewardIndex;
                m_GetBuffButton.interactable = ADSClass.m_HasVideoADS;
            }
            // The remaining time is formatted by FloatInHMS.
            if (userdata.TurntableDelay > 1)
            {
                if (!m_CurrentDashboardTime.gameObject.activeSelf)
                {
                    m_CurrentDashboardTime.gameObject.SetActive(true);
                }
                m_CurrentDashboardTime.text = GameMain.instance.FloatInHMS(userdata.TurntableDelay);
            }
            else if (m_CurrentDashboardTime.gameObject.activeSelf)
            {
                m_CurrentDashboardTime.gameObject.SetActive(false);
                SetLerpTime(0.5f);
                m_PointerAnim.Stop();
                m_CurrentDashboardText.text = GameMain.instance.GetGameLanguageText("ATKBonus") + "×" + m_AddReward[0];
                m_NextBonusText.text = GameMain.instance.GetGameLanguageText("ATKBonus") + "<color=#06FA25>×" + m_AddReward[1] + "</color>," + GameMain.instance.GetGameLanguageText("DashboardTime") + "<color=#06FA25>" + m_TextStr[1] + "</color>";
                m_GetBuffButText.text = m_TextStr[1];
            }
        }
    }

    private void SetLerpTime(float t)
    {
        m_LerpTime.SetTarget(t);
        m_LerpTime.Start();
    }

    private void GetBuff()
    {
        userdata.IsPlayTurntableADS = false;
        // Clamped at 5, so a further video at tier 5 keeps ×5 and adds another 600 seconds.
        userdata.m_DashboardRewardIndex++;
        if (userdata.m_DashboardRewardIndex >= 5)
        {
            userdata.m_DashboardRewardIndex = 5;
        }
        GameController.instance.GADesignEvent("power_x" + userdata.m_DashboardRewardIndex + "_click : ADSType-2");
        userdata.TurntablePower = m_AddReward[userdata.m_DashboardRewardIndex];
        userdata.TurntableDelay += m_AddTime[userdata.m_DashboardRewardIndex];

        // A lerp already running is not restarted; it keeps m_TempRewardIndex as its start and
        // picks up the new tier as its end.
        if (!m_LerpTime.HasTarget()) SetLerpTime(0.5f);
        m_PointerAnim.Stop();
        m_CanUpdateADS = false;
        m_GetBuffButton.interactable = false;
        m_CurrentDashboardText.text = GameMain.instance.GetGameLanguageText("ATKBonus") + "×" + m_AddReward[userdata.m_DashboardRewardIndex];
        m_NextBonusText.text = GameMain.instance.GetGameLanguageText("ATKBonus") + "<color=#06FA25>×" + m_AddReward[GetNextRewardIndex()] + "</color>," + GameMain.instance.GetGameLanguageText("DashboardTime") + "<color=#06FA25>" + m_TextStr[GetNextRewardIndex()] + "</color>";
        m_GetBuffButText.text = m_TextStr[GetNextRewardIndex()];
    }

    /// <summary>
    /// Next tier for labels, clamped at 5: 2 gives 3, 5 gives 5.
    /// </summary>
    private int GetNextRewardIndex()
    {
        if(userdata.m_DashboardRewardIndex >= 5)
        {
            return 5;
        }
        return userdata.m_DashboardRewardIndex + 1;
    }

    [ContextMenu("Open")]
    public void Open()
    {
        OpenPanel(delegate
        {
            m_TitleText.font = GameMain.uiMain.ChangeFont();
            m_TipsText.font = GameMain.uiMain.ChangeFont();
            m_CurrentDashboardText.font = GameMain.uiMain.ChangeFont();
            m_NextBonusText.font = GameMain.uiMain.ChangeFont();
            m_GetBuffButText.font = GameMain.uiMain.ChangeFont();

            m_TitleText.text = GameMain.instance.GetGameLanguageText("PowerUp");
            m_TipsText.text = GameMain.instance.GetGameLanguageText("Buffincrease");
            m_CurrentDashboardText.text = GameMain.instance.GetGameLanguageText("ATKBonus") + "×" + m_AddReward[userdata.m_DashboardRewardIndex];
            m_NextBonusText.text = GameMain.instance.GetGameLanguageText("ATKBonus") + "<color=#06FA25>×" + m_AddReward[GetNextRewardIndex()] + "</color>," + GameMain.instance.GetGameLanguageText("DashboardTime") + "<color=#06FA25>" + m_TextStr[GetNextRewardIndex()] + "</color>";
            m_GetBuffButText.text = m_TextStr[GetNextRewardIndex()];

            m_GetBuffButton.interactable = ADSClass.m_HasVideoADS;


            m_TempRewardIndex = userdata.m_DashboardRewardIndex;
            // Snaps the pointer to the current tier with no lerp.
            m_Pointer.rotation = new Quaternion(0, 0, m_Angle[m_TempRewardIndex], 1);
            m_PointerAnim.Play();
            m_CanUpdateADS = true;

            GameController.instance.GADesignEvent("power_open");
        }
        );
    }

    public void Close()
    {
        ClosePanel(delegate
        {
            // Stops the animation and pauses the button's ad tracking until the next Open.
            m_PointerAnim.Stop();
            m_CanUpdateADS = false;
            GameController.instance.GADesignEvent("power_close");
        }
    );
    }
}
