using System.Collections.Generic;
using UnityEngine;

public enum GameLanguage
{
    Cn,
    En,
    Hk
}

public class GameMain : MonoBehaviour
{
    public static GameMain instance;
    public static UIMain uiMain;
    public static WorldRoot worldRoot;

    public GameLanguage _CurrentGameLanguage;
    public bool _CanSaveUserData;

    private string[] m_Units = new string[] { "", "K", "M", "B", "T" };
    // Each key's text in Cn, En and Hk, in the order of GameLanguage.
    private Dictionary<string, string[]> m_LanguageTexts = new Dictionary<string, string[]>
    {
        { "Welcome", new string[] { "欢迎回来!\n离线期间您获得了:", "Welcome back!\nWhile you were away you earned:", "歡迎回來!\n離線期間您獲得了:" } },
        { "PowerUp", new string[] { "能量提升", "Power Up", "能量提升" } },
        { "Buffincrease", new string[] { "观看视频提升攻击加成", "Watch a video to raise your attack bonus", "觀看視頻提升攻擊加成" } },
        { "ATKBonus", new string[] { "攻击加成", "ATK Bonus ", "攻擊加成" } },
        { "DashboardTime", new string[] { "时间", "Time ", "時間" } },
    };

    private void Awake()
    {
        instance = this;
        UserData.instance = UserData.Load();
    }

    private void Start()
    {
        // Offline gold is pending: the collect panel opens to pay it out.
        if (UserData.instance._TotalDamage > 0)
        {
            uiMain._CollectMask.OpenPanel();
        }
    }

    private void Update()
    {
        UserData userData = UserData.instance;
        // The dashboard buff runs down; at 1 s or below it is over.
        if (userData.TurntableDelay > 0)
        {
            userData.TurntableDelay -= Time.deltaTime;
            if (userData.TurntableDelay <= 1)
            {
                userData.m_DashboardRewardIndex = 0;
                userData.TurntablePower = 1;
                userData.TurntableDelay = 0;
            }
        }
        if (_CanSaveUserData)
        {
            _CanSaveUserData = false;
            userData.Save();
        }
    }

    public string GetGameLanguageText(string key)
    {
        return m_LanguageTexts[key][(int)_CurrentGameLanguage];
    }

    // The amount with its unit, for example (1.5, 1) is "1.5K".
    public string GetCompanyStr(float value, int index)
    {
        return value.ToString(index == 0 ? "0" : "0.##") + m_Units[index];
    }

    public string FloatInHMS(float seconds)
    {
        int s = (int)seconds;
        return string.Format("{0:00}:{1:00}:{2:00}", s / 3600, s % 3600 / 60, s % 60);
    }
}
