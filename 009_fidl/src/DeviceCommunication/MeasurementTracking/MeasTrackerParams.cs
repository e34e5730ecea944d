// The tracking parameters of a probe, taken from its alg file by the algorithm library.
using System.Linq;
using Pelnenix.VelneVel.Algos.Contract;

namespace DeviceCommunication.MeasurementTracking
{
    /// <summary>
    /// A plain holder, filled once by CreateMeasTrackerParams; all setters are private.
    /// </summary>
    public class MeasTrackerParams
    {
        // Per axis (X, Y); the library may give one value for both.
        public short[] StableThreshold { get; private set; }
        /// <summary>
        /// Same per-axis layout as StableThreshold. MeasurementTracker.Within reads element 0 for X
        /// and the last element for Y, so a one-element array serves both axes.
        /// </summary>
        public short[] MovementThreshold { get; private set; }
        public short[] CorrectionThreshold { get; private set; }
        public byte StableCountTarget { get; private set; }
        public byte StableCountAir { get; private set; }
        public float RotationAngle { get; private set; }
        public short FactorX { get; private set; }
        public short FactorY { get; private set; }

        /// <summary>
        /// Each threshold sequence the library returns is copied into an array with ToArray, so
        /// later reads work on a fixed copy.
        /// </summary>
        public static MeasTrackerParams CreateMeasTrackerParams(ICalculationService calculationService, byte[] probeData)
        {
            calculationService.GetTrackingParameters(probeData, out var stable, out var movement, out var correction,
                out var stableCountTarget, out var stableCountAir, out var rotationAngle, out var factorX, out var factorY);

            return new MeasTrackerParams
            {
                StableThreshold = stable.ToArray(),
                MovementThreshold = movement.ToArray(),
                CorrectionThreshold = correction.ToArray(),
                StableCountTarget = stableCountTarget,
                StableCountAir = stableCountAir,
                RotationAngle = rotationAngle,
                FactorX = factorX,
                FactorY = factorY
            };
        }
    }
}
