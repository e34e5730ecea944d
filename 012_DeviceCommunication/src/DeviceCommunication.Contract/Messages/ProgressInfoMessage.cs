/*
 * Reports progress both as a whole-number percentage and as a fraction, where 100 percent equals
 * 1.0.
 */
using System;

namespace DeviceCommunication.Contract.Messages
{
    public class ProgressInfoMessage
    {
        public int Percentage { get; }
        public double Value { get;  }

        public ProgressInfoMessage(int percentage)
        {
            // For example, 45 gives a Value of 0.45.
            Value = percentage / 100d;
            Percentage = percentage;
        }

        public ProgressInfoMessage(int actual, int total)
        {
            // Uses double division, so 1 of 3 gives a Value of 0.333..., and the int cast below
            // truncates that to a Percentage of 33.
            Value = Convert.ToDouble(actual) / Convert.ToDouble(total);
            Percentage = (int)(Value * 100d);
        }
    }
}
