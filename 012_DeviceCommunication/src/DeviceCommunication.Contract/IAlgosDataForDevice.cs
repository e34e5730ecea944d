/*
 * Exposes settable and readable algorithm data as a raw byte array, together with a SaveProperties
 * operation.
 */
namespace DeviceCommunication.Contract
{
    public interface IAlgosDataForDevice
    {
        byte[] AlgosData { set; get; }

        void SaveProperties();
    }
}
