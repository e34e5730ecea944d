/*
 * Shows the privacy policy in a web view and records the user's decision. Each time the page is
 * navigated to, the policy text is fetched, its {0} placeholder is replaced with a store name, and
 * the result is wrapped in a white-on-black HTML page. Accepting saves the accepted flag in the
 * settings and navigates to the main menu. Cancelling ends the process.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using System;
    using System.Windows.Input;
    using Base.Prism;
    using DataAccess.Contract;
    using DataModel.Impl.Settings;
    using Infrastructure;
    using Properties;
    using Prism.Commands;
    using Prism.Navigation;
    using Xamarin.Forms;

    public class DataPolicyPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly IDataManager _dataManager;
        private readonly ILocalisationService _localisationService;
        private HtmlWebViewSource _htmlInfo;
        private ICommand _dataPolAccepted;
        private ICommand _cancel;

        public DataPolicyPageViewModel(INavigationService navigationService, IDataManager dataManager, ILocalisationService localisationService) : base(navigationService)
        {
            _dataManager = dataManager;
            _localisationService = localisationService;
            DataPolicyAcceptedCommand = new DelegateCommand(DataPolicyAccepted);
            CancelCommand = new DelegateCommand(OnCancel);
            
        }

        public HtmlWebViewSource HtmlInfo
        {
            get { return _htmlInfo; }
            set
            {
                SetProperty(ref _htmlInfo, value);
            }
        }

        public ICommand DataPolicyAcceptedCommand
        {
            get { return _dataPolAccepted; }
            set
            {
                SetProperty(ref _dataPolAccepted, value);
            }
        }


        #region Commands

        private void DataPolicyAccepted()
        {
            // The whole settings object is read, changed and saved back. Only the data-policy flag
            // is altered.
            Settings settings = _dataManager.GetSettings();
            settings.IsDataPolicyAccepted = true;
            _dataManager.Save(settings);
            // The path starts with a slash, so navigation is absolute: MainMasterDetailPage, then
            // NavigationPage, then the main menu.
            NavigationService.FiNavigateAsync($"/MainMasterDetailPage/NavigationPage/{ViewNames.MainMenu}?title=Hello%20from%20Xamarin.Forms");
        }

        public ICommand CancelCommand
        {
            get { return _cancel; }
            set
            {
                SetProperty(ref _cancel, value);
            }
        }

        private void OnCancel()
        {
            // Close App
            var proc = System.Diagnostics.Process.GetCurrentProcess();
            // CloseMainWindow returns false when the process has no main window or the close
            // request cannot be sent. Kill then ends the process immediately.
            if (!proc.CloseMainWindow())
            {
                proc.Kill();
            }
        }

        #endregion

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            string storeTitle;
            string privacyText;

            // Without a localisation service, the US English text is used with the Play Store
            // name. With one, the localised text is used and the store name follows the runtime
            // platform.
            if (_localisationService == null)
            {
                storeTitle = Resources.settings_play_store;
                privacyText = Resources.PrivacyTextEnUs;
            }
            else
            {
                storeTitle = Device.RuntimePlatform == Device.Android
                        ? Resources.settings_play_store
                        : Resources.settings_app_store;

                privacyText = _localisationService.GetPrivacyPolicyText();
            }

            // Replace substitutes every occurrence. For example, on Android each "{0}" in the text
            // becomes the settings_play_store resource string.
            string info = privacyText.Replace("{0}", storeTitle);
            HtmlInfo = new HtmlWebViewSource
            {
                Html = "<html><body style='color:white; background-color:black; font-family:Verdana'>"
                        + info + "</body></html>"
            };
        }
    }
}
