// Stand-in for the ads SDK: no ad network is reached. A placement is ready unless the environment
// variable ADS is "off" (a test may set m_Ready); a shown ad closes on the next frame, watched through.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdsSDK
{
    public static class Ads
    {
        public static List<string> m_Ready = Environment.GetEnvironmentVariable("ADS") == "off" ? new List<string>() : new List<string> { "video", "interstitial" };

        public static bool IsReady(string placement)
        {
            return m_Ready.Contains(placement);
        }

        public static void Show(string placement, Action<bool> onClosed)
        {
            Engine.NextFrame(() => onClosed(true));
        }
    }
}
