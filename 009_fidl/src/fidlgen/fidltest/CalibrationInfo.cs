/*
 * Runs a calibration with a single standard against a remote calibration interface. If the
 * normalization handler reports the requested group as not normalized, it normalizes that group
 * first. Both handlers derive from a generic base that holds the shared Client and the interface
 * Ref. The base also supplies WaitForCalibrationValues, which blocks on the client for raw-value
 * callbacks and averages them per index. DoCalibration switches the client to raw values and then
 * calls Start, SetNumOfStds, SetMeasurement and End in that order, checking the reported state
 * after the first two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fidlgen.Algos;
using fidlgen.fidl;

namespace fidlgen.fidltest
{
    public class CalibrationHandler : CalibrationHandlerBase<fidlgen.Algos.CalibrationInterface>
    {
        public CalibrationHandler(Client client, ref Ref<fidlgen.Algos.CalibrationInterface> refInterface) : base(client, ref refInterface) { }

        public bool DoCalibration(sbyte restrictGroup, float coating, NormalizationHandler normHandler)
        {
            // check if normalization is necessary
            sbyte normalizedGroup = -1;
            // The sbyte group is cast to byte for the lookup, so a group of -1 is looked up as
            // 255.
            if (normHandler.IsGroupNormalized((byte)restrictGroup))
            {
                normalizedGroup = restrictGroup;
            }
            else
            {
                // Uses only the group from the normalization result. That is the measured group
                // when the measurement step ran, otherwise the requested one.
                normalizedGroup = normHandler.DoNormalization(restrictGroup).Item2;
            }

            // start calibration
            Console.WriteLine("CalibrationHandler: Starting calibration\n");
            // Raw mode registers the client as the raw-value callback. Only NewRawValue signals
            // the context that WaitForCalibrationValues blocks on.
            this.m_client.SetMeasurementType(Client.MeasurementType.Raw);

            var calcParams = new CalibrationParams();
            calcParams.use = false;
            bool success;
            CalibrationCtx ctx;
            this.m_interface.get().Start(true, normalizedGroup, calcParams, out success, out ctx);
            Console.WriteLine("CalibrationHandler: Start(): Status = {0}\n", ctx.status);
            // Start must both succeed and leave the state as GetNStd. Anything else returns false
            // without calling End.
            if (!success || ctx.status != CalibrationState.GetNStd)
            {
                Console.WriteLine("Error\n");
                return false;
            }

            // Set number of Std.
            this.m_interface.get().SetNumOfStds(1, out ctx);
            // After one standard is declared, the interface must be waiting for measurements;
            // otherwise the method returns false without End.
            if (ctx.status != CalibrationState.GetMeasurement)
            {
                Console.WriteLine("Error\n");
                return false;
            }

            // measure some values
            Console.WriteLine("CalibrationHandler: \nPlease measure 3 times on {0} um coating\n", coating);
            // Blocks for three raw-value callbacks and gets back their per-index average.
            CalibrationStepData calibrationData = this.WaitForCalibrationValues(3);

            // set calibration values
            Console.WriteLine("CalibrationHandler: Calibration values: \n");
            foreach (var rawValue in calibrationData.calibrationValues)
            {
                Console.Write("\tValue: {0}, {1}\n", rawValue.x, rawValue.xAir);
            }

            var calVec = calibrationData.calibrationValues.ToArray();

            // The count of averaged values is truncated to a byte. The coating is the same value
            // the user was asked to measure on.
            this.m_interface.get().SetMeasurement((byte)calibrationData.calibrationValues.Count, calVec, coating, 20f, out ctx);

            if (ctx.status != CalibrationState.NormEnd)
            {
                Console.WriteLine("CalibrationHandler: Success\n");
            }

            this.m_interface.get().End();
            Console.WriteLine("CalibrationHandler: End(): Status = {0}\n", ctx.status);

            // Reaching this point returns true whatever status SetMeasurement left in ctx.
            return true;
        }
    }

    /// <summary>
    /// Carries the averaged raw values and the group taken from the last callback that delivered
    /// exactly one result. usedGroup stays 0 if no callback had exactly one.
    /// </summary>
    public class CalibrationStepData
    {
        public List<fidlgen.Algos.MeasurementRawValue> calibrationValues;
        public sbyte usedGroup;

        public CalibrationStepData()
        {
            this.calibrationValues = new List<MeasurementRawValue>();
        }
    }

    /// <summary>
    /// Shared base for both handlers. It keeps the client and the interface Ref given at
    /// construction; the ref parameter is only read, never reassigned.
    /// </summary>
    public class CalibrationHandlerBase<RefInterfaceType> where RefInterfaceType : IObject
    {
        protected Client m_client;
        protected Ref<RefInterfaceType> m_interface;

        public CalibrationHandlerBase(Client client, ref Ref<RefInterfaceType> refInterface)
        {
            m_client = client;
            m_interface = refInterface;
        }

        /// <summary>
        /// The first callback's raw values fix the list length. Later callbacks add x and xAir
        /// element-wise up to that length: extra entries are dropped and missing ones add nothing.
        /// Every sum is still divided by numberOfValues. For example, three callbacks with x = 10,
        /// 12 and 14 give 12.
        /// </summary>
        protected CalibrationStepData WaitForCalibrationValues(int numberOfValues)
        {
            CalibrationStepData calibrationData = new CalibrationStepData();

            for (int i = 0; i < numberOfValues; ++i)
            {
                List<MeasurementRawValue> rawValues;
                List<MeasurementResult> results;
                this.m_client.WaitForRawValue(out rawValues, out results);

                if (calibrationData.calibrationValues.Count() == 0)
                {
                    foreach (var val in rawValues)
                    {
                        calibrationData.calibrationValues.Add(val);
                    }
                }
                else
                {
                    for (int r = 0; r < calibrationData.calibrationValues.Count(); ++r)
                    {
                        MeasurementRawValue temp = calibrationData.calibrationValues[r];
                        if (r < rawValues.Count())
                        {
                            temp.x += rawValues[r].x;
                            temp.xAir += rawValues[r].xAir;
                        }
                        // The element is read out, changed and written back. This keeps the change
                        // even for a value type, whose list indexer returns a copy.
                        calibrationData.calibrationValues[r] = temp;
                    }
                }

                // Only a callback with exactly one result sets usedGroup, from that result's type.
                // The last such callback wins.
                if (results.Count() == 1)
                {
                    calibrationData.usedGroup = (sbyte)results[0].resultType;
                }
            }

            // Turns the accumulated sums into averages over the requested count.
            for (int i = 0; i < calibrationData.calibrationValues.Count(); ++i)
            {
                MeasurementRawValue temp = calibrationData.calibrationValues[i];
                temp.x /= numberOfValues;
                temp.xAir /= numberOfValues;
                calibrationData.calibrationValues[i] = temp;
            }

            return calibrationData;
        }
    }

}
