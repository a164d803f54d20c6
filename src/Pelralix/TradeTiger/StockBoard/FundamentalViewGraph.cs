using System;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public partial class FundamentalViewGraph 
    {
        /// <summary>
        /// Reads ten positional fields; index 3 holds the target as text, which may be a range
        /// rather than one number.
        /// </summary>
        public FundamentalViewGraph(string[] ret)
        {
            this.FundamentalViewId = Convert.ToInt64(ret[0]);
            this.ScripName = ret[1];
            this.RecoPrice = Convert.ToSingle(ret[2]);
            // A target that parses to zero is stored as "0-0", so it reads as an empty range.
            // Text that is not a single number, such as a range at index 3, is kept as given.
            decimal targetValue;
            this.Target = (ret[3] == null || (decimal.TryParse(ret[3], out targetValue) && targetValue == 0)) ? "0-0" : ret[3];
            this.Stoploss = Convert.ToSingle(ret[4]);
            this.FundView = ret[5];
            this.Rating = ret[6];
            this.PotentialUpDown = ret[7];
            // The date is parsed with the current culture, as in TechnicalViewGraph.
            this.InitDate = Convert.ToDateTime(ret[8]);
            this.FundVersion = Convert.ToInt64(ret[9]);
        }

        /// <summary>
        /// Copies the record field by field; Target is copied as given, without the zero-to-"0-0"
        /// rule.
        /// </summary>
        public FundamentalViewGraph(FundamentalView fv)
        {
            this.FundamentalViewId = fv.FundamentalViewId;
            this.ScripName = fv.ScripName;
            this.RecoPrice = fv.RecoPrice;
            this.Target = fv.Target;
            this.Stoploss = fv.Stoploss;
            this.FundView = fv.FundView;
            this.Rating = fv.Rating;
            this.PotentialUpDown = fv.PotentialUpDown;
            this.InitDate = fv.InitDate;
            this.FundVersion = fv.FundVersion;
        }
        /// <summary>
        /// API Declaration: public var FundamentalViewId:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public long FundamentalViewId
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
        /// API Declaration: public var RecoPrice:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public float RecoPrice
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var Target:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string Target
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var Stoploss:Number;
        /// Set:Yes- Get:Yes
        /// </summary>
        public float Stoploss
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var FundView:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string FundView
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var Rating:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string Rating
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var PotentialUpDown:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string PotentialUpDown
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
        /// API Declaration: public var FundVersion:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public long FundVersion
        {
            get;
            set;
        }

    }
}
