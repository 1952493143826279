// Stand-in for the phone's notification service, which these machines lack: it keeps the scheduled
// reminders by id and prints each call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public static Dictionary<int, (long delay, long repeat, string title, string message)> Scheduled = new Dictionary<int, (long, long, string, string)>();

    public static void SendRepeatingNotification(int id, long delay, long repeat, string title, string message, Color32 colour, bool sound, bool vibrate, bool lights, string icon)
    {
        Scheduled[id] = (delay, repeat, title, message);
        Console.WriteLine($"reminder {id} scheduled in {delay} s, repeating every {repeat} s: \"{title}\" \"{message}\"");
    }

    public static void CancelNotification(int id)
    {
        Scheduled.Remove(id);
        Console.WriteLine($"reminder {id} cancelled");
    }
}
