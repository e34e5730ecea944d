/*
 * Acts as the test client on the middleware. Run looks up each remote service by its guid, logs
 * whether each lookup gave a non-default reference, and prints the FIDL version if it can be read.
 * The class is itself the callback object for normal, raw, probe firmware and physical values;
 * SetMeasurementType chooses which pen callback points at it. Blocking reads share a
 * ValueMsgContext: a waiter creates it, NewRawValue fills and signals it, then the waiter takes
 * its lists and clears the field. WriteAlgFile and ReadAlgFile move a byte buffer through the
 * AlgFile interface in chunks of the reported block size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using fidlgen.fidl;
using fidlgen.osal.Thread;
using fidlgen.osal.Event;
using fidlgen.Algos;
using fidlgen.fidl.crc;
using System.Runtime.InteropServices;

namespace fidlgen.fidltest
{

    public class Client : StaticIObject, GetValueCallback, GetRawValueCallback, ProbeFWDebug.GetProbeFWDataCallback, Physic.GetPhysicalValueCallback, osal.Thread.IThreadAddOn
    {
        /// <summary>
        /// Set in Run, together with m_penInterface and m_algFileInterface. Methods that
        /// dereference these fields assume Run has already assigned them.
        /// </summary>
        private Ref<IApplication> m_algosApplication;
        private Ref<AlgFileInterface> m_algFileInterface;
        private Ref<PenInterface> m_penInterface;
        private Middleware m_middleware;
        /// <summary>
        /// Non-null only while WaitForRawValue or PollValue is blocked on it. Callbacks append to
        /// it and signal it; when it is null, their data is only printed.
        /// </summary>
        private ValueMsgContext m_messageContext;

        public osal.Thread.Thread GetThread { get; }

        /// <summary>
        /// Chooses which pen callback SetMeasurementType registers. None registers none of them,
        /// leaving all three cleared.
        /// </summary>
        public enum MeasurementType
        {
            Normal,
            Raw,
            Physic,
            None,
        }

        public Client(ref Middleware middleware)
        {
            m_middleware = middleware;
            this.GetThread = new osal.Thread.Thread(this.DoNothing);
        }

        private void DoNothing()
        {

        }

        /// <summary>
        /// Normal-value callback. It prints the first numberOfValues results but neither stores
        /// them nor signals a waiter.
        /// </summary>
        public void NewValue([In] byte numberOfValues, [In] MeasurementResult[] measurementResults)
        {
            for (int i = 0; i < numberOfValues; ++i)
            {
                Console.WriteLine("CLIENT: NewValue(): Result = {0}, {1}, {2}\n", measurementResults[i].value, measurementResults[i].resultType, measurementResults[i].errorCode);
            }
        }

        public void CalcError([In] CalcErrorStatus errorStatus)
        {

        }

        /// <summary>
        /// Raw-value callback. It logs each result together with the raw values mapped to it. If a
        /// waiter exists, it appends all results and all raw values to the context and then signals
        /// it. Signalling only after both lists are filled lets the woken waiter read complete
        /// data.
        /// </summary>
        public void NewRawValue([In] byte numberOfRawValues, [In] MeasurementRawValue[] rawValues, [In] byte numberOfValues, [In] MeasurementResult[] measurementResults)
        {
            for (int i = 0; i < numberOfValues; ++i)
            {
                Console.WriteLine("CLIENT: NewValue(): Result ={0}, {1}, {2}\n", measurementResults[i].value, measurementResults[i].resultType, measurementResults[i].errorCode);

                if (m_messageContext != null)
                {
                    m_messageContext.measurementResults.Add(measurementResults[i]);
                }

                for (int j = 0; j < numberOfRawValues; ++j)
                {
                    // Raw values are linked to results by mappingIndex. A raw value whose index
                    // matches no result position is not printed, but it is still stored below.
                    if (rawValues[j].mappingIndex == i)
                    {
                        Console.WriteLine("\tCLIENT: Raw Value [{0}]: {1}, {2}\n", i, rawValues[j].x, rawValues[j].xAir);
                    }
                }
            }

            if (m_messageContext != null)
            {
                for (int j = 0; j < numberOfRawValues; ++j)
                {
                    m_messageContext.rawValues.Add(rawValues[j]);
                }
                // Wakes the thread blocked in WaitWithTimeout on this same context.
                m_messageContext.Set();
            }
        }

        public void NewProbeFWData([In] ProbeFWDebug.ProbeFWData rawValue)
        {
            Console.WriteLine("CLIENT: ProbeFW value: Magna: {0} Eddy: {1}, {2} (Rp)\n",
                rawValue.magna.magna.Re,
                rawValue.eddy.eddy.Re,
                rawValue.eddy.eddy.Im);
        }

        /// <summary>
        /// Physical-value callback. It prints the first N entries of each layer, using the count
        /// passed alongside each array; it stores nothing and signals no waiter.
        /// </summary>
        public void NewPhysicalValue([In] byte numberOfInputLayerValues, [In] Physic.InputLayerValue[] inputLayerValues, [In] byte numberOfPreprocessingLayerValues, [In] Physic.PreprocessingLayerValue[] preprocessingLayerValues, [In] byte numberOfTrackerLayerValues, [In] Physic.TrackerLayerValue[] trackerLayerValues, [In] byte numberOfPostprocessingLayerValues, [In] Physic.PostprocessingLayerValue[] postprocessingLayerValues, [In] byte numberOfMeasurementResultValues, [In] MeasurementResult[] measurementResultValues)
        {
            Console.WriteLine("CLIENT: === Physical Values ===\n");

            Console.WriteLine("\nCLIENT: InputLayerValue\n");
            for (int i = 0; i < numberOfInputLayerValues; ++i)
            {
                Console.WriteLine("\tValue {0}: {1}\n", i, inputLayerValues[i].value);
            }

            Console.WriteLine("\nCLIENT: PreprocessingLayerValue\n");
            for (int i = 0; i < numberOfPreprocessingLayerValues; ++i)
            {
                Console.WriteLine("\tValue {0}: {1}\n", i, preprocessingLayerValues[i].value);
            }

            Console.WriteLine("\nCLIENT: TrackerLayerValue\n");
            for (int i = 0; i < numberOfTrackerLayerValues; ++i)
            {
                Console.WriteLine("\tValue {0}: {1}\n", i, trackerLayerValues[i].value);
                Console.WriteLine("\tAirValue {0}: {1}\n", i, trackerLayerValues[i].airValue);
            }

            Console.WriteLine("\nCLIENT: PostprocessingLayerValue\n");
            for (int i = 0; i < numberOfPostprocessingLayerValues; ++i)
            {
                Console.WriteLine("\tValue {0}: {1}\n", i, postprocessingLayerValues[i].value);
            }

            Console.WriteLine("\nCLIENT: MeasurementResult\n");
            for (int i = 0; i < numberOfMeasurementResultValues; ++i)
            {
                Console.WriteLine("\tValue {0}: {1}, group: {2}, errorCode: {3}\n", i, measurementResultValues[i].value, measurementResultValues[i].resultType, measurementResultValues[i].errorCode);
            }

            Console.WriteLine("\n\n");
        }

        /// <summary>
        /// The event that waiters block on, also carrying the lists that NewRawValue fills before
        /// signalling it.
        /// </summary>
        public class ValueMsgContext : Event
        {
            public List<MeasurementRawValue> rawValues;
            public List<MeasurementResult> measurementResults;
            public Event evt;

            public ValueMsgContext()
            {
                this.rawValues = new List<MeasurementRawValue>();
                this.measurementResults = new List<MeasurementResult>();
            }
        }

        /// <summary>
        /// Creates a fresh context before blocking, so only raw-value callbacks arriving after that
        /// assignment are captured. It waits with no time limit, hands back the filled lists, then
        /// clears the field so later callbacks only log.
        /// </summary>
        public void WaitForRawValue(out List<MeasurementRawValue> rawValues, out List<MeasurementResult> measurementResults)
        {
            Console.WriteLine("CLIENT: Waiting for value\n");
            m_messageContext = new ValueMsgContext();
            m_messageContext.WaitWithTimeout(osal.details.Event.Event.Infinite);
            rawValues = m_messageContext.rawValues;
            measurementResults = m_messageContext.measurementResults;
            m_messageContext = null;
        }

        public void SetMeasurementType(MeasurementType measurementType)
        {
            // Dereferences m_penInterface, so Run must have assigned it first.
            if (!this.m_penInterface.get().Equals(null)) //is not null
            {
                // Clears all three callbacks before registering one, so that at most one kind of
                // value reaches this object.
                this.m_penInterface.get().SetRawValueCallback(null);
                this.m_penInterface.get().SetCallback(null);
                this.m_penInterface.get().SetPhysicalValueCallback(null);

                switch (measurementType)
                {
                    case MeasurementType.Normal:
                        this.m_penInterface.get().SetCallback(this);
                        break;
                    case MeasurementType.Raw:
                        this.m_penInterface.get().SetRawValueCallback(this);
                        break;
                    case MeasurementType.Physic:
                        this.m_penInterface.get().SetPhysicalValueCallback(this);
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Looks up the pen service again and returns null if the lookup gave the default value.
        /// The result is not stored in m_penInterface.
        /// </summary>
        public Ref<PenInterface> GetPenInterface()
        {
            PenInterface penInterface;
            m_middleware.GetRemoteService<PenInterface>(global::fidltest.Server.ServiceGuid_Server, out penInterface);
            var refPenInterface = RefHelper.MakeRef(penInterface);
            if (!RefPointerIsValid(refPenInterface.get()))
            {
                return null;
            }
            return refPenInterface;
        }

        /// <summary>
        /// Sleeps one second, then looks up each service in turn. CheckRefPointer only logs, so a
        /// failed lookup does not stop the sequence. Only the pen, algos application and AlgFile
        /// references are kept in fields; the rest live only inside this method. A
        /// ThreadAbortException is caught and its state logged.
        /// </summary>
        private void Run()
        {
            try
            {
                Console.WriteLine("CLIENT: Wait 1 second");
                System.Threading.Thread.Sleep(1000);
                Console.WriteLine("get interfaces...\n");

                var hubID = global::fidltest.Server.ServiceGuid_Server;
                //Get Pen interface
                PenInterface penInterface;
                this.m_middleware.GetRemoteService<PenInterface>(hubID, out penInterface);
                m_penInterface = RefHelper.MakeRef(penInterface);
                CheckRefPointer(m_penInterface.get());

                // The same hubID variable is reused for each guid before its lookup.
                hubID = global::fidltest.Server.ServiceGuid_AlgosInterface;

                //Get Algos Application
                IApplication algosApplication;
                this.m_middleware.GetRemoteService<IApplication>(hubID, out algosApplication);
                m_algosApplication = RefHelper.MakeRef(algosApplication);
                CheckRefPointer(m_algosApplication.get());

                //Get Algos Normalization interface
                hubID = global::fidltest.Server.ServiceGuid_NormalizationInterface;
                NormalizationInterface normalizationInterface;
                this.m_middleware.GetRemoteService<NormalizationInterface>(hubID, out normalizationInterface);
                var refNormalizationInterface = RefHelper.MakeRef(normalizationInterface);
                CheckRefPointer(refNormalizationInterface.get());

                //Get Algos Calibration interface
                hubID = global::fidltest.Server.ServiceGuid_CalibrationInterface;
                CalibrationInterface calibrationInterface;
                this.m_middleware.GetRemoteService<CalibrationInterface>(hubID, out calibrationInterface);
                var refCalibrationInterface = RefHelper.MakeRef(calibrationInterface);
                CheckRefPointer(refCalibrationInterface.get());

                //Get AlgFile interface
                hubID = global::fidltest.Server.ServiceGuid_AlgFileInterface;
                AlgFileInterface algFileInterface;
                this.m_middleware.GetRemoteService<AlgFileInterface>(hubID, out algFileInterface);
                m_algFileInterface = RefHelper.MakeRef(algFileInterface);
                CheckRefPointer(m_algFileInterface.get());

                //Get EnergySaver interface
                hubID = global::fidltest.Server.ServiceGuid_EnergySaver;
                EnergySaveOptions.ProbeFWDebug.IEnergySaver energySaver;
                this.m_middleware.GetRemoteService<EnergySaveOptions.ProbeFWDebug.IEnergySaver>(hubID, out energySaver);
                Ref<EnergySaveOptions.ProbeFWDebug.IEnergySaver> refEnergySaver = RefHelper.MakeRef(energySaver);
                CheckRefPointer(refEnergySaver.get());

                //Get Calibration Manager interface
                hubID = global::fidltest.Server.ServiceGuid_CalibrationManager;
                CalibrationManager.ICalibrationManager calibManager;
                this.m_middleware.GetRemoteService<CalibrationManager.ICalibrationManager>(hubID, out calibManager);
                Ref<CalibrationManager.ICalibrationManager> refCalibrationManager = RefHelper.MakeRef(calibManager);
                CheckRefPointer(refCalibrationManager.get());

                //Get Version info interface
                hubID = global::fidltest.Server.ServiceGuid_LegacyVersion;
                pelnenix.ILegacyVersionInfo legacyVersionInfo;
                this.m_middleware.GetRemoteService<pelnenix.ILegacyVersionInfo>(hubID, out legacyVersionInfo);
                Ref<pelnenix.ILegacyVersionInfo> refLegacyVersionInfo = RefHelper.MakeRef(legacyVersionInfo);
                CheckRefPointer(refLegacyVersionInfo.get());

                hubID = global::fidltest.Server.ServiceGuid_VersionInfo;
                pelnenix.IVersionInfo versionInfo;
                this.m_middleware.GetRemoteService<pelnenix.IVersionInfo>(hubID, out versionInfo);
                Ref<pelnenix.IVersionInfo> refVersionInfo = RefHelper.MakeRef(versionInfo);
                CheckRefPointer(refVersionInfo.get());

                hubID = ProxyHelper.InfoServiceGuid;
                fidl.IVersionInfo fidlVersionInfo;
                this.m_middleware.GetRemoteService<fidl.IVersionInfo>(hubID, out fidlVersionInfo);
                Ref<fidl.IVersionInfo> refFidlVersionInfo = RefHelper.MakeRef(fidlVersionInfo);
                CheckRefPointer(refFidlVersionInfo.get());

                hubID = global::fidltest.Server.ServiceGuid_AlgosInfo;
                IAlgosInfo algoInfo;
                this.m_middleware.GetRemoteService<IAlgosInfo>(hubID, out algoInfo);
                Ref<IAlgosInfo> refAlgoInfo = RefHelper.MakeRef(algoInfo);
                CheckRefPointer(refAlgoInfo.get());

                Console.WriteLine("done.\n");

                fidl.IVersion version;
                // The version box is printed only when GetVersion's byte result equals FIDL_Ok
                // cast to byte. Otherwise the fallback message is printed.
                if (!refFidlVersionInfo.get().Equals(null) && refFidlVersionInfo.get().GetVersion(out version) == (byte)fidl.FidlResult.FIDL_Ok)
                {
                    Console.Write("\n\n");
                    Console.Write("*******************************************************\n");
                    Console.Write("*                                                     *\n");
                    Console.Write("*   Fidl Version Information                          *\n");
                    Console.Write("*        Product:       {0}                          *\n", version.product);
                    Console.Write("*        Major:         {0}                          *\n", version.major);
                    Console.Write("*        Minor:         {0}                          *\n", version.minor);
                    Console.Write("*        Patch:         {0}                          *\n", version.patch);
                    Console.Write("*        Communication: {0}                          *\n", version.communication);
                    Console.Write("*                                                     *\n");
                    Console.Write("*******************************************************\n");
                    Console.Write("\n\n");
                }
                else
                {
                    Console.WriteLine("CLIENT: No FIDL version info\n");
                }
            }
            catch (ThreadAbortException e)
            {
                Console.WriteLine("Thread aborted: " + e.ExceptionState);
            }
        }

        /// <summary>
        /// Triggers one measurement and then blocks on a fresh context. Only NewRawValue signals
        /// that context, so the wait ends only while the raw callback is registered.
        /// </summary>
        private void PollValue()
        {
            if (!this.m_algosApplication.get().Equals(null)) //is not null
            {
                Console.WriteLine("CLIENT: Poll value\n");

                m_messageContext = new ValueMsgContext();
                this.m_algosApplication.get().TriggerMeasurement();

                if (!m_messageContext.WaitWithTimeout(osal.details.Event.Event.Infinite))
                {
                    Console.WriteLine("CLIENT: timeout while polling\n");
                }

                // Clearing the field makes later callbacks only log.
                m_messageContext = null;
            }
        }

        /// <summary>
        /// Returns false for an empty remote file, a zero block size or data longer than the file.
        /// nrOfBlocks is a byte offset, not a block count. Full blocks are written while at least
        /// blockMaxSize bytes remain, and the remainder goes in one shorter write. For example, 100
        /// bytes with block size 32 are written at offsets 0, 32 and 64, then 4 bytes at 96. Any
        /// call not returning FIDL_Ok, or any result other than Success, stops with false.
        /// </summary>
        private bool WriteAlgFile(byte[] data)
        {

            if (!this.m_algFileInterface.get().Equals(null)) //is not null
            {

                ushort blockMaxSize;
                this.m_algFileInterface.get().GetBlockSize(out blockMaxSize);
                ushort algFileSize;
                this.m_algFileInterface.get().GetSize(out algFileSize);

                if (algFileSize == 0 || data.Length > algFileSize || blockMaxSize == 0)
                {
                    return false;
                }

                // write block
                int nrOfBlocks = 0;
                // The ushort offset cast cannot overflow, because data.Length was already checked
                // against the ushort file size.
                for (; nrOfBlocks <= (data.Length - blockMaxSize); nrOfBlocks += blockMaxSize)
                {
                    byte[] blockData = data.Skip(nrOfBlocks).Take(blockMaxSize).ToArray();
                    AlgFileResult tmpResult;
                    if (this.m_algFileInterface.get().Write((ushort)nrOfBlocks, blockMaxSize, blockData,
                                                                 out tmpResult) != (byte)FidlResult.FIDL_Ok || tmpResult != AlgFileResult.Success)
                    {
                        return false;
                    }
                }

                // write rest if available
                if (nrOfBlocks < (data.Length))
                {
                    // Covers the bytes left after the last full block; for data shorter than one
                    // block, this is the only write.
                    byte[] blockData = data.Skip(nrOfBlocks).Take(data.Length - nrOfBlocks).ToArray();
                    AlgFileResult tmpResult;
                    if (this.m_algFileInterface.get().Write((ushort)nrOfBlocks, (ushort)blockData.Length, blockData,
                                                                 out tmpResult) != (byte)FidlResult.FIDL_Ok || tmpResult != AlgFileResult.Success)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the caller's existing array, whose length sets how much is read, using the same
        /// offset scheme as WriteAlgFile. The array itself is not replaced.
        /// </summary>
        private bool ReadAlgFile(ref byte[] data)
        {

            if (!this.m_algFileInterface.get().Equals(null)) //is not null
            {
                ushort blockMaxSize;
                this.m_algFileInterface.get().GetBlockSize(out blockMaxSize);
                ushort algFileSize;
                this.m_algFileInterface.get().GetSize(out algFileSize);


                // The same size and block checks as WriteAlgFile, applied to the length of the
                // buffer to be filled.
                if (algFileSize == 0 || data.Length > algFileSize || blockMaxSize == 0)
                {
                    return false;
                }

                // read block
                int nrOfBlocks = 0;
                for (; nrOfBlocks <= (data.Length - blockMaxSize); nrOfBlocks += blockMaxSize)
                {
                    byte[] blockData;
                    AlgFileResult tmpResult;
                    if (this.m_algFileInterface.get().Read((ushort)nrOfBlocks, blockMaxSize,
                                                                 out blockData, out tmpResult) != (byte)FidlResult.FIDL_Ok || tmpResult != AlgFileResult.Success)
                    {
                        // NoData on a full-block read counts as success: it returns true and
                        // leaves the rest of the buffer unchanged. Any other failure returns
                        // false.
                        if (tmpResult == AlgFileResult.NoData)
                        {
                            Console.WriteLine("CLIENT: No Alg File on Pen\n");
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Copies only as many bytes as the server returned, so a short block leaves
                    // the rest of that slice as it was.
                    Array.Copy(blockData, 0, data, nrOfBlocks, blockData.Length);
                }

                // read rest if available
                if (nrOfBlocks < (data.Length))
                {
                    byte[] blockData;
                    AlgFileResult tmpResult;
                    // Reads only the bytes left after the last full block. Here any failure,
                    // including NoData, returns false.
                    if (this.m_algFileInterface.get().Read((ushort)nrOfBlocks, (ushort)(data.Length - nrOfBlocks),
                                                                 out blockData, out tmpResult) != (byte)FidlResult.FIDL_Ok || tmpResult != AlgFileResult.Success)
                    {
                        return false;
                    }
                    Array.Copy(blockData, 0, data, nrOfBlocks, blockData.Length);
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the element with its type's default, which is null for reference types. It only
        /// logs; it neither throws nor returns a status.
        /// </summary>
        private void CheckRefPointer<ElementType>(ElementType element)
        {
            if (!EqualityComparer<ElementType>.Default.Equals(element, default(ElementType))) //is not null
            {
                Console.WriteLine("CheckRefPointer: {0} Ok\n", element.ToString());
            }
            else
            {
                Console.WriteLine("CheckRefPointer: error!!!!!!!!!!!!!!!!!!!!\n");
            }
        }

        /// <summary>
        /// The same default-value test as CheckRefPointer, but returning the result instead of
        /// logging.
        /// </summary>
        private bool RefPointerIsValid<TElementType>(TElementType element)
        {
            return !EqualityComparer<TElementType>.Default.Equals(element, default(TElementType));
        }

        /// <summary>
        /// Sizes a buffer with Marshal.SizeOf and pins it so StructureToPtr can write the value's
        /// unmanaged layout into it. The handle is freed in finally even if marshalling throws. The
        /// bytes follow the marshalled layout, not the managed one.
        /// </summary>
        private static byte[] ConvertToBytes<_InType>(ref _InType data)
        {
            byte[] buffer = new byte[Marshal.SizeOf(data)];

            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);

            try
            {
                Marshal.StructureToPtr(data, gch.AddrOfPinnedObject(), false);
            }
            finally
            {
                gch.Free();
            }

            return buffer;
        }
    }

}
