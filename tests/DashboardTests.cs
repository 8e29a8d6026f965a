/*
 * xUnit tests that drive the dashboard through the scene the start builds: Open starts a fresh
 * game, taps PowerButton and returns the dashboard, and each test taps its buttons, steps frames
 * with Program.Wait and checks texts, UserData and the pointer.
 */
using AdsSDK;
using UnityEngine;
using Xunit;

public class DashboardTests
{
    private static UIDashboard Open()
    {
        Game.Start();
        Game.Tap("PowerButton");
        return GameObject.Find("UIDashboard").GetComponent<UIDashboard>();
    }

    [Fact]
    public void OpenShowsTheCurrentLevel()
    {
        UIDashboard dashboard = Open();
        Assert.Equal(("Power Up", "Watch a video to raise your attack bonus"), (dashboard.m_TitleText.text, dashboard.m_TipsText.text));
        Assert.Equal("ATK Bonus ×1", dashboard.m_CurrentDashboardText.text);
        Assert.Equal("ATK Bonus <color=#06FA25>×2</color>,Time <color=#06FA25>+2Min</color>", dashboard.m_NextBonusText.text);
        Assert.Equal("+2Min", dashboard.m_GetBuffButText.text);
        Assert.True(dashboard.m_GetBuffButton.interactable);
        Assert.Equal(0.8f, dashboard.m_Pointer.rotation.z);
        Assert.True(dashboard.m_PointerAnim.isPlaying);
    }

    [Fact]
    public void GetBuffRaisesTheLevelAfterTheVideo()
    {
        UIDashboard dashboard = Open();
        UserData data = UserData.instance;
        Game.Tap("m_GetBuffButton");
        // The stub ad closes on the next frame, so one frame runs the video's completion callback.
        Program.Wait(Program.Frame);
        Assert.Equal((1, 2, false), (data.m_DashboardRewardIndex, data.TurntablePower, data.IsPlayTurntableADS));
        Assert.Equal(("ATK Bonus ×2", "+3Min"), (dashboard.m_CurrentDashboardText.text, dashboard.m_GetBuffButText.text));
        Assert.False(dashboard.m_GetBuffButton.interactable);
        // Half a second is 16 frames, by which the pointer has reached 0.4 and the button is
        // interactable again.
        Program.Wait(0.5f);
        Assert.Equal(0.4f, dashboard.m_Pointer.rotation.z, 0.0001f);
        Assert.True(dashboard.m_GetBuffButton.interactable);
        // With no placement ready the tap finds no ad, so the level stays at 1.
        Ads.m_Ready.Clear();
        Game.Tap("m_GetBuffButton");
        Assert.Equal((1, false), (data.m_DashboardRewardIndex, data.IsPlayTurntableADS));
    }

    [Fact]
    public void BuffTimeCountsDownThenTheDashboardResets()
    {
        UIDashboard dashboard = Open();
        Game.Tap("m_GetBuffButton");
        // The first buff lasts 120 s; after 61 s, 59 s remain.
        Program.Wait(61);
        Assert.Equal("00:00:59", dashboard.m_CurrentDashboardTime.text);
        // By 120 s in all, GameMain's countdown has passed 1 s and cleared the buff, so the
        // dashboard falls back to its first level.
        Program.Wait(59);
        Assert.False(dashboard.m_CurrentDashboardTime.gameObject.activeSelf);
        Assert.Equal(("ATK Bonus ×1", "+2Min"), (dashboard.m_CurrentDashboardText.text, dashboard.m_GetBuffButText.text));
        Assert.Equal((0, 1), (UserData.instance.m_DashboardRewardIndex, UserData.instance.TurntablePower));
        Assert.Equal(0.8f, dashboard.m_Pointer.rotation.z, 0.0001f);
    }

    [Fact]
    public void CloseHidesTheDashboard()
    {
        UIDashboard dashboard = Open();
        Game.Tap("m_CloseButton");
        Assert.False(dashboard.IsOpen || dashboard.m_PointerAnim.isPlaying);
    }

    [Fact]
    public void BuffsStopAtTheTopLevelAndTheirTimeStacks()
    {
        UIDashboard dashboard = Open();
        for (int i = 0; i < 6; i++)
        {
            Game.Tap("m_GetBuffButton");
            Program.Wait(0.5f);
        }
        Assert.Equal((5, 5), (UserData.instance.m_DashboardRewardIndex, UserData.instance.TurntablePower));
        // Five taps raise the level to 5 adding 2, 3, 4, 5 and 10 minutes, the sixth adds 10 more
        // at the top, and six 0.5 s waits count down 3 s: 2040 − 3 = 2037.
        Assert.Equal(120 + 180 + 240 + 300 + 600 + 600 - 3f, UserData.instance.TurntableDelay);
        Assert.Equal("+10Min", dashboard.m_GetBuffButText.text);
    }
}
