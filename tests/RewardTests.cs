using System.Linq;
using AdsSDK;
using UnityEngine;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// Saved state with 1.5 of pending damage at index 1, which the panel shows as "1.5K".
    /// </summary>
    private const string Pending = "{\"_TotalDamage\":1.5,\"_TotalDamageIndex\":1}";

    [Fact]
    public void OfflineRewardCountsUpThenCollects()
    {
        UICollectMaskPanel panel = Game.Start(Pending);
        Assert.Equal("Welcome back!\nWhile you were away you earned:", panel._WelcomeText.text);
        // The reward counts up over about three seconds, and the collect button stays disabled
        // until the count ends.
        Program.Wait(2.5f);
        Assert.False(panel._CollectButton.interactable);
        Program.Wait(0.5f);
        Assert.Equal("1.5K", panel._GoldText.text);
        Game.Tap("_CollectButton");
        UserData data = UserData.instance;
        // Collecting moves the pending amount into gold at the same index and zeroes _TotalDamage.
        Assert.Equal((1.5f, 1, 0f), (data.gold, data.goldIndex, data._TotalDamage));
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(new[] { true, false }, GameMain.uiMain.m_BallPanel.m_BuyButtons.Select(b => b.interactable));
        // The saved copy only holds the new gold one frame after the tap.
        Program.Wait(Program.Frame);
        Assert.Equal(1.5f, UserData.Load().gold);
    }

    [Fact]
    public void DoubleOffersTwiceTheAmountOnTheFivePanel()
    {
        UICollectMaskPanel panel = Game.Start(Pending);
        Program.Wait(3);
        Game.Tap("_DoubleGoldButton");
        Program.Wait(Program.Frame);
        // Doubling 1.5 at index 1 shows "3K" on the five panel, which replaces the collect panel.
        Assert.Equal("3K", GameMain.uiMain.m_FiveCollectMask.m_FiveGoldText.text);
        Assert.False(panel.gameObject.activeSelf);
        Game.Tap("m_FiveCollectButton");
        Assert.False(GameMain.uiMain.m_FiveCollectMask.gameObject.activeSelf);
        // The five panel closes at once, but its gold is credited one frame later.
        Assert.Equal(0f, UserData.instance.gold);
        Program.Wait(Program.Frame);
        Assert.Equal(3f, UserData.instance.gold);
    }

    [Fact]
    public void ShopRewardIsCreditedASecondAfterTheCount()
    {
        UICollectMaskPanel panel = Game.Start();
        panel.m_IsShop = true;
        panel.m_ShopGold = 2;
        panel.m_ShopGoldIndex = 1;
        panel.OpenPanel();
        // Shop mode hides both buttons and credits the reward itself, one second after the
        // three-second count, with no tap.
        Assert.Equal("After 4Hour \nyou have earned:", panel._WelcomeText.text);
        Assert.False(panel._CollectButton.gameObject.activeSelf || panel._DoubleGoldButton.gameObject.activeSelf);
        Program.Wait(3);
        Assert.Equal(("2K", 0f), (panel._GoldText.text, UserData.instance.gold));
        Program.Wait(1);
        Assert.Equal((2f, 1), (UserData.instance.gold, UserData.instance.goldIndex));
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void DiamondsFlyToTheTopBar()
    {
        UICollectMaskPanel panel = Game.Start();
        // The panel shows 35, and the top bar ends at 45, which is 10 plus 35.
        panel.SaveGameGoldLerpData(10, 45, 35);
        panel.OpenPanel(2);
        Assert.Equal("35", panel.m_D_DiamondsText.text);
        Game.Tap("m_D_CollectButton");
        // Collecting spawns 20 Diamond objects, and all of them are gone within two seconds.
        Assert.Equal(20, Engine.m_Objects.Count(o => o.name == "Diamond"));
        Assert.False(panel.m_DiamondsPanel.activeSelf);
        Program.Wait(2);
        Assert.Equal("45", GameMain.uiMain.m_TopGameGold.text);
        Assert.Equal(0, Engine.m_Objects.Count(o => o.name == "Diamond"));
    }

    [Fact]
    public void MaskLanguageFollowsTheGame()
    {
        UICollectMaskPanel panel = Game.Start(Pending);
        GameMain.instance._CurrentGameLanguage = GameLanguage.Hk;
        panel.UpdateMaskLanguage();
        Assert.Equal("歡迎回來!\n離線期間您獲得了:", panel._WelcomeText.text);
    }

    [Fact]
    public void AddCarriesAcrossIndexes()
    {
        // Each index is a factor of 1000. For example, 999 plus 2 is 1001, which becomes 1.001 at
        // index 1, and 500K plus 600K is 1100K, which becomes 1.1 at index 2. ADDIndex holds the
        // index of the last result.
        Assert.Equal((1.001f, 1), (MathfExpand.ADD(999, 0, 2, 0), MathfExpand.ADDIndex));
        Assert.Equal((1.1f, 2), (MathfExpand.ADD(500, 1, 600, 1), MathfExpand.ADDIndex));
        // 0.25 at index 1 is 250, so adding 250 at index 0 gives 500, and the result drops back to
        // index 0.
        Assert.Equal((500f, 0), (MathfExpand.ADD(0.25f, 1, 250, 0), MathfExpand.ADDIndex));
    }

    [Fact]
    public void CollectWaitsForAnInterstitialFromLevel11OrAPrestige()
    {
        // With an interstitial ready, gold stays 0 until the next frame. With none ready, it is
        // credited on the tap itself. At level 11 and at one prestige, both cases reach 1 after a
        // frame.
        foreach (string ads in new[] { "interstitial", "" })
        {
            foreach (string player in new[] { "\"level\":11", "\"prestigeCount\":1" })
            {
                Game.Start("{\"_TotalDamage\":1," + player + "}", ads);
                Program.Wait(3);
                Game.Tap("_CollectButton");
                Assert.Equal(ads == "" ? 1f : 0f, UserData.instance.gold);
                Program.Wait(Program.Frame);
                Assert.Equal(1f, UserData.instance.gold);
            }
        }
    }

    [Fact]
    public void DoubleAndFiveWithoutAVideo()
    {
        UICollectMaskPanel panel = Game.Start(Pending, "");
        // With no video ready, the double button starts disabled, and invoking it leaves the
        // collect panel open.
        Assert.False(panel._DoubleGoldButton.interactable);
        Program.Wait(3);
        panel._DoubleGoldButton.onClick.Invoke();
        Assert.True(panel.gameObject.activeSelf);
        Ads.m_Ready.Add("interstitial");
        panel._DoubleGoldButton.onClick.Invoke();
        Program.Wait(Program.Frame);
        Assert.True(GameMain.uiMain.m_FiveCollectMask.gameObject.activeSelf);
        Ads.m_Ready.Clear();
        Game.Tap("m_FiveButton");
        // The five option pays five times 1.5, which is 7.5, at once, even with no ad ready.
        Assert.Equal(7.5f, UserData.instance.gold);
    }
}
