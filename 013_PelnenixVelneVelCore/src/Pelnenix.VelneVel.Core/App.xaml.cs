using System;
using System.Collections.Generic;
using System.Reflection;
using DeviceCommunication;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.RequestMessage;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Ioc;
using Prism.Unity;
using Syncfusion.Licensing;
using Xamarin.Forms;



namespace Pelnenix.VelneVel.Core
{
    public partial class App : PrismApplication
    {

        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogManager.DebugWriteLine(e.ExceptionObject.ToString());
            AppCenterEventTracker.TrackUnhandledexception(e.ExceptionObject);
        }

        protected override void OnInitialized()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            InitializeComponent();

            SetCulture();

            IDataManager dataManager = Container.Resolve<IDataManager>();


            LogManager.AppStartedEvent();



            MessageNavigationService.CreateNewMessageNavService(NavigationService);
            MessageDatamanagerService.CreateNewDataManagerService(dataManager);

            if (!dataManager.GetSettings().IsDataPolicyAccepted)
            {
                NavigationService.FiNavigateAsync("DataPolicyPage?title=Hello%20from%20Xamarin.Forms");
                return;
            }
            NavigationService.FiNavigateAsync("MainMasterDetailPage/NavigationPage/MainPage?title=Hello%20from%20Xamarin.Forms");
        }

        private DeviceManager CreateDeviceManager(IContainerProvider unityContainer)
        {
            IBleCommunicationChannel bleCommunicationChannel;
            DeviceCommunication.Contract.IDeviceHandler deviceHandler;
            IMessenger messenger;
            try
            {
                bleCommunicationChannel = unityContainer.Resolve<IBleCommunicationChannel>();
                deviceHandler = unityContainer.Resolve<DeviceCommunication.Contract.IDeviceHandler>();
                messenger = unityContainer.Resolve<IMessenger>();
            }
            catch (Exception ex)
            {
                LogManager.DebugWriteLine($"{ex}");
                return null;
            }
            return new DeviceManager(bleCommunicationChannel, deviceHandler, StringsIdentifyingPicoPen(), messenger);
        }

        private void SetCulture()
        {
            Pelnenix.VelneVel.DataModel.Impl.Settings.Settings settings;

            IDataManager dataManager = Container.Resolve<IDataManager>();

            ILocalisationService localisation = Container.Resolve<ILocalisationService>();
            settings = dataManager.GetSettings();
            localisation.SetLanguage(settings.LanguageKey);

        }

        private IEnumerable<Assembly> AssembliesWithSerializableClasses()
        {
            var assemblies = new List<Assembly>
            {
                typeof(DataModel.Impl.Settings.Settings).Assembly,
            };
            return assemblies;
        }

        private IEnumerable<string> StringsIdentifyingPicoPen()
        {
            var strings = new List<string>
            {
                "picopen", "phs_p01", "pen2",
            };
            return strings;
        }

        public bool DoBack
        {
            get
            {

                var navPage = (MainPage as MasterDetailPage)?.Detail as NavigationPage;
                return navPage == null || navPage.Navigation.NavigationStack.Count > 1;
            }
        }
    }
}
