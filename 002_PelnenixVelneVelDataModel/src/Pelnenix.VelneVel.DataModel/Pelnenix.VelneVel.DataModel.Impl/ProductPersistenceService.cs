/*
 * A product store built on the generic SQLite persistence base, adding operations that create or
 * copy a product together with its dependent rows. Each creation picks a description no stored
 * product has, saves the product, and uses its ID to write reading-type maps, plus sensor-state
 * maps when copying. It then saves one first Block named after the current tester. The description
 * search matches case-insensitively.
 */
namespace Pelnenix.VelneVel.DataModel.Impl
{
    using System.Collections.Generic;
    using System.Linq;
    using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
    using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
    using Pelnenix.VelneVel.DataModel.Contract;

    public class ProductPersistenceService : PersistenceServiceSqlite<Product>, IProductPersistenceService
    {
        private readonly IPersistenceService<ProductReadingTypeMap> _productReadingTypeMapPersistenceService;
        private readonly IPersistenceService<ProductSensorStateMap> _productSensorStateMapPersistenceService;
        private readonly IPersistenceService<Block> _blockPersistenceService;
        private readonly IRuntimeSettings _runtimeSettings;

        public ProductPersistenceService(
            IDatabase database,
            IPersistenceService<ProductReadingTypeMap> productReadingTypeMapPersistenceService,
            IPersistenceService<ProductSensorStateMap> productSensorStateMapPersistenceService,
            IPersistenceService<Block> blockPersistenceService,
            IRuntimeSettings runtimeSettings
            )
        : base(database)
        {
            _productReadingTypeMapPersistenceService = productReadingTypeMapPersistenceService;
            _productSensorStateMapPersistenceService = productSensorStateMapPersistenceService;
            _blockPersistenceService = blockPersistenceService;
            _runtimeSettings = runtimeSettings;
        }

        /// <summary>
        /// Returns null when no product has idToCopy. Example: for description A and copy suffix S,
        /// the candidates are AS, then AS(1), AS(2) and so on, until no stored product has that
        /// description.
        /// </summary>
        public Product CopyComplete(int idToCopy)
        {
            var product = GetById(idToCopy);
            if (product != null)
            {
                var newProduct = product.CopyInstance();
                // CopyInstance takes ArticleNumber, Description, BlockSize, AlgosAppDataId,
                // AlgosMeasurementMode and Picture, but not Comment, ID or CreationTimestamp. The
                // Picture array is shared with the source, not duplicated.
                newProduct.Description = product.Description + Properties.Resources.batchaddoredit_act_copy_extension;
                // ensure unique description
                var postfix = 1;
                // Each pass queries the store. The unnumbered name is tried first, and postfix
                // starts at 1.
                while (Query(p => p.Description == newProduct.Description).Any())
                {
                    newProduct.Description = string.Format("{0}{1}({2})", product.Description, Properties.Resources.batchaddoredit_act_copy_extension, postfix);
                    postfix++;
                }

                // This save must run before the helpers below, which use newProduct.ID as the
                // target product id.
                Save(newProduct);
                CopySensorStates(product.ID, newProduct.ID);
                CopyReadingTypes(product.ID, newProduct.ID);
                // The copy gets a fresh first block instead of copies of the source's blocks, so
                // measurements and readings are not carried over.
                AddFirstBlock(newProduct);
                return newProduct;
            }

            return null;
        }

        /// <summary>
        /// A null or empty searchText returns every product. Otherwise both sides are lowercased,
        /// so Test matches a product described as MyTEST item.
        /// </summary>
        public IEnumerable<Product> GetAllFilteredByDescription(string searchText)
        {
            IEnumerable<Product> products;
            if (!string.IsNullOrEmpty(searchText))
            {
                products = Query(p => p.Description.ToLower().Contains(searchText.ToLower()));
            }
            else
            {
                products = Query();
            }
            return products;
        }

        /// <summary>
        /// All copies are collected before any is saved, so Save never runs while the Query result
        /// is still being enumerated.
        /// </summary>
        private void CopySensorStates(int fromId, int toId)
        {
            var newStates = new List<ProductSensorStateMap>();
            foreach (var pss in _productSensorStateMapPersistenceService.Query(pss => pss.ProductId == fromId))
            {
                // Only ProductId changes, so the new row points at the same sensor state as the
                // source row.
                var newState = new ProductSensorStateMap(pss);
                newState.ProductId = toId;
                newStates.Add(newState);
            }

            foreach (var pssMap in newStates)
            {
                _productSensorStateMapPersistenceService.Save(pssMap);
            }
        }

        /// <summary>
        /// This uses the same two-phase pattern; tolerances, display precision and index carry over
        /// unchanged through the copy constructor.
        /// </summary>
        private void CopyReadingTypes(int fromId, int toId)
        {
            var newMapList = new List<ProductReadingTypeMap>();
            foreach (var prtMap in _productReadingTypeMapPersistenceService.Query(item => item.ProductId == fromId))
            {
                var newEntry = new ProductReadingTypeMap(prtMap);
                newEntry.ProductId = toId;
                newMapList.Add(newEntry);
            }

            foreach (var prtMap in newMapList)
            {
                _productReadingTypeMapPersistenceService.Save(prtMap);
            }
        }

        /// <summary>
        /// Example: with 4 products stored, the first candidate is the default name followed by 5,
        /// and if that is taken, 6, 7 and so on. Each reading-type id gets a map with NaN
        /// tolerances, the default DisplayPrecision and index 0, and duplicate ids give duplicate
        /// maps.
        /// </summary>
        public IProduct InsertNewComplete(IEnumerable<int> readingTypes)
        {
            var product = new Product();
            // The count plus one can already be in use after deletions or renames, which is why
            // the loop below keeps checking.
            var number = Query().Count() + 1;
            product.Description = string.Format("{0} {1}", Properties.Resources.batchaddoredit_act_default_name, number);
            while (Query(p => p.Description == product.Description).Any())
            {
                number++;
                product.Description = string.Format("{0} {1}", Properties.Resources.batchaddoredit_act_default_name, number);
            }
            Save(product);
            // A null readingTypes throws in the foreach after the product is already saved, so the
            // product is left without maps or a block.
            SetProductReadingTypeMap(product.ID, readingTypes);
            AddFirstBlock(product);
            return product;
        }

        private void SetProductReadingTypeMap(int productID, IEnumerable<int> readingTypes)
        {
            foreach (var typeId in readingTypes)
            {
                var productReadingTypeMap = new ProductReadingTypeMap
                {
                    ProductId = productID,
                    ReadingTypeId = typeId
                };

                _productReadingTypeMapPersistenceService.Save(productReadingTypeMap);
            }
        }

        /// <summary>
        /// TesterName is read from the shared runtime settings at call time and may be null. The
        /// Block constructor stamps CreationTimestamp.
        /// </summary>
        private void AddFirstBlock(Product product)
        {
            var userName = _runtimeSettings.TesterName;
            _blockPersistenceService.Save(new Block
            {
                ProductId = product.ID,
                TesterName = userName
            }
            );
        }
    }
}
