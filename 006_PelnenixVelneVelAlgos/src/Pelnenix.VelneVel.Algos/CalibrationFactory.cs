/*
 * Builds Calibration objects that all share the persistence and calculation services given once to
 * the constructor, so callers only supply the per-run flags and the calibration record.
 */
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;

namespace Pelnenix.VelneVel.Algos
{
    public class CalibrationFactory: ICalibrationFactory
    {
        private readonly IPersistenceService<AlgosCalibration> _calibrationPersistenceService;
        private readonly ICalculationService _calculationService;

        public CalibrationFactory(IPersistenceService<AlgosCalibration> calibrationPersistenceService, ICalculationService calculationService)
        {
            _calibrationPersistenceService = calibrationPersistenceService;
            _calculationService = calculationService;
        }

        /// <summary>
        /// Each call creates a new Calibration with its own native object; the caller owns it and
        /// must dispose it to release that object and the callback handle.
        /// </summary>
        public ICalibration Create(bool bNeedsTempKorr, bool bIsDuplex, bool bSkipNorm, AlgosCalibration calibration)
        {
            return new Calibration(bNeedsTempKorr, bIsDuplex, bSkipNorm, calibration, _calibrationPersistenceService, _calculationService);
        }
    }
}
