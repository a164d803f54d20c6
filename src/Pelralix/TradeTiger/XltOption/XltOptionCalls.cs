/*
 * Simple data classes. Four hold an id and a name for an asset, a RecoType, a product type and an
 * action. XltOptionMenuDetails links a call to one of its strategies by their ids and names. Of
 * these five classes, only XltOptActionName is marked Serializable.
 */
using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.Mvvm;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltOptAssetType
    {
        public int AssetID { get; set; }
        public string AssetName { get; set; }
    }

    public class XltOptRecoType
    {
        public int RecoID { get; set; }
        public string RecoType { get; set; }
    }

    public class XltOptProductType
    {
        public int ProductTypeID { get; set; }
        public string ProductName { get; set; }
    }

    #region [Option Call ActionType]
    /// <summary>
    /// Only this class in the file can be serialized by the runtime serializers that require the
    /// Serializable attribute.
    /// </summary>
    [Serializable]
    public class XltOptActionName
    {

        public int ActionID { get; set; }
        public string ActionName { get; set; }
    }
    
    public class XltOptionMenuDetails
    {
        /// <summary>
        /// Call ids are long values here, while strategy ids are int.
        /// </summary>
        public long CallId { get; set; }

        public int StrategyId { get; set; }

        public string CallName { get; set; }

        public string StrategyName { get; set; }

        public string AssetName { get; set; }
    }
    #endregion
}
