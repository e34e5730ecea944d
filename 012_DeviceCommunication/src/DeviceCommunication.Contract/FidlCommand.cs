/*
 * Lists command identifiers, whose values run from 0 to 4 in declaration order.
 */
namespace DeviceCommunication.Contract
{
    public enum FidlCommand
    {
        GetVersion,
        GetCalibrations,
        GetCalibrationCount,
        GetPenInterface,
        Cmd3
    }
}
