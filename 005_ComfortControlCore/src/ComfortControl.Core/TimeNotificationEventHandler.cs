/*
 * Declares the handler signature for events carrying TimeNotificationEventArgs from a sender.
 */
namespace ComfortControl
{
    public delegate void TimeNotificationEventHandler(object sender, TimeNotificationEventArgs e);
}
