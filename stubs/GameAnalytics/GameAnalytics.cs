// Stand-in for the GameAnalytics Unity SDK's static GameAnalytics class. Each call only records
// itself with Debug.Log. The SDK's enums (GAResourceFlowType ...) live in src/GameAnalyticsSDK/,
// which this assembly cannot see, so the flow type is taken as System.Enum (any enum value boxes
// to it implicitly at the call site).
using System;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics: design event \"" + eventName + "\"");
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics: design event \"" + eventName + "\" value " + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void NewResourceEvent(Enum flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GameAnalytics: resource event " + flowType + " " + currency + " "
                + amount.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + " itemType \"" + itemType + "\" itemId \"" + itemId + "\"");
        }
    }
}
