/*
 * Declares the handler signature for events carrying PowerRequestNotificationEventArgs from a
 * sender.
 */
namespace ComfortControl
{
    public delegate void PowerRequestNotificationEventHandler(object sender, PowerRequestNotificationEventArgs pe);
}
