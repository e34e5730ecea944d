using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    public class MeasurementValue
    {
        /// <summary>
        /// Returns the Unit of the Measurement in the defined Language of the application
        /// </summary>
        public MeasurementUnitEnum Unit { get; set; }

        /// <summary>
        /// Number is in the given Unit, and no conversion happens here.
        /// </summary>
        public double Number { get; set; }
    }
}
