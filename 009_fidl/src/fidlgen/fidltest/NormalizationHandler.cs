/*
 * Drives the remote normalization sequence for a group. It returns whether Start succeeded,
 * together with the group that ended up being used. It also answers whether a given group is
 * already normalized. DoNormalization switches the client to raw values, starts the interface, and
 * then supplies one air measurement and three averaged measurements, each only when the state asks
 * for it. End is called whatever happened.
 */
using System;
using fidlgen.Algos;
using fidlgen.fidl;

namespace fidlgen.fidltest
{
    public class NormalizationHandler : CalibrationHandlerBase<fidlgen.Algos.NormalizationInterface>
    {
        public NormalizationHandler(Client client, ref Ref<fidlgen.Algos.NormalizationInterface> refInterface) : base(client, ref refInterface) { }

        public Tuple<bool, sbyte> DoNormalization(sbyte restrictGroup)
        {
            Console.WriteLine("NormalizationHandler: Starting normalization\n");
            // Raw mode is what lets WaitForCalibrationValues be released by NewRawValue.
            this.m_client.SetMeasurementType(Client.MeasurementType.Raw);

            // Starts as the requested group and is replaced only when the measurement step runs.
            sbyte normalizedGroup = restrictGroup;

            bool success;
            NormCtx ctx;
            this.m_interface.get().Start(restrictGroup, out success, out ctx);
            Console.WriteLine("NormalizationHandler: Start(): Status = {0}\n", ctx.status);
            Console.WriteLine("NormalizationHandler: Start(): Error = {0}\n", ctx.error);

            // Each step runs only when the state is waiting for it. SetAirValue updates ctx, so
            // the next check sees the state after the air step, not the one from Start.
            if (success && ctx.status == NormalizationState.GetAirValue)
            {
                // measure some values
                CalibrationStepData airData = this.WaitForCalibrationValues(1);

                // set air values
                var airVec = airData.calibrationValues.ToArray();
                // The air-value count is truncated to a byte.
                this.m_interface.get().SetAirValue((byte)airData.calibrationValues.Count, airVec, out ctx);
            }

            if (success && ctx.status == NormalizationState.GetMeasurement)
            {
                CalibrationStepData normData = this.WaitForCalibrationValues(3);
                // Takes the group from the last callback that had exactly one result, or 0 if none
                // did.
                normalizedGroup = normData.usedGroup;

                Console.WriteLine("NormalizationHandler: Calibration values: \n");
                foreach (var rawValue in normData.calibrationValues)
                {
                    Console.WriteLine("\tValue: {0}, {1}\n", rawValue.x, rawValue.xAir);
                }

                var normVec = normData.calibrationValues.ToArray();
                this.m_interface.get().SetMeasurement((byte)normData.calibrationValues.Count, normVec, out ctx);

                Console.WriteLine("NormalizationHandler: SetMeasurement(): Status = {0}\n", ctx.status);
                Console.WriteLine("NormalizationHandler: SetMeasurement(): Error = {0}\n", ctx.error);
            }

            // End is called even when Start failed or neither step ran.
            this.m_interface.get().End();
            Console.WriteLine("NormalizationHandler: End(): Status = {0}\n", ctx.status);

            // success reflects only Start. The outcome of later calls appears only in the logged
            // status and error.
            return new Tuple<bool, sbyte>(success, normalizedGroup);
        }

        public bool IsGroupNormalized(byte group)
        {
            NormMetaInfo metaInfo;
            // Indexes isNormalized with the byte group. If GetMetaInfo does not return FIDL_Ok,
            // the answer is false.
            return this.m_interface.get().GetMetaInfo(out metaInfo) == FidlResult.FIDL_Ok ? metaInfo.isNormalized[group] : false;
        }
    }

}
