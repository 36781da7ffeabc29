namespace BrileRia.ViewModel.WelcomePagesVM
{
    /// <summary>
    /// The view of the welcome pages, driven by <see cref="WelcomePagesViewModel"/>.
    /// </summary>
    public interface IWelcomePageDelegate
    {
        void NextPage();

        void PreviousPage();

        void Next();

        void SwipedOfPage(WelcomePage page);

        void ConnectHob();

        void PageMore();
    }
}
