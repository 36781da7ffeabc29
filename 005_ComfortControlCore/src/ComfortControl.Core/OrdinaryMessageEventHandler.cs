/*
 * Event delegate for IComfort ordinary message notifications, carrying OrdinaryMessageEventArgs.
 */
namespace ComfortControl
{
    public delegate void OrdinaryMessageEventHandler(object sender, OrdinaryMessageEventArgs e);
}
