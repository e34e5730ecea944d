// Shared fixture: 014's objects built the way the app's Unity container builds them, on a temporary database.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataAccess.Impl;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Impl;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.UIData.Measurements;
using Unity;
using Unity.Resolution;
using Settings = Pelnenix.VelneVel.DataModel.Impl.Settings.Settings;

namespace VelneVel.Tests.UIData
{
    public sealed class UiDataApp : IDisposable
    {
        public const string Pen = "TF4711";
        private readonly string _file = Path.Combine(Path.GetTempPath(), $"velnevel-uidata-{Guid.NewGuid():N}.db3");
        private readonly Database _database;
        public IUnityContainer Container { get; } = new UnityContainer();

        public UiDataApp()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            _database = new Database(_file);
            Container.RegisterInstance<IDatabase>(_database);
            Container.RegisterInstance<IDbSchemaSynchronizer>(new DbSchemaSynchronizer(_database, new[] { typeof(Settings).Assembly }));
            Container.RegisterType<IDbInitializer, DbInitializer>();
            Container.RegisterSingleton<IRuntimeSettings, Pelnenix.VelneVel.DataModel.Impl.Settings.RuntimeSettings>();
            Container.RegisterSingleton<IDataManager, DataManager>();
            Container.RegisterType(typeof(IPersistenceService<>), typeof(PersistenceServiceSqlite<>));
            Container.RegisterType<IProductPersistenceService, ProductPersistenceService>();
            Container.RegisterSingleton<IMessenger, Messenger>();
            Container.RegisterType<IContainer, ContainerAdapter>();
            Container.RegisterType<IUiFactory, UiFactory>();
            Container.RegisterType(typeof(IChildUiFactory<>), typeof(ChildUiFactory<>));
            Container.RegisterType<IProductUiProvider, ProductUiProvider>();
            Container.RegisterType<IReadingUiFactory, ReadingUiFactory>();
            Container.RegisterSingleton<IReadingTypeUiRepository, ReadingTypeUiRepository>();
        }

        public T Resolve<T>() => Container.Resolve<T>();

        // A new application as SelectApplicationPage adds it, with the pen's calibration assigned to it.
        public int NewApplication()
        {
            var dataManager = Resolve<IDataManager>();
            var unit = (int)dataManager.GetSettings().MeasurementUnit;
            var readingType = Resolve<IPersistenceService<ReadingType>>().Query().First(r => r.DisplayedUnit == unit);
            var product = Resolve<IProductPersistenceService>().InsertNewComplete(new[] { readingType.ID });
            dataManager.AddSensorData(Pen, new byte[0]);
            dataManager.SetCalibrationForProduct(product.ID, Pen, dataManager.GetDisplayUnitCalibration("cal").ID);
            return product.ID;
        }

        public IProductUi Open(int productId) => Resolve<IProductUiProvider>().GetProductById(productId);

        public void Dispose()
        {
            _database.Close();
            File.Delete(_file);
        }

        // What 013's UnityContainerWrapper does: the given objects override dependencies of their type.
        private sealed class ContainerAdapter : IContainer
        {
            private readonly IUnityContainer _c;
            public ContainerAdapter(IUnityContainer c) => _c = c;
            public T Resolve<T>() => _c.Resolve<T>();
            public T Resolve<T, TD>(TD d) => _c.Resolve<T>(new DependencyOverride<TD>(d));
            public T Resolve<T, TD1, TD2>(TD1 d1, TD2 d2) => _c.Resolve<T>(new DependencyOverride<TD1>(d1), new DependencyOverride<TD2>(d2));
        }
    }
}
