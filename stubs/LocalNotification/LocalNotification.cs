// Stand-in for the Android local-notifications plug-in's LocalNotification class (global
// namespace, as ChestItem.cs calls it). No device here: each call only records itself.
using UnityEngine;

public static class LocalNotification
{
    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message,
        Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Debug.Log("LocalNotification: repeating notification id " + id + " in " + delay + " s every " + timeout
            + " s: \"" + title + "\" / \"" + message + "\" (sound " + sound + ", vibrate " + vibrate
            + ", lights " + lights + ", icon " + bigIcon + ")");
    }
}
