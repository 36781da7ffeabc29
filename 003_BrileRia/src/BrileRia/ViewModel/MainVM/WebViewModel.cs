namespace BrileRia.ViewModel.MainVM
{
    public class WebViewModel : BaseViewModel
    {
        private string _link;
        
        public override string PageKey => GetType().Name;
        
        public string Link
        {
            set => _link = value;
        }
    }
}
