/*
 * Declares the handler signature for events carrying PercentNotificationEventArgs from a sender.
 */
namespace ComfortControl
{
    public delegate void PercentNotificationEventHandler(object sender, PercentNotificationEventArgs e);
}
