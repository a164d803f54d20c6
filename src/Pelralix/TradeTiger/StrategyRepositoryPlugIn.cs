using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.StrategyRepository;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The strategy repository as the ATC updates panel reads it: the user's products,
    /// their titles and their calls, handed on to StrategyMasterDatas.
    /// </summary>
    public class StrategyRepositoryPlugIn
    {
        private static readonly StrategyRepositoryPlugIn instance = new StrategyRepositoryPlugIn();

        public static StrategyRepositoryPlugIn GetInstance { get { return instance; } }

        public int[] GetProductIds() { return StrategyMasterDatas.Reference.GetRightsProduct(); }

        public string GetProductTitle(int productId)
        {
            ProductMaster product = StrategyMasterDatas.Reference.GetProductMaster(productId);
            return product == null ? string.Empty : product.DisplayName;
        }

        public IList<StrategyCall> GetCHMChangedCalls(int productId) { return StrategyMasterDatas.Reference.GetProductCalls(productId); }
    }
}

namespace Pelralix.TradeTiger.StrategyRepository
{
    public partial class StrategyMasterDatas
    {
        /// <summary>The loaded calls of one product.</summary>
        internal IList<StrategyCall> GetProductCalls(int productId) { return StrategyCalls.Where(c => c.ProductId == productId).ToList(); }
    }
}
