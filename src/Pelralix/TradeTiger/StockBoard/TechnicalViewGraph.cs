using System;
namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public partial class TechnicalViewGraph 
    {
        
        /// <summary>
        /// Expects at least ten fields in fixed order: id, name, view, trend, four prices, date,
        /// version. A shorter array throws before any property is set.
        /// </summary>
        public TechnicalViewGraph(string[] ret)
        {
            this.TechViewId = Convert.ToInt64(ret[0]);
            this.ScripName = ret[1];
            this.ViewId = Convert.ToInt32(ret[2]);
            this.TrendId = Convert.ToInt32(ret[3]);
            // Convert.ToSingle and ToDateTime parse with the current culture, so the text must use
            // that culture's decimal separator and date format.
            this.InitPrice = Convert.ToSingle(ret[4]);
            this.TargetOne = Convert.ToSingle(ret[5]);
            this.TargetTwo = Convert.ToSingle(ret[6]);
            this.Reversal = Convert.ToSingle(ret[7]);
            this.InitDate = Convert.ToDateTime(ret[8]);
            this.TechVersion = Convert.ToInt64(ret[9]);
        }
       

        /// <summary>
        /// Copies a TechnicalView into this flat shape.
        /// </summary>
        public TechnicalViewGraph(TechnicalView tv)
        {
            this.TechViewId = tv.TechViewId;
            this.ScripName = tv.ScripName;
            this.ViewId = tv.ViewId;
            this.TrendId = tv.TrendId;
            // Prices pass through ToString and back into float, so values that float cannot hold
            // are rounded.
            this.InitPrice = Convert.ToSingle(tv.InitPrice.ToString());
            this.TargetOne = Convert.ToSingle(tv.TargetOne.ToString());
            this.TargetTwo = Convert.ToSingle(tv.TargetTwo.ToString());
            this.Reversal = Convert.ToSingle(tv.Reversal.ToString());
            this.InitDate = tv.InitDate;
            this.TechVersion = tv.TechVersion;
            this.ScripCode = tv.ScripCode;

        }
        /// <summary>
        /// API Declaration: public var TechViewId:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public long TechViewId
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var ScripName:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string ScripName
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var ViewId:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public int ViewId
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var TrendId:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public int TrendId
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var InitPrice:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public float InitPrice
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var TargetOne:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public float TargetOne
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var TargetTwo:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public float TargetTwo
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var Reversal:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public float Reversal
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var InitDate:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public DateTime InitDate
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var TechVersion:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public long TechVersion
        {
            get;
            set;
        }
    }
}
