/*
 * Sets up and starts the Prism application. RegisterTypes fills the Unity container with
 * data-access, tool, service, device and page registrations. OnInitialized then uses that
 * container to register the license, apply the stored language, create the static message services
 * and choose the first page. The shared IDataManager singleton supplies the settings that decide
 * both the language and whether the data-policy page or the main menu opens first. DoBack reports
 * whether the detail navigation stack still holds a page below the current one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DeviceCommunication;
using DeviceCommunication.Commands;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.DataManager.Views;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.Measurements.Views;
using Pelnenix.VelneVel.Core.RequestMessage;
using Pelnenix.VelneVel.Core.Settings.Views;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.Core.Views;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataAccess.Impl;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.Tools.Impl;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Ioc;
using Prism.Unity;
using Syncfusion.Licensing;
using Unity;
using Unity.Lifetime;
using Xamarin.Forms;
using IContainer = Pelnenix.VelneVel.Tools.Contract.IContainer;



namespace Pelnenix.VelneVel.Core
{
    public partial class App : PrismApplication
    {

        /// <summary>
        /// Subscribes to the app domain's unhandled-exception event so that crashes reaching it are
        /// logged and tracked. The optional initializer is passed straight to Prism for
        /// platform-specific registrations.
        /// </summary>
        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so ToString writes the full exception text to
            // the debug log. The same object then goes to the tracker.
            LogManager.DebugWriteLine(e.ExceptionObject.ToString());
            AppCenterEventTracker.TrackUnhandledexception(e.ExceptionObject);
        }

        protected override void OnInitialized()
        {
            // Runs before InitializeComponent so the license is in place before any Syncfusion
            // control is created.
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            InitializeComponent();

            // SetCulture resolves the settings itself. It runs before navigation so the language
            // is set before the first page is requested.
            SetCulture();

            // IDataManager is registered as a singleton, so this is the same instance SetCulture
            // used. It is handed to the static data-manager service below.
            IDataManager dataManager = Container.Resolve<IDataManager>();


            LogManager.AppStartedEvent();



            // Both static services are created from the app's NavigationService and the data
            // manager before the first navigation below.
            MessageNavigationService.CreateNewMessageNavService(NavigationService);
            MessageDatamanagerService.CreateNewDataManagerService(dataManager);

            // Until the stored settings mark the data policy as accepted, the app opens only
            // DataPolicyPage and stops. Otherwise it opens the master-detail shell with the main
            // menu.
            if (!dataManager.GetSettings().IsDataPolicyAccepted)
            {
                NavigationService.FiNavigateAsync("DataPolicyPage?title=Hello%20from%20Xamarin.Forms");
                return;
            }
            // The URI nests three segments: MainMasterDetailPage, then NavigationPage as its
            // detail, then the main menu page. Each of these is registered for navigation in
            // RegisterTypes.
            NavigationService.FiNavigateAsync($"MainMasterDetailPage/NavigationPage/{ViewNames.MainMenu}?title=Hello%20from%20Xamarin.Forms");
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Logging is initialised before any registration, with an AppCenter event tracker as
            // its sink.
            LogManager.Init(new AppCenterEventTracker());
            // The underlying Unity container is used for the two RegisterFactory calls below.
            var unity = containerRegistry.GetContainer();

            // data
            containerRegistry.RegisterSingleton<IRuntimeSettings, RuntimeSettings>();
            // The factory runs on the first resolve, and ContainerControlledLifetimeManager keeps
            // that one instance for later resolves. It receives the registered IDatabase and the
            // assembly list from AssembliesWithSerializableClasses.
            unity.RegisterFactory<IDbSchemaSynchronizer>(c => new DbSchemaSynchronizer(c.Resolve<IDatabase>(), AssembliesWithSerializableClasses()), new ContainerControlledLifetimeManager());
            containerRegistry.RegisterSingleton<IDbInitializer, DbInitializer>();
            containerRegistry.RegisterSingleton<IDataManager, DataAccess.Impl.DataManager>();
            // Open-generic mapping: any IPersistenceService<T> resolves to a new
            // PersistenceServiceSqlite<T> on each resolve.
            containerRegistry.Register(typeof(IPersistenceService<>), typeof(PersistenceServiceSqlite<>));
            containerRegistry.Register<IProductPersistenceService, ProductPersistenceService>();

            // tools and the objects of the pages
            containerRegistry.RegisterSingleton<IMessenger, Messenger>();
            // Plain Register gives a new instance on every resolve. Only the RegisterSingleton
            // lines share one instance across the app.
            containerRegistry.Register<IContainer, UnityContainerWrapper>();
            containerRegistry.Register<IUiFactory, UiFactory>();
            containerRegistry.Register(typeof(IChildUiFactory<>), typeof(ChildUiFactory<>));
            containerRegistry.Register<IProductUiProvider, ProductUiProvider>();
            containerRegistry.Register<IReadingUiFactory, ReadingUiFactory>();
            containerRegistry.RegisterSingleton<IReadingTypeUiRepository, ReadingTypeUiRepository>();

            // services; those that take the page's INavigationService are made anew for each page
            containerRegistry.RegisterSingleton<ILocalisationService, LocalisationService>();
            containerRegistry.RegisterSingleton<IInformerService, InformerService>();
            containerRegistry.Register<IVibrationService, VibrationService>();
            containerRegistry.Register<IPermissionChecker, PermissionChecker>();
            containerRegistry.Register<IBlePermissionChecker, BlePermissionChecker>();
            containerRegistry.Register<IModalPageService, ModalPageService>();
            containerRegistry.Register<IExportHelper, ExportHelper>();
            containerRegistry.Register<ICsvCreator, CsvCreator>();
            containerRegistry.Register<IPdfExportBlockCreator, PdfExportBlockCreator>();
            containerRegistry.Register<IPdfExportMeasurementCreator, PdfExportMeasurementCreator>();

            // algorithm and pen
            containerRegistry.RegisterSingleton<ICalculationService, CalculationService>();
            containerRegistry.Register<INormalizationFactory, NormalizationFactory>();
            containerRegistry.Register<ICalibrationFactory, CalibrationFactory>();
            // BleRegistration adds its own registrations to the same registry before the BLE
            // channel singleton is registered.
            BleRegistration.RegisterBle(containerRegistry);
            containerRegistry.RegisterSingleton<IBleCommunicationChannel, BleCommunicationChannel>();
            containerRegistry.Register<ICrcSender, CrcSender>();
            containerRegistry.Register<IFlashDataReader, FlashDataReader>();
            containerRegistry.Register<IDeviceCommandFactory, DeviceCommandFactory>();
            containerRegistry.Register<ITimeService, TimeService>();
            containerRegistry.RegisterSingleton<DeviceCommunication.Contract.IDeviceHandler, AisDeviceHandler>();
            // The device manager is built lazily and kept once through
            // ContainerControlledLifetimeManager. The lambda ignores its container argument and
            // passes the application's Container to CreateDeviceManager.
            unity.RegisterFactory<IDeviceManager>(c => CreateDeviceManager(Container), new ContainerControlledLifetimeManager());

            // pages
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MainMasterDetailPage>();
            containerRegistry.RegisterForNavigation<MainMenuPage>();
            containerRegistry.RegisterForNavigation<DataPolicyPage>();
            containerRegistry.RegisterForNavigation<PelnenixProcessStatisticsPage>();
            containerRegistry.RegisterForNavigation<SelectApplicationPage>();
            containerRegistry.RegisterForNavigation<MeasurementPage>();
            containerRegistry.RegisterForNavigation<ConnectionPage>();
            containerRegistry.RegisterForNavigation<CalibrationPage>();
            containerRegistry.RegisterForNavigation<EditCalibrationPage>();
            containerRegistry.RegisterForNavigation<NormalizationPage>();
            containerRegistry.RegisterForNavigation<AskForStandardPage>();
            containerRegistry.RegisterForNavigation<EditApplicationPage>();
            containerRegistry.RegisterForNavigation<EditBlockPage>();
            containerRegistry.RegisterForNavigation<EditMeasurementValuePage>();
            containerRegistry.RegisterForNavigation<ImageEditPage>();
            containerRegistry.RegisterForNavigation<ExportFileNamePage>();
            containerRegistry.RegisterForNavigation<FinalEvaluationPage>();
            // ModalPage is the only page here given an explicit view model. The others rely on
            // Prism's naming convention to find theirs.
            containerRegistry.RegisterForNavigation<ModalPage, ModalPageViewModel>();
            containerRegistry.RegisterForNavigation<ApplicationListPage>();
            containerRegistry.RegisterForNavigation<BlockListPage>();
            containerRegistry.RegisterForNavigation<ChangeSettingsPage>();
            containerRegistry.RegisterForNavigation<ChangeUserPage>();
            containerRegistry.RegisterForNavigation<ChangeExportSettingsPage>();
            containerRegistry.RegisterForNavigation<ChangeMeasurementSettingsPage>();
            containerRegistry.RegisterForNavigation<SetLogoPage>();
            containerRegistry.RegisterForNavigation<HtmlPage>();
            containerRegistry.RegisterForNavigation<ServiceMenuPasswordValidationPage>();
            containerRegistry.RegisterForNavigation<ServiceMenuPage>();
        }

        /// <summary>
        /// Resolves the three dependencies first. If any resolve throws, the exception is written
        /// to the debug log and null is returned instead of a DeviceManager.
        /// </summary>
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
            // The fixed name strings from StringsIdentifyingPicoPen are passed as the third
            // constructor argument.
            return new DeviceManager(bleCommunicationChannel, deviceHandler, StringsIdentifyingPicoPen(), messenger);
        }

        private void SetCulture()
        {
            Pelnenix.VelneVel.DataModel.Impl.Settings.Settings settings;

            IDataManager dataManager = Container.Resolve<IDataManager>();

            ILocalisationService localisation = Container.Resolve<ILocalisationService>();
            settings = dataManager.GetSettings();
            // The stored LanguageKey is passed unchanged to the localisation service.
            localisation.SetLanguage(settings.LanguageKey);

        }

        /// <summary>
        /// Only the assembly that holds Settings is listed, so the schema synchronizer receives
        /// exactly one assembly.
        /// </summary>
        private IEnumerable<Assembly> AssembliesWithSerializableClasses()
        {
            var assemblies = new List<Assembly>
            {
                typeof(DataModel.Impl.Settings.Settings).Assembly,
            };
            return assemblies;
        }

        /// <summary>
        /// Builds a fresh list of three fixed strings on each call. CreateDeviceManager calls it
        /// once for each DeviceManager it builds.
        /// </summary>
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
                // Example: with a NavigationPage detail that holds only the main menu, Count is 1
                // and the result is false. After one page is pushed, Count is 2 and the result is
                // true. If MainPage is not a MasterDetailPage, or its Detail is not a
                // NavigationPage, navPage is null and the result is true.
                return navPage == null || navPage.Navigation.NavigationStack.Count > 1;
            }
        }
    }
}
