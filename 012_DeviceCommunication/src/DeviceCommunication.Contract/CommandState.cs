/*
 * Outcome codes of a device command: Ok is zero, Timeout and Failed are negative, Started is
 * positive and NotStarted is far below the rest.
 */
namespace DeviceCommunication.Contract
{
    public enum CommandState
    {
        NotStarted = -100,
        Started = 1,
        Ok = 0,
		Timeout = -1,
		Failed = -2
    }
}
