// Stand-in for the iOS app's local notifications (UNUserNotificationCenter): records what was scheduled and
// which sounds were played; nothing is shown.
using System.Collections.Generic;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class LocalNotificationService : ILocalNotificationService
    {
        public class Notification
        {
            public string Title;
            public string Body;
            public NotificationType Type;
            public string Description;
        }

        private readonly List<Notification> _scheduled = new List<Notification>();

        public List<Notification> Scheduled
        {
            get { lock (_scheduled) return new List<Notification>(_scheduled); }
        }

        public List<NotificationType> SoundsPlayed { get; } = new List<NotificationType>();

        public void ScheduleNotification(string title, string body, NotificationType notificationType, NotificationSound sound, string description)
        {
            lock (_scheduled)
                _scheduled.Add(new Notification { Title = title, Body = body, Type = notificationType, Description = description });
        }

        public void PlayNotificationSound(NotificationType notificationType)
        {
            lock (SoundsPlayed)
                SoundsPlayed.Add(notificationType);
        }

        public void RemoveExistingNotification(NotificationType notificationType)
        {
            lock (_scheduled)
                _scheduled.RemoveAll(notification => notification.Type == notificationType);
        }
    }
}
