/*
 * Registers itself as GameMain.uiMain, holds the panels other scripts reach through it, and
 * animates two top-bar texts. LerpUpGameGold and LerpChangeGold record a start, an amount and a
 * duration and restart a TimeCounter; Update then advances each running counter and redraws its
 * text until the target is reached.
 */
using GameBasic;
using UnityEngine;
using UnityEngine.UI;

public class UIMain : MonoBehaviour
{
    public Font m_CnFont;
    public Font m_EnFont;
    public Text m_TopGameGold;
    public Text m_TopGold;
    public UIBallPanel m_BallPanel;
    public UIBallPanel m_BigBallPanel;
    public UIFiveCollectMask m_FiveCollectMask;
    public UICollectMaskPanel _CollectMask;

    private TimeCounter m_GameGoldTime = new TimeCounter();
    private int m_GameGoldFrom;
    private int m_GameGoldTo;
    private TimeCounter m_GoldTime = new TimeCounter();
    private float m_Gold;
    private int m_GoldIndex;
    private float m_AddGold;
    private int m_AddGoldIndex;

    private void Awake()
    {
        GameMain.uiMain = this;
    }

    private void Start()
    {
        m_TopGold.text = GameMain.instance.GetCompanyStr(UserData.instance.gold, UserData.instance.goldIndex);
    }

    private void Update()
    {
        // Before the first Lerp call no target is set, so nothing is redrawn.
        if (m_GameGoldTime.HasTarget() && !m_GameGoldTime.ReachTarget())
        {
            m_GameGoldTime.Update();
            // From 100 to 200 over 2 s, after 0.5 s the completion is 0.25 and the text reads 125.
            m_TopGameGold.text = ((int)Mathf.Lerp(m_GameGoldFrom, m_GameGoldTo, m_GameGoldTime.Completion)).ToString();
        }
        if (m_GoldTime.HasTarget() && !m_GoldTime.ReachTarget())
        {
            m_GoldTime.Update();
            // ADD runs first and sets ADDIndex, which the second argument then reads; adding 500
            // to 1.5K halfway gives 1500 + 250 = 1750, shown as 1.75K.
            m_TopGold.text = GameMain.instance.GetCompanyStr(MathfExpand.ADD(m_Gold, m_GoldIndex, m_AddGold * m_GoldTime.Completion, m_AddGoldIndex), MathfExpand.ADDIndex);
        }
    }

    public Font ChangeFont()
    {
        // Cn and Hk share the Chinese font.
        return GameMain.instance._CurrentGameLanguage == GameLanguage.En ? m_EnFont : m_CnFont;
    }

    public UIBallPanel GetBallPanel()
    {
        return m_BallPanel;
    }

    public UIBallPanel GetBigBallPanel()
    {
        return m_BigBallPanel;
    }

    public void LerpUpGameGold(int from, int to, float seconds)
    {
        m_GameGoldFrom = from;
        m_GameGoldTo = to;
        m_GameGoldTime.SetTarget(seconds);
        m_GameGoldTime.Start();
    }

    public void LerpChangeGold(float gold, int goldIndex, float add, int addIndex, float seconds)
    {
        m_Gold = gold;
        m_GoldIndex = goldIndex;
        m_AddGold = add;
        m_AddGoldIndex = addIndex;
        m_GoldTime.SetTarget(seconds);
        m_GoldTime.Start();
    }
}
