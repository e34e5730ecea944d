/*
 * Feeds a MeasurementTracker a fixed series of count rates and records its state after each
 * Update. It checks the state sequence, the target and air values reported through its callbacks,
 * and the air-shift warning and its cancellation. The cancellation depends on SetAirValue being
 * called between updates.
 */
using System.Collections.Generic;
using DeviceCommunication;
using DeviceCommunication.Contract;
using DeviceCommunication.MeasurementTracking;
using Pelnenix.VelneVel.Algos;
using Xunit;

namespace VelneVel.Tests.Device
{
    public class MeasurementTrackerTests
    {
        // The algorithm library's tracking parameters: stable 100, movement 200, correction 100, 3 stable readings.
        private static readonly MeasTrackerParams Params = MeasTrackerParams.CreateMeasTrackerParams(new CalculationService(), new byte[64]);

        /// <summary>
        /// Only X and Y carry the reading; the two other count rates stay zero.
        /// </summary>
        private static RawCountrates Reading(long x, long y) => new RawCountrates(x, y, 0, 0);

        [Fact]
        public void Tracker_ReportsOneTargetValuePerTouchdown_AgainstTheAirValue()
        {
            var targets = new List<(RawCountrates value, RawCountrates air)>();
            // The target callback collects each report as a pair, and it is the only callback
            // passed.
            var tracker = new MeasurementTracker(Params, (t, a) => targets.Add((t, a)), null, null, null, 10);

            var states = new List<MeasurementState>();
            foreach (var reading in new[] { Reading(1000, 2000), Reading(1010, 2000), Reading(5000, 900), Reading(6000, 800),
                         Reading(6010, 800), Reading(6020, 810), Reading(6010, 800), Reading(6000, 800), Reading(1005, 2000),
                         Reading(1005, 2000), Reading(1005, 2000), Reading(1005, 2000) })
            {
                tracker.Update(reading);
                states.Add(tracker.State);
            }

            Assert.Equal(new[] { MeasurementState.Air, MeasurementState.Air, MeasurementState.MoveDown, MeasurementState.MoveDown,
                MeasurementState.MoveDown, MeasurementState.MoveDown, MeasurementState.Target, MeasurementState.Target,
                MeasurementState.MoveUp, MeasurementState.MoveUp, MeasurementState.MoveUp, MeasurementState.Air }, states);
            // One touchdown gives one report. Its value X is 6010, not the first contact reading
            // of 5000, and its air value is the first reading's 1000, not the later 1010. After
            // the four 1005 readings the tracker's air value is 1005.
            var target = Assert.Single(targets);
            Assert.Equal(6010, target.value.X);
            Assert.Equal(1000, target.air.X);
            Assert.Equal(1005, tracker.CurrentAirCountrates.X);
        }

        [Fact]
        public void Tracker_WarnsAboutAStableAirShift_UntilANewAirValueIsSet()
        {
            var events = new List<string>();
            var tracker = new MeasurementTracker(Params, null, null, () => events.Add("warning"), () => events.Add("cancel"), 2);

            tracker.Update(Reading(1000, 1000));
            for (var i = 0; i < 6; i++)
            {
                tracker.Update(Reading(1150, 1000));
            }

            // Six readings 150 above the air value in X raise the warning once, and the air value
            // does not follow them.
            Assert.Equal(new[] { "warning" }, events);
            Assert.Equal(1000, tracker.CurrentAirCountrates.X);

            // SetAirValue takes effect on the next Update, which both cancels the warning and
            // adopts 1150 as the air value.
            tracker.SetAirValue();
            tracker.Update(Reading(1150, 1000));
            Assert.Equal(new[] { "warning", "cancel" }, events);
            Assert.Equal(1150, tracker.CurrentAirCountrates.X);
        }
    }
}
