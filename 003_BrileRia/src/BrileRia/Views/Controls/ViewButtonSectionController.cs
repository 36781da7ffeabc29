namespace BrileRia.Views.Controls
{
    /// <summary>
    /// The buttons of the assistant's section on the recipe page (upper, lower, stop) as the view shows them.
    /// </summary>
    public class ViewButtonSectionController
    {
        public ViewButton UpperButton { get; } = new ViewButton();

        public ViewButton LowerButton { get; } = new ViewButton();

        public ViewButton StopButton { get; } = new ViewButton();

        /// <summary>
        /// A button of the section and how it is shown.
        /// </summary>
        public class ViewButton
        {
            public ButtonConfig Config { get; } = new ButtonConfig();
        }

        /// <summary>
        /// How a button is shown: whether it can be pressed.
        /// </summary>
        public class ButtonConfig
        {
            public bool IsEnabled { get; set; }
        }
    }
}
