/*
 * Shows the offline-earnings collect dialog. When enabled, it counts a gold figure up from zero
 * over three seconds and then enables the collect button. The figure is either the player's
 * accumulated offline damage total or, in shop mode, m_ShopGold. In shop mode both buttons are
 * hidden, and once the count finishes a TimedAction adds m_ShopGold to the player's gold and hides
 * the panel. Otherwise the collect and double buttons go through UnityADSClass ad calls before the
 * reward is paid. A separate diamonds sub-panel is filled by SaveGameGoldLerpData and animated by
 * CollectGameGold, so the save call must come first.
 */
using GameBasic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICollectMaskPanel : MonoBehaviour
{
    #region 变量
    [Header("GoldCollectPanel")]
    public GameObject m_GoldCollectPanel;
    public Text _WelcomeText;
    public Text _GoldText;
    public Button _CollectButton;
    public Button _DoubleGoldButton;

    /// <summary>
    /// Value of the non-shop count-up at the current frame; ReSetTimer puts it back to zero.
    /// </summary>
    private float _currentChangeGold;
    public bool m_Receive = false;
    /// <summary>
    /// Index into the three duration-label arrays; it must be 0–3 or GetShopTipsText throws.
    /// </summary>
    public int m_ShopIndex;
    /// <summary>
    /// When true the panel shows a shop payout instead of offline damage, hides both buttons and
    /// pays out on its own after the count-up.
    /// </summary>
    public bool m_IsShop;
    /// <summary>
    /// Amount and its magnitude index, always passed together as a pair to GetCompanyStr,
    /// LerpChangeGold and MathfExpand.ADD.
    /// </summary>
    public float m_ShopGold;
    public int m_ShopGoldIndex;
    /// <summary>
    /// While true, Update still advances the timer but stops rewriting the gold text.
    /// </summary>
    private bool m_CloseDelay = false;
    /// <summary>
    /// One array per language, all indexed by m_ShopIndex, so the four entries must stay in the
    /// same order across the three arrays.
    /// </summary>
    private string[] m_ShopTipsTextCn = new string[] { "4小时", "24小时", "7天", "14天" };
    private string[] m_ShopTipsTextEn = new string[] { "4Hour", "24Hour", "7Day", "14Day" };
    private string[] m_ShopTipsTextHk = new string[] { "4小時", "24小時", "7天", "14天" };
    /// <summary>
    /// Drives the count-up; Update checks HasTarget before using it, and SetTarget(0) is how the
    /// code stops it.
    /// </summary>
    private TimeCounter time = new TimeCounter();
    /// <summary>
    /// Pending shop payout, ticked from Update; OnEnable clears it so a payout left from an earlier
    /// showing is dropped.
    /// </summary>
    private TimedAction m_TimedAct;


    [Header("DiamondsPanel")]
    public GameObject m_DiamondsPanel;
    public Text m_D_WelcomeText;
    public Text m_D_DiamondsText;
    public Image m_D_DiamondsImage;
    public Button m_D_CollectButton;

    /// <summary>
    /// Start value, end value and added amount for the diamonds animation, written by
    /// SaveGameGoldLerpData and read by CollectGameGold.
    /// </summary>
    private int m_SaveGameGold;
    private int m_LerpGameGold;
    private int m_AddGameGold;
    #endregion
    #region 方法


    /// <summary>
    /// Builds the "after &lt;duration&gt; you have earned" line in the current language; an
    /// unhandled language yields the literal "Null".
    /// </summary>
    private string GetShopTipsText(int index)
    {
        switch (GameMain.instance._CurrentGameLanguage)
        {
            case GameLanguage.Cn:
                return "经过 " + m_ShopTipsTextCn[index] + " \n您获得了:";
            case GameLanguage.En:
                return "After " + m_ShopTipsTextEn[index] + " \nyou have earned:";
            case GameLanguage.Hk:
                return "經過 " + m_ShopTipsTextHk[index] + " \n您獲得了:";
        }
        return "Null";

    }

    private void Awake()
    {

        // Starts the counter with a zero target so Update has nothing to count until OnEnable sets
        // a three-second target.
        time.SetTarget(0);
        time.Start();
    }

    void Start()
    {
        _CollectButton.onClick.AddListener(() => { CollectOnClick(); });
        _DoubleGoldButton.onClick.AddListener(() => { DoubleCollectOnClick(); });

        // Fonts are chosen once in Start, so a later language switch does not refresh them here.
        _WelcomeText.font = GameMain.uiMain.ChangeFont();
        m_D_WelcomeText.font = GameMain.uiMain.ChangeFont();
    }

    public void CollectGameGold()
    {
        // The effect is capped at 20 pieces: adding 35 diamonds spawns 20, adding 7 spawns 7.
        GameMain.worldRoot.StartDiamondsEffect((m_AddGameGold <= 20) ? m_AddGameGold : 20, Vector2.zero, GameMain.uiMain.m_TopGameGold.transform.position);
        // Animates the top gold counter from the saved value to the target value, with 2 as the
        // duration argument.
        GameMain.uiMain.LerpUpGameGold(m_SaveGameGold, m_LerpGameGold, 2);
        m_DiamondsPanel.SetActive(false);
    }

    public void UpdateMaskLanguage()
    {
        if (m_IsShop)
        {
            _WelcomeText.text = GetShopTipsText(m_ShopIndex);
        }
        else
        {
            _WelcomeText.text = GameMain.instance.GetGameLanguageText("Welcome");
        }

    }

    /// <summary>
    /// Display Panel
    /// </summary>

    private void OnEnable()
    {
        // The object is already active inside OnEnable, so this call only turns on the gold
        // sub-panel.
        OpenPanel(1);
        UpdateMaskLanguage();
        ReSetTimer();
        // Drops any payout still scheduled from a previous showing before the new count-up starts.
        m_TimedAct = null;
        _CollectButton.gameObject.SetActive(!m_IsShop);
        _DoubleGoldButton.gameObject.SetActive(!m_IsShop);
        // Availability of a video ad is read once on open and not refreshed while the panel stays
        // up.
        _DoubleGoldButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;
        // Collect stays disabled until the count-up finishes; Update enables it again.
        ButtonInteractable(false);
        GameController.instance.GADesignEvent("offline_reward_12.27");
    }


    public void SaveGameGoldLerpData(int from, int to, int add)
    {
        m_SaveGameGold = from;
        m_LerpGameGold = to;
        m_AddGameGold = add;
        // The "0" format prints the added amount with no decimals.
        m_D_DiamondsText.text = add.ToString("0");
    }

    public void OpenPanel(int index = 1)
    {
        // Index 1 forces the whole object active, which fires OnEnable if it was inactive. Index 2
        // only shows the diamonds sub-panel. Other values do nothing.
        if (index == 1)
        {
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
            m_GoldCollectPanel.SetActive(true);
        }
        else if (index == 2)
        {
            m_DiamondsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Collect Timer Controller
    /// </summary>

    public void ReSetTimer()
    {
        _currentChangeGold = 0;
        time.SetTarget(3);
        time.Start();
    }

    public void SetTimerTarGet(float time)
    {
        this.time.SetTarget(time);
        this.time.Start();
    }

    void Update()
    {
        if (m_TimedAct != null)
            m_TimedAct.Update();

        // While counting, the text shows Lerp(0, total, Completion); for example, a Completion of
        // 0.5 with a total of 1000 shows 500.
        if (time.HasTarget() && !time.ReachTarget())
        {
            time.Update();
            if (!m_CloseDelay)
            {
                if (m_IsShop)
                {
                    _GoldText.text = GameMain.instance.GetCompanyStr(Mathf.Lerp(0, m_ShopGold, time.Completion), m_ShopGoldIndex);
                }
                else
                {
                    _currentChangeGold = Mathf.Lerp(0, UserData.instance._TotalDamage, time.Completion);
                    _GoldText.text = GameMain.instance.GetCompanyStr(_currentChangeGold, UserData.instance._TotalDamageIndex);
                }
            }
        }

        // The timer is reset to zero at the end of this block, so the block runs once per
        // count-up.
        if (time.HasTarget() && time.ReachTarget())
        {
            if (m_IsShop)
            {
                // The payout runs through a TimedAction built with 1f and 1 instead of
                // immediately.
                m_TimedAct = new TimedAction(delegate ()
                {
                    // The gold animation is started with the gold value before the addition, so it
                    // must run before the new total is stored.
                    GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, m_ShopGold, m_ShopGoldIndex, 1.5f);
                    UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, m_ShopGold, m_ShopGoldIndex);
                    // MathfExpand.ADD leaves the resulting index in ADDIndex, so it is read
                    // straight after the call.
                    UserData.instance.goldIndex = MathfExpand.ADDIndex;
                    gameObject.SetActive(false);
                }
              , 1f, 1);
                m_TimedAct.Start();
            }
            ButtonInteractable(true);
            SetTimerTarGet(0);
        }
    }

    #endregion

    public void CollectOnClick()
    {
        SetTimerTarGet(0);
        GameController.instance.GADesignEvent("click_offline_collect_behave");
        // Players below level 11 with no prestige collect without an interstitial. Everyone else
        // is offered one, and OfflineCollect(1, 1) runs whether or not an ad is shown.
        if(UserData.instance.level <11 && UserData.instance.GetPrestigeCount() < 1)
        {
            UnityADSClass.m_Instance.OfflineCollect(1, 1);
            return;
        }
        UnityADSClass.m_Instance.NewShowInteritals(() => {
            UnityADSClass.m_Instance.OfflineCollect(1, 1);
            GameController.instance.GADesignEvent("click_offline_collect_12.27 : ADSType-1");
        }, () => {
            UnityADSClass.m_Instance.OfflineCollect(1, 1);
            GameController.instance.GADesignEvent("click_offline_collect_12.27 : ADSType-NoAD");
        });

    }
    /// <summary>
    /// Adds the offline total times doubel to gold, zeroes the total and marks data for saving. For
    /// example, doubel 2 with a total of 300 adds 600.
    /// </summary>
    private void COLLECTADS(int doubel =1)
    {
        GameMain.uiMain.LerpChangeGold(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage * doubel, UserData.instance._TotalDamageIndex, 1.5f);
        UserData.instance.gold = MathfExpand.ADD(UserData.instance.gold, UserData.instance.goldIndex, UserData.instance._TotalDamage* doubel, UserData.instance._TotalDamageIndex);
        UserData.instance.goldIndex = MathfExpand.ADDIndex;
        UserData.instance._TotalDamage = 0;
        UserData.instance._TotalDamageIndex = 0;
        GameMain.instance._CanSaveUserData = true;

        // Ball panels are refreshed after the gold change so their item info reflects the new
        // amount.
        GameMain.uiMain.GetBallPanel().NewUpdateBallItemInfo();
        GameMain.uiMain.GetBigBallPanel().NewUpdateBigBallItemInfo();

        gameObject.SetActive(false);
    }

    private void DoubleCollectOnClick()
    {
        GameController.instance.GADesignEvent("click_offline_collectDouble_behave");
        // The lambda captures ADSType, so DoubleCallBack sees the value returned by
        // ShowVedioOrInteritals only if the callback runs after this assignment.
        int ADSType = 0;
        ADSType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() => { DoubleCallBack(ADSType); }, null, () => {  GameController.instance.GADesignEvent("click_offline_collectDouble_12.27 : ADSType-NoAD"); });
    }

    private void DoubleCallBack(int adstype)
    {
        GameController.instance.GADesignEvent("click_offline_collectDouble_12.27 : ADSType-" + adstype);
        // Opens the five-times mask with double the offline total. Its first callback collects
        // with GetOfflineGold(2) and its second goes through a video to OfflineCollectFive. Both
        // hide the mask.
        GameMain.uiMain.m_FiveCollectMask.StartFiveCollectMask(UserData.instance._TotalDamage * 2, UserData.instance._TotalDamageIndex, () =>
        {
            GameController.instance.GADesignEvent("X5_click_collect_behave");
            UnityADSClass.m_Instance.NewShowInteritals(() =>
            {
                UnityADSClass.m_Instance.GetOfflineGold(2);
                GameController.instance.GADesignEvent("X5_click_collect : ADSType-1");
            }
            , () =>
            {
                UnityADSClass.m_Instance.GetOfflineGold(2);
                GameController.instance.GADesignEvent("X5_click_collect : ADSType-NoAD");
            }
            );

            GameMain.uiMain.m_FiveCollectMask.gameObject.SetActive(false);
        },
        () =>
        {
            GameController.instance.GADesignEvent("X5_click_X5_behave");
            int ADSType = 0;
            ADSType = UnityADSClass.m_Instance.ShowVedioOrInteritals(() => { GameController.instance.GADesignEvent("X5_click_X5 : ADSType-" + ADSType); UnityADSClass.m_Instance.OfflineCollectFive(); }, null, () => { GameController.instance.GADesignEvent("X5_click_X5 : ADSType-NoAD"); UnityADSClass.m_Instance.OfflineCollectFive(); });

            GameMain.uiMain.m_FiveCollectMask.gameObject.SetActive(false);
        }
        , 2, true);
        // This dialog is hidden and the ads-playing flag cleared right after the mask is opened.
        GameMain.uiMain._CollectMask.gameObject.SetActive(false);
        UnityADSClass.m_Instance.m_ADSPlaying = false;
    }

    /// <summary>
    /// Only the collect button is toggled; the double button's state comes from ad availability in
    /// OnEnable.
    /// </summary>
    public void ButtonInteractable(bool on)
    {
        _CollectButton.interactable = on;
    }
}
