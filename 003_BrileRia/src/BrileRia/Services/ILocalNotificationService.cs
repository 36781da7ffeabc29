namespace BrileRia.Services
{
    /// <summary>
    /// What a notification is about; one pending notification per kind.
    /// </summary>
    public enum NotificationType
    {
        Silent,
        TimerDone
    }

    /// <summary>
    /// How often the notification's sound plays.
    /// </summary>
    public enum NotificationSound
    {
        Once,
        Repeat
    }

    /// <summary>
    /// The local notifications of the platform (handed in by the iOS app).
    /// </summary>
    public interface ILocalNotificationService
    {
        void ScheduleNotification(string title, string body, NotificationType notificationType, NotificationSound sound, string description);

        void PlayNotificationSound(NotificationType notificationType);

        void RemoveExistingNotification(NotificationType notificationType);
    }
}
