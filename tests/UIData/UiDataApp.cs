// Shared fixture: 014's objects as the app's own container builds them, the app started as the head does.
using System;
using System.Globalization;
using System.Linq;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UIData.Measurements;
using VelneVel.Tests.App;

namespace VelneVel.Tests.UIData
{
    public sealed class UiDataApp : IDisposable
    {
        public const string Pen = "TF4711";
        private readonly AppHarness _app = new AppHarness();

        public UiDataApp()
        {
            // Invariant culture keeps number and date formatting independent of the machine's
            // locale.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public T Resolve<T>() => _app.Resolve<T>();

        // A new application as SelectApplicationPage adds it, with the pen's calibration assigned to it.
        public int NewApplication()
        {
            var dataManager = Resolve<IDataManager>();
            var unit = (int)dataManager.GetSettings().MeasurementUnit;
            // First throws when no reading type shows the settings' unit, so the product always
            // gets a matching one.
            var readingType = Resolve<IPersistenceService<ReadingType>>().Query().First(r => r.DisplayedUnit == unit);
            var product = Resolve<IProductPersistenceService>().InsertNewComplete(new[] { readingType.ID });
            // The pen gets empty sensor data before its calibration is assigned to the product.
            dataManager.AddSensorData(Pen, new byte[0]);
            dataManager.SetCalibrationForProduct(product.ID, Pen, dataManager.GetDisplayUnitCalibration("cal").ID);
            return product.ID;
        }

        public IProductUi Open(int productId) => Resolve<IProductUiProvider>().GetProductById(productId);

        public void Dispose() => _app.Dispose();
    }
}
