/*
 * Event delegate for IComfort error notifications, carrying GenericMessageEventArgs.
 */
namespace ComfortControl
{
    public delegate void GenericMessageEventHandler(object sender, GenericMessageEventArgs e);
}
