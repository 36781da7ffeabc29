/*
 * Base for the app's view models on MvvmLight's ViewModelBase, offering a page key and a page
 * title that subclasses can override.
 */
using GalaSoft.MvvmLight;
using BrileRia.I18n;
using BrileRia.Model;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;

namespace BrileRia.ViewModel
{
    public class BaseViewModel : ViewModelBase
    {
        private readonly string PageKeyStr;
        public virtual string PageKey => PageKeyStr;

        private I18nString _pageTitle;

        public virtual I18nString PageTitle
        {
            get => _pageTitle;
            set
            {
                
            }
        }
    }
}
