using System.Threading.Tasks;
#if ANDROID_DEBUG_LOG
using BrileRia.Config;
#endif
using BrileRia.Lib.PlatformCheck;
using BrileRia.Services;
using BrileRia.Views.SettingsView;

namespace BrileRia.ViewModel.MainVM
{
    public class TextViewModel : BaseViewModel
    {
        private readonly ISystemService _systemService;
        private readonly IRestService _restService;

        private string _textboxText;


        public override string PageKey => GetType().Name;

        public string Text
        {
            get => _textboxText;
            set
            {
                    _textboxText = value;
#if ANDROID_DEBUG_LOG // another app's debug page: shares its Android log
                    _textboxText = "";
                    
                    if (_restService.IsInvalidURL() || !_restService.CanConnect(Config.Config.URL))
                    {
                        _textboxText += "URL: " + Config.Config.URL + "\n";
                        _textboxText += "\nERROR: Provided url is not valid or can not be accessed";
                    }
                    else
                    {
                        _textboxText = AndroidLogger.Instance.LogBuilder.ToString();
                        if (string.IsNullOrEmpty(_textboxText))
                        {
                            _textboxText = "No logs found.";
                        }
                    }
                    
                    Task.Run(() =>
                    {
                        _systemService.ShareTextWithAndroid(_textboxText);
                    });
#endif
                
            }
        }
        
        public TextViewModel(ISystemService systemService, IRestService restService)
        {
            _systemService = systemService;
            _restService = restService;
        }
    }
}
