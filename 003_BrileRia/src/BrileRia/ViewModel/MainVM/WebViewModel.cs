/*
 * Holds a link string for a page whose key is its class name.
 */
namespace BrileRia.ViewModel.MainVM
{
    public class WebViewModel : BaseViewModel
    {
        private string _link;
        
        /// <summary>
        /// Uses the runtime type, so a subclass reports its own name.
        /// </summary>
        public override string PageKey => GetType().Name;
        
        public string Link
        {
            get => _link;
            set => _link = value;
        }
    }
}
