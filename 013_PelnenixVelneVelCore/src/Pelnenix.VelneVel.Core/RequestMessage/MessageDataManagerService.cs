/*
 * Builds calibration data for a serial number by pairing its sensor data with its calibration
 * named defcalibration, using an injected data manager. CreateNewDataManagerService sets the
 * shared Current instance; each call replaces it, and Current stays null until the first call.
 */
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using System;
using System.Linq;

namespace Pelnenix.VelneVel.Core.RequestMessage {
    public class MessageDatamanagerService
    {
        private static MessageDatamanagerService current;
        private IDataManager _dataManager;

        public static MessageDatamanagerService Current => current;

        public static MessageDatamanagerService CreateNewDataManagerService(IDataManager dataManager)
        {
            var mdm = new MessageDatamanagerService();
            mdm.SetDataManager(dataManager);
            current = mdm;
            return mdm;
        }

        protected void SetDataManager(IDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public PhascopeCalData GetPenDataForSerialNumber(string serialNumber)
        {
            var sensorData = _dataManager.GetSensorData(serialNumber);
            // The name match ignores case, so "DefCalibration" also matches; if several match, the
            // first one the data manager returns is used.
            var defCalibration = _dataManager.GetCalibrationsForSerialNumber(serialNumber).FirstOrDefault(x => x.Name.ToLower() == "defcalibration" );

            // Both parts are needed; if either is missing, the result is null.
            if (defCalibration == null || sensorData == null) 
            {
                return null;
            }
            return new PhascopeCalData(defCalibration, sensorData);
        }

        public MessageDatamanagerService()
        {
        }
    }
}
