// The clock the device side asks for the time (InactivityManager).
using System;
using DeviceCommunication.Contract;

namespace DeviceCommunication
{
    public class TimeService : ITimeService
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }
    }
}
