// Follows the probe from the raw count rates: in the air, moving, resting on a target. A target value is
// reported once the readings away from the air value are stable; the air value follows small drifts, and a
// larger stable change of the air readings raises the air value warning.
using System;
using DeviceCommunication.Contract;

namespace DeviceCommunication.MeasurementTracking
{
    public class MeasurementTracker
    {
        private readonly MeasTrackerParams _params;
        private readonly Action<RawCountrates, RawCountrates> _onNewTargetValue;
        private readonly Action<RawCountrates> _onNewAirValue;
        private readonly Action _onAirValueWarning;
        private readonly Action _onAirValueWarningCancel;
        /// <summary>
        /// How many stable air readings outside the correction threshold, counted since the last
        /// accepted air value, raise the warning.
        /// </summary>
        private readonly int _airValueWarningCount;

        private RawCountrates _previous;
        private RawCountrates _target;
        private int _stableCount;
        /// <summary>
        /// Counts stable air readings too far off to be taken as the air value; reset whenever an
        /// air value is taken.
        /// </summary>
        private int _driftCount;
        /// <summary>
        /// Keeps warning and cancel alternating: at most one warning until an air value is taken
        /// again.
        /// </summary>
        private bool _warning;

        // The first reading after connecting is taken as the air value.
        private bool _setAirValue = true;

        public MeasurementTracker(MeasTrackerParams measTrackerParams, Action<RawCountrates, RawCountrates> onNewTargetValue,
            Action<RawCountrates> onNewAirValue, Action onAirValueWarning, Action onAirValueWarningCancel, int airValueWarningCount)
        {
            _params = measTrackerParams;
            _onNewTargetValue = onNewTargetValue;
            _onNewAirValue = onNewAirValue;
            _onAirValueWarning = onAirValueWarning;
            _onAirValueWarningCancel = onAirValueWarningCancel;
            _airValueWarningCount = airValueWarningCount;
        }

        public MeasurementState State { get; private set; } = MeasurementState.Air;

        public RawCountrates CurrentCountrates { get; private set; }

        public RawCountrates CurrentAirCountrates { get; private set; }

        // The next reading becomes the air value.
        public void SetAirValue()
        {
            _setAirValue = true;
        }

        /// <summary>
        /// The stable count grows while each reading stays within StableThreshold of the one
        /// before. It drops to 0 otherwise, including on the very first reading.
        /// </summary>
        public void Update(RawCountrates countrates)
        {
            CurrentCountrates = countrates;
            _stableCount = _previous != null && Within(countrates, _previous, _params.StableThreshold) ? _stableCount + 1 : 0;
            _previous = countrates;

            // A requested air value overrides every state, even Target, and is reported as a new
            // air value.
            if (_setAirValue)
            {
                _setAirValue = false;
                State = MeasurementState.Air;
                TakeAirValue(countrates);
                return;
            }

            // CurrentAirCountrates is always set by here, because the first Update takes an air
            // value.
            var nearAir = Within(countrates, CurrentAirCountrates, _params.MovementThreshold);

            switch (State)
            {
                case MeasurementState.Air:
                    // Leaving the air band is enough to start MoveDown; stability plays no part.
                    if (!nearAir)
                    {
                        State = MeasurementState.MoveDown;
                    }
                    else if (_stableCount >= _params.StableCountAir)
                    {
                        TrackAir(countrates);
                    }

                    break;

                case MeasurementState.Target:
                    // Target ends only when a reading leaves the movement band around the reported
                    // target; resting longer reports nothing new.
                    if (!Within(countrates, _target, _params.MovementThreshold))
                    {
                        State = MeasurementState.MoveUp;
                    }

                    break;

                // Any other state, such as MoveDown or MoveUp, is settled by the band the readings
                // come to rest in. With StableCountTarget 3, three stable steps away from air
                // report one target and switch to Target.
                default:
                    if (nearAir && _stableCount >= _params.StableCountAir)
                    {
                        State = MeasurementState.Air;
                        TrackAir(countrates);
                    }
                    else if (!nearAir && _stableCount >= _params.StableCountTarget)
                    {
                        State = MeasurementState.Target;
                        _target = countrates;
                        // The target is reported together with the air value in force at that
                        // moment.
                        _onNewTargetValue?.Invoke(countrates, CurrentAirCountrates);
                    }

                    break;
            }
        }

        private void TrackAir(RawCountrates countrates)
        {
            // Small drift is followed by taking the reading as the new air value; a larger stable
            // shift is counted instead. With a warning count of 5, five such readings without an
            // accepted air value raise one warning.
            if (Within(countrates, CurrentAirCountrates, _params.CorrectionThreshold))
            {
                TakeAirValue(countrates);
            }
            else if (++_driftCount >= _airValueWarningCount && !_warning)
            {
                _warning = true;
                _onAirValueWarning?.Invoke();
            }
        }

        private void TakeAirValue(RawCountrates countrates)
        {
            CurrentAirCountrates = countrates;
            _driftCount = 0;
            _onNewAirValue?.Invoke(countrates);

            if (_warning)
            {
                _warning = false;
                _onAirValueWarningCancel?.Invoke();
            }
        }

        private static bool Within(RawCountrates a, RawCountrates b, short[] threshold)
        {
            // X uses threshold[0] and Y the last element, so a one-element threshold applies to
            // both axes. The limits are inclusive.
            return Math.Abs(a.X - b.X) <= threshold[0] && Math.Abs(a.Y - b.Y) <= threshold[threshold.Length - 1];
        }
    }
}
