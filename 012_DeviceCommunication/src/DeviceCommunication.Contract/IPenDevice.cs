using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IPenDevice
    {
        PenDeviceState State { get; }

        bool FreerunningMode { get; set; }

        bool CountrateMode { get; set; }

        string Name { get; }

        /// <summary>
        /// Write-only: calibration data can be handed to the device but not read back.
        /// </summary>
        IAlgosDataForDevice CalData { set; }

        /// <summary>
        /// Currently used in ChangeFreerunningMode.
        /// After one of the readings from the device next after this call will be used as the air value.
        /// Works without change in firmware 25.03.2019 and below (?), needs change in velneVel after 25.03.2019
        /// </summary>
        void SetNextValueAsAirValue();

        /// <summary>
        /// Normalization and calibration are both built from the AlgosCalibration passed in.
        /// </summary>
        INormalization CreateNormalization(bool bNormierungAufSchicht, AlgosCalibration calibration);

        ICalibration CreateCalibration(bool bNeedsTempKorr, bool bIsDuplex, bool bSkipNorm, AlgosCalibration calibration);

		/// <summary>
		/// Tells whether this pen device wraps the given hardware device.
		/// </summary>
		bool IsBasedOn(IHardwareDevice hardwareDevice);

        Task DisconnectAsync();
    }
}
