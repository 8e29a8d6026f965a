using System;
using System.IO;
using System.Linq;
using AdsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // The start's scene over a new save folder holding this user data, with these ads ready,
    // after its first frame.
    public static UICollectMaskPanel Start(string userData = null, string ads = "video interstitial")
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (userData != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "userdata.json"), userData);
        Ads.m_Ready = ads.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        Program.BuildScene(GameLanguage.En);
        Program.Wait(Program.Frame);
        return GameMain.uiMain._CollectMask;
    }

    public static void Tap(string name)
    {
        Assert.True(GameObject.Find(name).GetComponent<Button>().Tap());
    }
}
