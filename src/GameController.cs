/*
 * Exposes the last woken instance statically and forwards design event names to the analytics SDK.
 */
using AnalyticsSDK;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    private void Awake()
    {
        instance = this;
    }

    public void GADesignEvent(string eventName)
    {
        Analytics.DesignEvent(eventName);
    }
}
