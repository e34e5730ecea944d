/*
 * Collects the service menu password and hands it back to the previous page. The back command
 * returns the typed text under the key "pwd", without checking it here.
 */
using Pelnenix.VelneVel.Core.Base.Prism;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels {
    public class ServiceMenuPasswordValidationPageViewModel : ViewModelBaseNavigationAware {
        /// <summary>
        /// Keeps its own reference to the same service that the base constructor receives.
        /// </summary>
        private readonly INavigationService _navigationService;
        private string _serviceMenuPassword;
        public ServiceMenuPasswordValidationPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            _navigationService = navigationService;

            NavigateBackCommand = new DelegateCommand(NavigateBackAsync);
        }
        private async void NavigateBackAsync()
        {
            // Sends null if nothing was typed, so the receiving page must handle a missing
            // password.
            var navigationParams = new NavigationParameters {{"pwd", ServiceMenuPassword}};
            await _navigationService.GoBackAsync(navigationParams);
        }

        public string ServiceMenuPassword
        {
            get => _serviceMenuPassword;
            // SetProperty raises change notification so the bound entry and this value stay in
            // sync.
            set => SetProperty(ref _serviceMenuPassword, value);
        }

        public DelegateCommand NavigateBackCommand { get; }
    }
}
