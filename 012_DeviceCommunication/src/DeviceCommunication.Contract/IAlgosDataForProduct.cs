/*
 * Exposes an integer algorithm data id with a SaveProperties operation, the product-level
 * counterpart of the byte-array device data.
 */
namespace DeviceCommunication.Contract
{
    public interface IAlgosDataForProduct
    {
        int AlgosAppDataId { get; set; }

        void SaveProperties();
    }
}
