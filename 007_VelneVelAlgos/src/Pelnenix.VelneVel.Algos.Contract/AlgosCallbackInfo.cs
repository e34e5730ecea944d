/*
 * Wraps one settable delegate passed to ICalculationService.SetAlgFileData; unset, it is null.
 */
using System;

namespace Pelnenix.VelneVel.Algos.Contract
{
    public class AlgosCallbackInfo
    {
        public Func<int, int, byte[], bool> WriteToCalFunction { get; set; }
    }
}
