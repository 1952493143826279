/*
 * Sends a repeating notification under id 1 after cancelling that same id, passing value for two
 * arguments; CancelNotification only cancels id 1.
 */
using UnityEngine;

public class Notification
{
    public static void SetNotification(int value)
    {
        LocalNotification.CancelNotification(1);
        LocalNotification.SendRepeatingNotification(1, value, value, "New Bingo Game", "Feeling Lucky Today? ", new Color32(0xff, 0x44, 0x44, 0xff), true, true, true, "app_icon");
    }

    public static void CancelNotification()
    {
        LocalNotification.CancelNotification(1);
    }
}
