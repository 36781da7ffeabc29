namespace ComfortControl
{
    public enum LidOpenStates
    {
        /// <summary>
        /// Lid is closed, no temperature drop is detected or well recognized.
        /// </summary>
        Closed,
        /// <summary>
        /// Lid is open.
        /// </summary>
        Open,
        /// <summary>
        /// Lid is still open, but this has been notified to the client as an alert.
        /// </summary>
        Open_notified,
        /// <summary>
        /// Lid is maybe closed, check whether it is definitely closed before going back to CLOSED.
        /// </summary>
        Maybe_closed,
        /// <summary>
        /// Is used when target reached, but burner still on. And for checking if cool estimation needed or not.
        /// </summary>
        Closed_recovering
    }
}
