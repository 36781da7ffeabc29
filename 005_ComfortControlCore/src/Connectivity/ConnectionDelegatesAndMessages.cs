namespace ComfortControl
{
    /// <summary>
    /// Connection event message.
    /// </summary>
    public enum ConnectionMessages
    {
        Disconnected = 100200,
        Reconnect,
        Connected,
        SoonOffline
    }

    /// <summary>
    /// Handler for connection event messages.
    /// </summary>
    /// <param name="sender">Sending object.</param>
    /// <param name="e">Message event arguments.</param>
    public delegate void ConnectionMessageEventHandler(object sender, GenericMessageEventArgs e);

}
