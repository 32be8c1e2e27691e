/*
 * Holds the notification kinds for golden chests, silver chests and boosters, with static entry
 * points for initializing and deleting notifications.
 */
using System;
using TMPro;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = System.Random;

public static class CallNotificationManager
{

    public enum NotificationType
    {
        GoldenChest,
        SilverChest,
        Booster
    }

    public static void Initalize()
    {
    }

    public static void DeleteNotification(NotificationType notificationTypes)
    {
    }
}
