/*
 * Backs a message page whose only command, OK, navigates absolutely to the main menu under
 * MainMasterDetailPage.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using System.Windows.Input;
    using Base.Prism;
    using DataAccess.Contract;
    using Prism.Commands;
    using Prism.Navigation;

    public class DoCalibrationMessagePageViewModel : ViewModelBaseNavigationAware
    {
        private INavigationService _navigationService;
        private ICommand _onOkCommand;
        public DoCalibrationMessagePageViewModel(INavigationService navigationService, IDataManager dataManager, Infrastructure.ILocalisationService localisationService) : base(navigationService)
        {
            _navigationService = navigationService;
            OnOkCommand = new DelegateCommand(DataPolicyAccepted);
        }

        #region Commands

        public ICommand OnOkCommand
        {
            get { return _onOkCommand; }
            set
            {
                SetProperty(ref _onOkCommand, value);
            }
        }

        /// <summary>
        /// Despite its name, this handler only navigates. Unlike the method of the same name in
        /// DataPolicyPageViewModel, it changes no settings.
        /// </summary>
        private void DataPolicyAccepted()
        {
            NavigationService.FiNavigateAsync($"/MainMasterDetailPage/NavigationPage/{ViewNames.MainMenu}?title=Hello%20from%20Xamarin.Forms");
        }


        #endregion
    }
}
