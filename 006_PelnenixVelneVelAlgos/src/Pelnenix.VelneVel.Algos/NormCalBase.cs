/*
 * Serves as the shared base for Calibration and Normalization. The constructor wraps a callback
 * into a GCHandle, and derived constructors pass that handle to native code as user data. Native
 * code then writes bytes back into the calibration record through WriteToCalFunction, which saves
 * the record after each write. Count-rate tuples are packed here into the fixed five-slot arrays
 * the native calls take. Derived Dispose overrides release their native object first and then call
 * this Dispose, which frees the handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;

namespace Pelnenix.VelneVel.Algos
{
    public class NormCalBase : IDisposable
    {
        private readonly AlgosCalibration _calibration;
        private readonly IPersistenceService<AlgosCalibration> _calibrationPersistenceService;
        /// <summary>
        /// Derived constructors turn this handle into an IntPtr with GCHandle.ToIntPtr; the base
        /// constructor always runs first, so it is already allocated by then.
        /// </summary>
        protected GCHandle GcHandleToAlgosCallbackInfo;

        /// <summary>
        /// Flag: Has Dispose already been called?
        /// </summary>
        private bool _disposed;
        private readonly ICalculationService _calculationService;
        /// <summary>
        /// Keeps the callback info, and the delegate inside it, referenced from this object until
        /// Dispose(true) clears it.
        /// </summary>
        private AlgosCallbackInfo _algosCallbackInfo;

        protected NormCalBase(AlgosCalibration calibration, IPersistenceService<AlgosCalibration> calibrationPersistenceService, 
            ICalculationService calculationService)
        {
            _calibration = calibration;
            _calibrationPersistenceService = calibrationPersistenceService;
            _calculationService = calculationService;

            _algosCallbackInfo = new AlgosCallbackInfo
            {
                WriteToCalFunction = WriteToCalFunction
            };

            // A normal (not pinned) handle; native code gets only the opaque IntPtr, never the
            // object's address.
            GcHandleToAlgosCallbackInfo = GCHandle.Alloc(_algosCallbackInfo);
        }

        /// <summary>
        /// Copies size bytes from source into Data starting at zielRelativZuNull, then saves the
        /// whole record, for example offset 8 and size 4 fill Data[8] through Data[11]; it returns
        /// true whenever the copy completes.
        /// </summary>
        private bool WriteToCalFunction(int zielRelativZuNull, int size, byte[] source)
        {
            for (var i = 0; i < size; i++)
            {
                _calibration.Data[zielRelativZuNull + i] = source[i];
            }
            _calibrationPersistenceService.Save(_calibration);
            return true;
        }

        #region Dispose

        /// <summary>
        /// Releases all resources used by this class.
        /// The derived class should implement this method accordingly.
        /// The code path from the public void Dispose()-method should call Dispose(true).
        /// The Code path from the Finalizer should call Dispose(false).
        /// </summary>
        /// <param name="disposing">true => called from the public Dispose()-method; 
        /// false => called from the Finalizer</param>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            
            // The handle is freed only on the disposing path; a finalizer-driven call only sets
            // the flag.
            if (disposing)
            {
                if(GcHandleToAlgosCallbackInfo.IsAllocated)
                    GcHandleToAlgosCallbackInfo.Free();

                _algosCallbackInfo = null;
            }

            _disposed = true;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Finalizer
        /// </summary>
        ~NormCalBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Slots 0 and 2 get the first tuple and slots 1 and 3 the second, while slot 4 stays 0;
        /// later tuples are ignored. For example, (1200.4, 50.6) and (800, 40) give x = {1200, 800,
        /// 1200, 800, 0} and xAir = {51, 40, 51, 40, 0}.
        /// </summary>
        protected static void ConvertTuplesToAlgosArrays(IEnumerable<Tuple<double, double>> countratesWithAirValue,
            out int[] xArray, out int[] xAirArray)
        {
            xArray = new int[5];
            xAirArray = new int[5];

            var countrates = (countratesWithAirValue != null)
                ? countratesWithAirValue.ToList() : null;

            // A null input becomes two zero tuples, so the indexing below still finds two entries;
            // a non-null input with fewer than two entries fails there.
            if (countrates == null)
            {
                countrates = new List<Tuple<double, double>>();
                countrates.Add(new Tuple<double, double>(0.0,0.0));
                countrates.Add(new Tuple<double, double>(0.0, 0.0));
            }

            xArray[0] = xArray[2] = Convert.ToInt32(countrates[0].Item1);
            xAirArray[0] = xAirArray[2] = Convert.ToInt32(countrates[0].Item2);
            xArray[1] = xArray[3] = Convert.ToInt32(countrates[1].Item1);
            xAirArray[1] = xAirArray[3] = Convert.ToInt32(countrates[1].Item2);
        }

        public IEnumerable<double> CalcDisplayValues(IEnumerable<int> xValues, IEnumerable<int> xAirValues, out int groupIndex)
        {
            var xArray = new List<Tuple<int, int>>();
            var x = xValues.ToList();
            var xAir = xAirValues.ToList();

            // Repeats the first two values, matching the slot layout above, so with {100, 200} and
            // {10, 20} the pairs become (100,10), (200,20), (100,10), (200,20).
            x.Add(x[0]);
            x.Add(x[1]);

            xAir.Add(xAir[0]);
            xAir.Add(xAir[1]);

            for (var i = 0; i < x.Count() && i < xAir.Count(); i++)
            {
                xArray.Add(new Tuple<int, int>(x[i], xAir[i]));
            }

            var dateips = new List<double>();
            var displayMsgs = new List<double>();
            Contract.AlgoSrsCalcMsg calcMsgArray;

            groupIndex = _calculationService.Calc(xArray, 0.0, dateips, displayMsgs, null, null, out calcMsgArray);

            // On a negative group index the results are replaced by zeros, one per entry of x,
            // which includes the two appended values.
            if (groupIndex < 0)
            {
                displayMsgs.Clear();
                foreach (var item in x)
                {
                    displayMsgs.Add(0.0);
                }
            }

            return displayMsgs;
        }
    }
}
