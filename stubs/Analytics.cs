// Stand-in for the analytics SDK: no analytics server is reached; each design event is printed as a line.
using System;

namespace AnalyticsSDK
{
    public static class Analytics
    {
        public static void DesignEvent(string eventName)
        {
            Console.WriteLine("analytics: " + eventName);
        }
    }
}
