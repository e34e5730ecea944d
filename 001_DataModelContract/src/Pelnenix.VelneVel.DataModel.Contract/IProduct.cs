/*
 * Product record implementing IRootEntity, so IPersistenceService can store it; it links to
 * algorithm settings by AlgosAppDataId.
 */
using System;

namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IProduct : IRootEntity
    {
        int? ArticleNumber { get; set; }
        string Description { get; set; }
        string Comment { get; set; }

        int BlockSize { get; set; }
        int AlgosAppDataId { get; set; }
        int AlgosMeasurementMode { get; set; }

        DateTime CreationTimestamp { get; set; }
        byte[] Picture { get; set; }
    }
}
