/*
 * Holds one technical view of a scrip for binding: InitPrice, TargetOne, TargetTwo, Reversal, Risk
 * and Reward as decimals, Ratio and Action as strings, plus ids, names, dates, a version and an
 * active flag. The price-level, text, InitDate and TrendName setters assign and then always raise
 * a change under a StockBoardStrings name. LTPrice goes through Notifier's ref overload. The ids,
 * ViewName, UpdateDate, version and flag raise nothing. Nothing here derives one value from
 * another.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class TechnicalView : Notifier, ICMP
    {
        long techViewId;
        int scripCode;
        string scripName;
        int viewId;
        int trendId;
        decimal initPrice;
        decimal targetOne;
        decimal targetTwo;
        decimal reversal;
        decimal risk;
        decimal reward;
        string ratio;
        string action;
        DateTime initDate;
        DateTime updateDate;
        long techVersion;

        string viewName;
        string trendName;
        byte isActive;

        float ltPrice;

        public TechnicalView()
        {

        }

        public TechnicalView(string[] sData)
        {
            // Sets only TrendName, from the second element. sData needs at least two elements or
            // an IndexOutOfRangeException is thrown, and a null array throws
            // NullReferenceException; all other fields keep their defaults. Convert.ToString
            // returns a string unchanged, so a null element leaves TrendName null.
            this.TrendName = Convert.ToString(sData[1]);
        }

        public long TechViewId
        {
            get { return techViewId; }
            set { techViewId = value; }
        }

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        public string ScripName
        {
            get { return scripName; }
            set { scripName = value; }
        }

        public int ViewId
        {
            get { return viewId; }
            set { viewId = value; }
        }


        /// <summary>
        /// TrendId and TrendName are set separately: changing one does not update the other, and
        /// only TrendName's setter raises a change.
        /// </summary>
        public int TrendId
        {
            get { return trendId; }
            set { trendId = value; }
        }

        public decimal InitPrice
        {
            get { return initPrice; }
            set
            {
                initPrice = value;
                NotifyPropertyChanged(StockBoardStrings.InitPricepropertyname);
            }
        }
        public decimal TargetOne
        {
            get { return targetOne; }
            set
            {
                targetOne = value;
                NotifyPropertyChanged(StockBoardStrings.TargetOnepropertyname);
            }
        }

        public decimal TargetTwo
        {
            get { return targetTwo; }
            set
            {
                targetTwo = value;
                NotifyPropertyChanged(StockBoardStrings.TargetTwopropertyname);
            }
        }

        public decimal Reversal
        {
            get { return reversal; }
            set
            {
                reversal = value;
                NotifyPropertyChanged(StockBoardStrings.ReversalpropertyName);
            }
        }
        /// <summary>
        /// Risk, Reward and Ratio are independent: setting Risk or Reward does not recompute Ratio,
        /// which stays whatever string was last assigned.
        /// </summary>
        public decimal Risk
        {
            get { return risk; }
            set
            {
                risk = value;
                NotifyPropertyChanged(StockBoardStrings.Riskpropertyname);
            }
        }

        public decimal Reward
        {
            get { return reward; }
            set
            {
                reward = value;
                NotifyPropertyChanged(StockBoardStrings.Rewardpropertyname);
            }
        }

        public string Ratio
        {
            get { return ratio; }
            set
            {
                ratio = value;
                NotifyPropertyChanged(StockBoardStrings.Ratiopropertyname);
            }
        }

        public string Action
        {
            get { return action; }
            set
            {
                action = value;
                NotifyPropertyChanged(StockBoardStrings.Actionpropertyname);
            }
        }


        /// <summary>
        /// InitDate raises a change when set, but UpdateDate below does not, so a view bound to
        /// UpdateDate keeps its old value after an update.
        /// </summary>
        public DateTime InitDate
        {
            get { return initDate; }
            set
            {
                initDate = value;
                NotifyPropertyChanged(StockBoardStrings.InitDatepropertyname);
            }
        }


        public DateTime UpdateDate
        {
            get { return updateDate; }
            set { updateDate = value; }
        }

        public long TechVersion
        {
            get { return techVersion; }
            set { techVersion = value; }
        }

        public string ViewName
        {
            get { return viewName; }
            set { viewName = value; }
        }

        public string TrendName
        {
            get { return trendName; }
            set
            {
                trendName = value;
                NotifyPropertyChanged(StockBoardStrings.Trendpropertyname);
            }
        }

        public byte IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public float LTPrice
        {
            get { return ltPrice; }
            set
            {
                // ltPrice is written only through the ref argument, so whether the value is stored
                // depends on Notifier's overload; unlike StockViewDashBoard's LTPrice, no color is
                // derived here.
                NotifyPropertyChanged(StockBoardStrings.LTPricepropertyname, ref ltPrice, value);
            }
        }

        /// <summary>
        /// The public field and the property share previousLTPrice; neither raises a change, and
        /// nothing in this class sets it from LTPrice.
        /// </summary>
        public float previousLTPrice;
        public float PreviousLTPrice
        {
            get { return previousLTPrice; }
            set { previousLTPrice = value; }
        }

        /// <summary>
        /// Plain auto properties with no notification; nothing in this class reads them.
        /// </summary>
        public string Initatedby { get; set; }
        public string Initby { get; set; }
        public string Updatedby { get; set; }
    }
}
