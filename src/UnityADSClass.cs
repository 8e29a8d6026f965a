/*
 * Wraps the ads SDK: each show method tries placements in turn and runs noAd when none is ready,
 * and m_ADSPlaying stays true from a shown ad until the SDK's close callback. The offline methods
 * pass a multiplier to the collect panel by message.
 */
using AdsSDK;
using UnityEngine;
using UnityEngine.Events;

public class UnityADSClass : MonoBehaviour
{
    public static UnityADSClass m_Instance;
    public bool m_ADSPlaying;

    public bool m_HasVideoADS
    {
        get { return Ads.IsReady("video"); }
    }

    private void Awake()
    {
        m_Instance = this;
    }

    public void NewShowInteritals(UnityAction shown, UnityAction noAd)
    {
        // No failure callback is given, so an interstitial closed early is ignored.
        if (!Show("interstitial", shown, null)) noAd();
    }

    // Returns the type shown: 2 a video, 1 an interstitial, 0 none (and noAd runs).
    public int ShowVedioOrInteritals(UnityAction done, UnityAction failed, UnityAction noAd)
    {
        if (Show("video", done, failed)) return 2;
        if (Show("interstitial", done, failed)) return 1;
        noAd();
        return 0;
    }

    public void NewShowVideoADS(UnityAction done, UnityAction failed, UnityAction noAd)
    {
        if (!Show("video", done, failed)) noAd();
    }

    public void OfflineCollect(int doubel, int times)
    {
        // Calls any COLLECTADS method on the collect panel's components with doubel × times, 5 for
        // OfflineCollectFive.
        GameMain.uiMain._CollectMask.SendMessage("COLLECTADS", doubel * times);
    }

    public void GetOfflineGold(int doubel)
    {
        OfflineCollect(doubel, 1);
    }

    public void OfflineCollectFive()
    {
        OfflineCollect(5, 1);
    }

    private bool Show(string placement, UnityAction done, UnityAction failed)
    {
        if (!Ads.IsReady(placement)) return false;
        m_ADSPlaying = true;
        Ads.Show(placement, finished =>
        {
            m_ADSPlaying = false;
            // failed may be null, as for interstitials.
            if (finished) done();
            else failed?.Invoke();
        });
        return true;
    }
}
