/*
 * Builds Normalization objects that share the persistence and calculation services given once to
 * the constructor, so each call only chooses the bNormierungAufSchicht flag and the calibration
 * record.
 */
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;

namespace Pelnenix.VelneVel.Algos
{
    public class NormalizationFactory: INormalizationFactory
    {
        private readonly IPersistenceService<AlgosCalibration> _calibrationPersistenceService;
        private readonly ICalculationService _calculationService;

        public NormalizationFactory(IPersistenceService<AlgosCalibration> calibrationPersistenceService, ICalculationService calculationService)
        {
            _calibrationPersistenceService = calibrationPersistenceService;
            _calculationService = calculationService;
        }

        /// <summary>
        /// Every call returns a new instance with its own native object, which the caller must
        /// dispose.
        /// </summary>
        public INormalization Create(bool bNormierungAufSchicht, AlgosCalibration calibration)
        {
            return new Normalization(bNormierungAufSchicht, calibration, _calibrationPersistenceService, _calculationService);
        }
    }
}
