/*
 * Declares the handler signature for events carrying TemperatureNotificationEventArgs from a
 * sender.
 */
namespace ComfortControl
{
    public delegate void TemperatureNotificationEventHandler(object sender, TemperatureNotificationEventArgs e);
}
