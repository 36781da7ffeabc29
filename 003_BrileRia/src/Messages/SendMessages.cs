namespace BrileRia.Messages
{
    /// <summary>
    /// The names of the messages sent through the MessagingCenter.
    /// </summary>
    public static class SendMessages
    {
        /// <summary>
        /// RestService sends this when the client reports that the connection closed.
        /// </summary>
        public const string ConnectionLost = "ConnectionLost";
        public const string ConnectionReestablished = "ConnectionReestablished";
        /// <summary>
        /// Sent with a text argument that states the reason.
        /// </summary>
        public const string NotAuthorized = "NotAuthorized";
    }
}
