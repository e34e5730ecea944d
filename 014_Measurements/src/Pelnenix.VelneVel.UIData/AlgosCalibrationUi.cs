/*
 * Holds a calibration's byte data for the UI and sends it back to storage. The constructor keeps
 * the persistence service, then loads the given calibration with UpdateFrom. SaveProperties copies
 * AlgosData onto the entity and saves it.
 */
using System.Linq;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.UIData
{
    public class AlgosCalibrationUi : UiBase<AlgosCalibration>, IAlgosDataForDevice
    {
        private readonly IPersistenceService<AlgosCalibration> _calibrationPersistenceService;
        public byte[] AlgosData { get; set; }

        public AlgosCalibrationUi(AlgosCalibration algosCalibration, IPersistenceService<AlgosCalibration> calibrationPersistenceService)
        {
            _calibrationPersistenceService = calibrationPersistenceService;
            UpdateFrom(algosCalibration);
        }

        /// <summary>
        /// Reads Entity, not the parameter, so Entity must already be set when this runs.
        /// </summary>
        protected override void InnerUpdateFrom(AlgosCalibration entity)
        {
            LogManager.DebugWriteLine($"{nameof(AlgosCalibrationUi)} loading calibration {Entity.Name} Id={Entity.ID} sum={Entity.Data?.Sum(b => b)}", "Math");
            // This copies the array reference, not the bytes, so changing single bytes also
            // changes Entity.Data before any save.
            AlgosData = Entity.Data;
        }
        
        public void SaveProperties()
        {
            // This is needed when AlgosData was replaced by a new array rather than edited in
            // place.
            Entity.Data = AlgosData;
            LogManager.DebugWriteLine($"{nameof(AlgosCalibrationUi)} saving calibration {Entity.Name} Id={Entity.ID} from {Entity.Timestamp} sum={Entity.Data?.Sum(b => b)}", "Math");
            _calibrationPersistenceService.Save(Entity);
        }
    }
}
