/*
 * Builds the side menu of the main master-detail page and tracks two background concerns: GPS
 * location polling and device connection state. The menu is filled once, in the constructor. It
 * starts with a connection entry that navigates inside the current detail page, followed by
 * entries for measuring, data management, calibration, statistics and settings. The calibration
 * entry can run only while IsConnected is true. IsConnected is refreshed from the device manager
 * when connect or disconnect messages arrive. Those messages are subscribed in OnNavigatedTo and
 * removed in OnNavigatedFrom, while the GPS subscription lasts as long as the object.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Base.Prism;
    using DataAccess.Contract;
    using DeviceCommunication.Contract;
    using DeviceCommunication.Contract.Messages;
    using Infrastructure;
    using Properties;
    using Prism.Commands;
    using Prism.Common;
    using Prism.Navigation;
    using Tools.Contract;
    using Tools.Contract.Logging;
    using Xamarin.Forms;

    public class MainMasterDetailPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly IMessenger _messenger;
        private readonly IPermissionChecker _permissionChecker;
        private readonly IDeviceManager _deviceManager;

        private LocationWorkerThread _locationWorker;
        private ISubscription<DeviceConnectedMessage> _deviceConnectedMessage;
        private ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedMessage;
        private string _menuTitle;

        /// <summary>
        /// Filled only in the constructor, with six entries in display order.
        /// </summary>
        public ObservableCollection<MenuItemViewModel> MenuItems { get; } = new ObservableCollection<MenuItemViewModel>();

        public MainMasterDetailPageViewModel(INavigationService navigationService, IMessenger messenger, IInformerService informerService,
            IDataManager dataManager, IPermissionChecker permissionChecker, IDeviceManager deviceManager) : base(navigationService)
        {
            MenuTitle = Resources.app_name;
            _permissionChecker = permissionChecker;
            _deviceManager = deviceManager;
            _messenger = messenger;
            MenuItems.Add(new ConnectionInfoViewModel(
                   new DelegateCommand(async () =>
                   {
                       // Casts the navigation service to IPageAware to reach the master-detail
                       // page. It then navigates from the view model of the topmost page in the
                       // detail's navigation stack, so ConnectionPage is opened relative to that
                       // page. That view model must be a ViewModelBaseNavigationAware, or the cast
                       // throws. Finally the menu pane is closed.
                       MasterDetailPage currentpage = (MasterDetailPage)((IPageAware)navigationService).Page;
                       await ((ViewModelBaseNavigationAware)currentpage.Detail.Navigation.NavigationStack.Last().BindingContext)
                        .NavigationService.NavigateAsync("ConnectionPage");
                       currentpage.IsPresented = false;
                   }), messenger, informerService));
            MenuItems.Add(new MenuItemViewModel("menu_act_measure", Resources.menu_act_measure, GlobalImages.MenueMeasureImage,
                new NavigateCommand(navigationService, ViewNames.AppendNav("SelectApplicationPage"))));
            MenuItems.Add(new MenuItemViewModel("menu_act_datamanager", Resources.menu_act_datamanager,
                GlobalImages.MenueDataManagerImage, new NavigateCommand(navigationService, ViewNames.AppendNav("ApplicationListPage"))));
            // The parameters are built once, and the same instance is handed over each time the
            // calibration entry runs.
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("CalibrationForDevice", true);
            navigationParameters.Add("FromMainMenu", true);
            // CanExecute returns IsConnected. ObservesProperty re-evaluates it whenever
            // IsConnected raises PropertyChanged, so the entry enables and disables as the device
            // connects or disconnects.
            MenuItems.Add(new MenuItemViewModel("menu_act_calibration", Resources.menu_act_calibration,
                    GlobalImages.MenueCalibrationImage, new NavigateCommand(navigationService, ViewNames.AppendNav("CalibrationPage"),
                    () => navigationParameters, () => IsConnected).ObservesProperty(() => IsConnected)));
			MenuItems.Add(new MenuItemViewModel("menu_act_statistics", Resources.menu_act_statistics,
                GlobalImages.MenueStatisticsImage, new NavigateCommand(navigationService, ViewNames.AppendNav("PelnenixProcessStatisticsPage"))));
			MenuItems.Add(new MenuItemViewModel("menu_act_settings", Resources.menu_act_settings,
                GlobalImages.MenueSettingsImage, new NavigateCommand(navigationService, ViewNames.AppendNav("ChangeSettingsPage"))));

            // Unlike the device subscriptions, this one is not tied to navigation; it is kept for
            // the object's lifetime.
            _messenger.Subscribe<UseGpsDataMessage>(OnUseGpsDataChanged);
            var settings = dataManager.GetSettings();
            // Applies the stored GPS setting at once, through the same handler that later changes
            // use.
            OnUseGpsDataChanged(new UseGpsDataMessage(settings.UseGPS, settings.GPSIntervall_s));
        }

        private void OnUseGpsDataChanged(UseGpsDataMessage message)
        {
            LogManager.DebugWriteLine($"{this}.{nameof(OnUseGpsDataChanged)} called");
            if (message.UseGPU)
            {
                _locationWorker = LocationWorkerThread.LocationWorkerFactory(_permissionChecker);
                // The cast truncates toward zero. If Intervall holds a fraction such as 2.7, the
                // worker starts with 2 seconds.
                int intervall = (int)message.Intervall;
                LogManager.DebugWriteLine($"{this}.{nameof(OnUseGpsDataChanged)}: start _locationWorker with intervall {intervall} seconds");
                _locationWorker.Start(intervall);
            }
            else
            {
                LogManager.DebugWriteLine($"{this}.{nameof(OnUseGpsDataChanged)}: stop _locationWorker");
                // Null-conditional because no worker exists if GPS has never been enabled.
                _locationWorker?.Cancel();
            }
        }

        public string MenuTitle
        {
            get { return _menuTitle; }
            set { SetProperty(ref _menuTitle, value); }
        }

        #region Private Members

        private void UpdateIsConnectedProperty()
        {
            // Reads the current state from the device manager rather than from the message, so
            // connect and disconnect share one update path.
            IsConnected = _deviceManager?.IsConnected ?? false;  // null if constructed for designe tasks
        }
        private bool _isConnected;

        /// <summary>
        /// Private, but it still raises PropertyChanged through SetProperty, which is what the
        /// calibration command observes.
        /// </summary>
        private bool IsConnected
        {
            get { return _isConnected; }
            set { SetProperty(ref _isConnected, value); }
        }

        private void OnDeviceConnectedMessage(DeviceConnectedMessage message)
        {
            UpdateIsConnectedProperty();
        }


        private void OnDeviceDisconnectedMessage(DeviceDisconnectedMessage message)
        {
            UpdateIsConnectedProperty();
        }
        #endregion


        #region Lifecycle
        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            // IsConnected changes only when these messages arrive. From here until the first
            // message after the next OnNavigatedTo, it keeps its last value.
            _messenger.UnSubscribe(_deviceConnectedMessage);
            _messenger.UnSubscribe(_deviceDisconnectedMessage);
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Each navigation to the page creates new subscriptions. The fields keep them so that
            // OnNavigatedFrom removes exactly these.
            _deviceConnectedMessage = _messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage);
            _deviceDisconnectedMessage = _messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage);
        }
        #endregion Lifecycle
    }
}
