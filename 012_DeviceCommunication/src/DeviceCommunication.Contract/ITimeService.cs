/*
 * Supplies the current time through an interface rather than calling DateTime.Now directly.
 */
using System;

namespace DeviceCommunication.Contract
{
    public interface ITimeService
    {
        DateTime Now();
    }
}
