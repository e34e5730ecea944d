/*
 * Wraps one algorithm calibration record and one sensor record. It hands out their byte payloads
 * and the calibration timestamp by reading the wrapped objects at call time.
 */
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using System;

namespace Pelnenix.VelneVel.Core.RequestMessage
{
    public class PhascopeCalData
    {
        private readonly IAlgosCalibration _algCalibrationData;
        private readonly Sensor _sensorData;

        /// <summary>
        /// Both arguments are stored without checks. A null argument only fails when a getter that
        /// reads from it is called.
        /// </summary>
        public PhascopeCalData(
            IAlgosCalibration algCalibration, Sensor sensor)
        {
            _algCalibrationData = algCalibration;
            _sensorData = sensor;
        }

        public byte[] GetAlgosCalibrationData()
        {
            return _algCalibrationData.Data;
        }

        public byte[] GetSensorData()
        {
            return _sensorData.SensorData;
        }
        public byte[] GetRawTemperatureData()
        {
            return _sensorData.TempParamsRawData;
        }

        public DateTime GetCalibrationTime()
        {
            return _algCalibrationData.Timestamp;
        }
    }
}
