/*
 * Adds three product operations to the generic Product persistence contract: inserting with
 * reading types, copying by id and searching by description.
 */
using System.Collections.Generic;
using SQLite;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    public interface IProductPersistenceService : IPersistenceService<Product>
    {
        IProduct InsertNewComplete(IEnumerable<int> readingTypes);

        Product CopyComplete(int idToCopy);

        IEnumerable<Product> GetAllFilteredByDescription(string searchText);
    }
}
