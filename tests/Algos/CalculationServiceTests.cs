/*
 * Drives the calculation service through the sequence a device uses: check and load the rule set
 * from sensor data, load calibration data, then calculate. It also runs normalization and
 * calibration sessions from their factories, which store their result through a SQLite persistence
 * service. Each test gets its own database file, created in the constructor and deleted in
 * Dispose. InitializeMath has to run before Calc in every test, and running it again with other
 * calibration bytes changes what Calc returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Pelnenix.VelneVel.DataModel.Impl;
using Xunit;

namespace VelneVel.Tests.Algos
{
    // One class: the native library keeps one global algorithm state, so these tests run one after the other.
    public class CalculationServiceTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" format makes the file name unique, so runs never share or overwrite a
        /// database.
        /// </summary>
        private readonly string _dbFile = Path.Combine(Path.GetTempPath(), $"algos-{Guid.NewGuid():N}.db");
        private readonly Database _database;
        private readonly PersistenceServiceSqlite<AlgosCalibration> _persistence;
        private readonly CalculationService _calculationService = new CalculationService();
        /// <summary>
        /// The same 64-byte array, values 0 to 63, is passed as the sensor data to every call that
        /// needs it.
        /// </summary>
        private readonly byte[] _sensorData = Enumerable.Range(0, 64).Select(i => (byte)i).ToArray();

        public CalculationServiceTests()
        {
            _database = new Database(_dbFile);
            // The AlgosCalibration table must exist before the persistence service stores or reads
            // calibrations.
            _database.CreateTable(typeof(AlgosCalibration));
            _persistence = new PersistenceServiceSqlite<AlgosCalibration>(_database);
        }

        public void Dispose()
        {
            _database.Close();
            File.Delete(_dbFile);
        }

        // as PhascopeDevice.InitializeMath does it
        private void InitializeMath(byte[] kalData)
        {
            // The index is the returned value less one, cast to short. A return of 3 selects index
            // 2.
            var rsIndex = (short)(_calculationService.GetnRegelsatzMetadata(_sensorData, out _) - 1);
            // Same order as the device uses: check the file data, load the rule set, then set the
            // calibration bytes.
            Assert.Equal(AlgosRsCheckAlgFile.AlgosRsFileOk, _calculationService.CheckAlgFileData(_sensorData));
            Assert.True(_calculationService.SetAlgFileData(_sensorData, rsIndex, new AlgosAppData(), 0, true, new AlgosCallbackInfo()));
            Assert.True(_calculationService.SetKalData(kalData));
        }

        // the layout PhascopeDevice.CalcAndPublish passes: both compensated vectors, the air already subtracted
        private int Calc(int x, int y, out List<double> d, out List<double> a, out AlgoSrsCalcMsg msg)
        {
            // Four tuples, x and y twice, each with 0 as its second item. Both vectors get the
            // same values.
            var input = new[] { Tuple.Create(x, 0), Tuple.Create(y, 0), Tuple.Create(x, 0), Tuple.Create(y, 0) };
            d = new List<double>();
            a = new List<double>();
            // The return value picks the result: 0 fills index 0 of d and a, 1 fills index 1, and
            // a negative value is a failure, as the tests below show.
            return _calculationService.Calc(input, 0, new List<double>(), d, new List<double>(), a, out msg);
        }

        /// <summary>
        /// Two-channel signal, (x, 0) and (y, 0), in the form the normalization and calibration
        /// Next calls take.
        /// </summary>
        private static List<Tuple<double, double>> Signal(double x, double y) =>
            new List<Tuple<double, double>> { Tuple.Create(x, 0.0), Tuple.Create(y, 0.0) };

        [Fact]
        public void Calc_GivesFeOnSteelNfOnAluminiumAndMoreForThickerLayers()
        {
            // The calibration buffer is sized by the service itself, so SetKalData accepts it.
            InitializeMath(new byte[_calculationService.GetKorrKalDataSize()]);
            Assert.Equal(Basiseinheit.AlgosRsBeUm, _calculationService.GetBasisMasseinheit());

            // A positive x selects result 0, with the value at index 0. In this case d and a hold
            // the same value.
            Assert.Equal(0, Calc(5000, 800, out var dFe, out var aFe, out var msg));
            Assert.Equal(AlgoSrsCalcMsg.AlgosRSCalcOK, msg);
            Assert.True(aFe[0] > 0);
            Assert.Equal(dFe[0], aFe[0]);

            // A negative x selects result 1, with the value at index 1 instead.
            Assert.Equal(1, Calc(-5000, 800, out var dNf, out var aNf, out _));
            Assert.True(aNf[1] > 0);
            Assert.Equal(dNf[1], aNf[1]);

            // Halving the signal from 5000 to 2500 gives a larger value, so a weaker signal reads
            // as a thicker layer.
            Calc(2500, 400, out _, out var aThicker, out _);
            Assert.True(aThicker[0] > aFe[0]);

            // A zero signal gives no result: the return is negative and the message is not OK.
            Assert.True(Calc(0, 0, out _, out _, out msg) < 0);
            Assert.NotEqual(AlgoSrsCalcMsg.AlgosRSCalcOK, msg);

            // The tracking parameters come from the same sensor data. Only their sign and non-zero
            // factors are checked.
            _calculationService.GetTrackingParameters(_sensorData, out var stable, out var movement, out var correction,
                out var countTarget, out var countAir, out _, out var factorX, out var factorY);
            Assert.True(stable.Concat(movement).Concat(correction).All(t => t > 0) && countTarget > 0 && countAir > 0);
            Assert.True(factorX != 0 && factorY != 0);
        }

        [Fact]
        public void NormalizationAndCalibration_ReachTheirEndStoreTheDataAndChangeCalc()
        {
            // The clone keeps the starting bytes, since the sessions write their result into
            // calibration.Data.
            var calibration = new AlgosCalibration { Name = "Cal", Data = new byte[_calculationService.GetKorrKalDataSize()] };
            var uncalibrated = (byte[])calibration.Data.Clone();
            InitializeMath(calibration.Data);
            // The value before normalization and calibration, compared with the reset value at the
            // end.
            Calc(5000, 0, out _, out var before, out _);

            // A single Next at 9000 ends the normalization. Only channel 0 is marked normalized,
            // since channel 1 got no signal.
            using (var normalization = new NormalizationFactory(_persistence, _calculationService).Create(false, calibration))
            {
                Assert.Equal(NormalizationStatus.NormStep, normalization.Start(0));
                Assert.Equal(NormalizationStatus.NormEnde, normalization.Next(Signal(9000, 0), 0.0));
                Assert.True(normalization.End());
                Assert.True(normalization.GetInfo(out var normInfo));
                Assert.True(normInfo.bIsNormiert[0]);
                Assert.False(normInfo.bIsNormiert[1]);
            }

            using (var calib = new CalibrationFactory(_persistence, _calculationService).Create(false, false, true, calibration))
            {
                // The second argument to Start matches the count passed in each Next call. Here it
                // is 1, so the step at 0.0 and the step at 50.0 are enough to finish.
                Assert.Equal(CalibrationStatus.KalGetKal, calib.Start(0, 1));
                Assert.NotEqual(CalibrationStatus.KalError, calib.Next(Signal(0, 0), 0.0, 0.0, 0, 1, false));
                Assert.Equal(CalibrationStatus.KalEnde, calib.Next(Signal(5000, 0), 50.0, 0.0, 0, 1, false));
                Assert.True(calib.End());
                Assert.Equal(KalError.KALERROR_OK, calib.ErrorCode());
                Assert.True(calib.GetInfo(out var kalInfo));
                Assert.Equal(new[] { true, false }, kalInfo.bIsKalibriert.Take(2));
                Assert.True(kalInfo.nKorrkal >= 1 && kalInfo.MaxStd.First() >= 1);
                Assert.Equal("FE Base", kalInfo.MaterialOfCalibrationSteps.First().First());

                // Display values are worked out from the session itself. The 5000 signal of the
                // standard shows as 50 in group 0.
                var display = calib.CalcDisplayValues(new[] { 5000, 0 }, new[] { 0, 0 }, out var group).ToList();
                Assert.Equal(0, group);
                Assert.Equal(50.0, display[0], 6);
            }

            // Reads back the stored entity. It equals the in-memory data and differs from the
            // starting bytes, so End persisted the calibration.
            var stored = _persistence.GetById(calibration.ID);
            Assert.Equal(calibration.Data, stored.Data);
            Assert.NotEqual(uncalibrated, stored.Data);

            // a measurement on the standard reads the standard; the calibration set with SetKalData decides
            Calc(5000, 0, out _, out var after, out _);
            Assert.Equal(50.0, after[0], 6);
            // Loading the starting bytes again brings back the original result. Loading the stored
            // bytes gives 50 again.
            InitializeMath(uncalibrated);
            Calc(5000, 0, out _, out var reset, out _);
            Assert.Equal(before[0], reset[0], 6);
            InitializeMath(stored.Data);
            Calc(5000, 0, out _, out var restored, out _);
            Assert.Equal(50.0, restored[0], 6);
        }

        [Fact]
        public void Calibration_StopsOnABadStepAndKeepsTheStoredData()
        {
            // Nothing is stored in this test, and the buffer is checked at the end to be
            // unchanged.
            var calibration = new AlgosCalibration { Name = "Cal", Data = new byte[_calculationService.GetKorrKalDataSize()] };
            InitializeMath(calibration.Data);

            using (var calib = new CalibrationFactory(_persistence, _calculationService).Create(false, false, true, calibration))
            {
                // Two steps are requested this time. After the first step at 40 the session asks
                // for another with KalStep.
                Assert.Equal(CalibrationStatus.KalGetKal, calib.Start(1, 2));
                calib.Next(Signal(0, 0), 0.0, 0.0, 0, 2, false);
                Assert.Equal(CalibrationStatus.KalStep, calib.Next(Signal(-4000, 0), 40.0, 0.0, 0, 2, false));
                // a foil that reads as the bare base: thinner than possible
                Assert.Equal(CalibrationStatus.KalError, calib.Next(Signal(-10000, 0), 80.0, 0.0, 0, 2, false));
                // KALERROR_KLEIN is reported, and End returns false because the session ended in
                // error.
                Assert.Equal(KalError.KALERROR_KLEIN, calib.ErrorCode());
                Assert.False(calib.End());

                // The same session can be started again after an error. A signal of 10 for 40
                // fails with KALERROR_UNKNOWN.
                Assert.Equal(CalibrationStatus.KalGetKal, calib.Start(1, 1));
                Assert.Equal(CalibrationStatus.KalError, calib.Next(Signal(10, 0), 40.0, 0.0, 0, 1, false));
                Assert.Equal(KalError.KALERROR_UNKNOWN, calib.ErrorCode());
                Assert.False(calib.End());
            }

            // No failed session stores anything, and the calibration bytes keep their freshly
            // allocated values.
            Assert.Empty(_persistence.Query());
            Assert.All(calibration.Data, b => Assert.Equal(0, b));
        }
    }
}
