namespace BrileRia.ViewModel.MainVM
{
    /// <summary>
    /// The page of another app that the main menu opens; only its page key is known here.
    /// </summary>
    public class RecipeCamViewModel : BaseViewModel
    {
        public override string PageKey => GetType().Name;
    }
}
