/*
 * A second SetNotification replaces reminder 1 and does not add another; its delay and repeat both
 * take the new seconds. Cancelling empties the schedule.
 */
using Xunit;

public class NotificationTests
{
    [Fact]
    public void SetNotificationReschedulesReminderOneAndCancelRemovesIt()
    {
        Notification.SetNotification(60);
        Notification.SetNotification(3600);
        var reminder = Assert.Single(LocalNotification.Scheduled);
        Assert.Equal((1, 3600L, 3600L), (reminder.Key, reminder.Value.delay, reminder.Value.repeat));

        Notification.CancelNotification();
        Assert.Empty(LocalNotification.Scheduled);
    }
}
