/*
 * A subtype of the value message with exactly the same data: it adds no members and passes every
 * argument to the base constructor, so subscribers can tell free-running readings apart by type
 * alone.
 */
using Pelnenix.VelneVel.Algos.Contract;
using System.Collections.Generic;

namespace DeviceCommunication.Contract.Messages
{
    public class NewFreerunningValuesFromDeviceMessage : NewValuesFromDeviceMessage
    {
        public NewFreerunningValuesFromDeviceMessage(IPenDevice device, int groupIndex, IEnumerable<int> xValues, IEnumerable<int> xAirValues, IEnumerable<double> xnValues, IEnumerable<double> dValues, IEnumerable<double> kValues, IEnumerable<double> aValues, ErrorCodes errorCode) 
            : base (device, groupIndex, xValues, xAirValues, xnValues, dValues, kValues, aValues, errorCode)
        {
        }
    }
}
