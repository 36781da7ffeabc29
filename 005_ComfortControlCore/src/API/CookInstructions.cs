namespace ComfortControl.Facade
{
    /// <summary>
    /// What the controller expects of the instructions the app shows.
    /// </summary>
    public static class CookInstructions
    {
        /// <summary>
        /// How long the app waits for the user to press the start button, in seconds.
        /// </summary>
        public const int DefaultWaitForPressTime = 30;
    }
}
