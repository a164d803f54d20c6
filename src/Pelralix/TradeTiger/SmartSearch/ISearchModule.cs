/*
 * Carries smart-search inputs between WPF bindings and the search code. BookmarkPanelConverter is
 * a one-way multi-binding converter that packs a ListView and a StackPanel, taken in that order
 * from the bound values, into one XRJ object. The remaining classes hold parameters for one kind
 * of request each: order, chart, alert, index condition, scanner, report and trade. Each is a set
 * of private fields behind get/set properties with no validation, so unset strings stay null and
 * numbers and flags keep their defaults of zero and false. TradeSearchParams extends
 * OrderSearchParams and adds trade-specific fields.
 */
using A;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal class BookmarkPanelConverter : System.Windows.Data.IMultiValueConverter
    {
        
        /// <summary>
        /// Builds a fresh XRJ on every call and returns it even when filling it fails, so the
        /// binding target never receives null from this method.
        /// </summary>
        public object Convert(object[] Values, Type Target_Type, object Parameter, System.Globalization.CultureInfo culture)
        {
            XRJ set = new XRJ();
            try
            {
                // The as casts give null instead of throwing when a value has another type, for
                // example DependencyProperty.UnsetValue while a binding is still resolving, so a
                // mismatched element just leaves that field null.
                set.bookmarks = Values[0] as System.Windows.Controls.ListView;
                set.resultPanel = Values[1] as System.Windows.Controls.StackPanel;
            }
            catch (Exception ex)
            {
                // Reached when Values is null or holds fewer than two entries; the error is logged
                // and the XRJ is returned with whatever was assigned first, e.g. bookmarks set but
                // resultPanel left null when only one value was bound.
                GeneralEvents.Reference.LogError("Exception occured in BookmarkPanelConverter : ", ex.Message + "\r\n" + ex.StackTrace);
            }
            return set;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way; pushing a value back to the sources raises
            // NotSupportedException.
            throw new NotSupportedException();
        } 
    }
    
    /// <summary>
    /// Order request parameters on top of SNJ: prices as float, quantities as long, and the
    /// remaining attributes as free strings that nothing in this class checks against any list of
    /// allowed values.
    /// </summary>
    internal class OrderSearchParams : SNJ
    {
        private string orderType;
        private string exch;
        private string scrip;
        /// <summary>
        /// Price and TriggerPrice are float, so a price such as 1234.55 is held as the nearest
        /// float, not exactly, with about seven significant digits.
        /// </summary>
        private float price;
        private long qty;
        private long discQty;
        private float triggerPrice;
        private string productType;
        private string validity;

        /// <summary>
        /// TradeSearchParams declares its own OrderType over a separate field, so a value set
        /// through a TradeSearchParams reference is not seen when this property is read through an
        /// OrderSearchParams reference, and the reverse.
        /// </summary>
        public string OrderType
        {
            get
            {
                return this.orderType;
            }
            set
            {
                this.orderType = value;
            }
        }

        public string Exch
        {
            get
            {
                return exch;
            }
            set
            {
                exch = value;
            }
        }

        public string Scrip
        {
            get
            {
                return scrip;
            }
            set
            {
                scrip = value;
            }
        }

        public float Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
            }
        }

        public long Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
            }
        }

        public long DiscQty
        {
            get
            {
                return discQty;
            }
            set
            {
                discQty = value;
            }
        }

        public float TriggerPrice
        {
            get
            {
                return triggerPrice;
            }
            set
            {
                triggerPrice = value;
            }
        }

        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
            }
        }

        public string Validity
        {
            get
            {
                return validity;
            }
            set
            {
                validity = value;
            }
        }
    }
    
    /// <summary>
    /// Chart request parameters; Interval is an int that reads 0 until set, and Type is an
    /// unchecked string.
    /// </summary>
    internal class ChartSearchParams
    {
        private string exch;
        private string scrip;
        private string type;
        private int interval;

        public string Exch
        {
            get
            {
                return this.exch;
            }
            set
            {
                this.exch = value;
            }
        }

        public string Scrip
        {
            get
            {
                return scrip;
            }
            set
            {
                scrip = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int Interval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
            }
        }
    }
    
    /// <summary>
    /// Alert request: a scrip on an exchange, a Condition string with its float Price, and a
    /// Message; no field is required or validated here.
    /// </summary>
    internal class AlertSearchParams
    {
        private string exch;
        private string scrip;
        private string condition;
        private float price;
        private string message;

        public string Exch
        {
            get
            {
                return this.exch;
            }
            set
            {
                this.exch = value;
            }
        }

        public string Scrip
        {
            get
            {
                return scrip;
            }
            set
            {
                scrip = value;
            }
        }

        public string Condition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
            }
        }

        public float Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }
    }
    
    /// <summary>
    /// Index condition parameters; Percentage is kept as a string while StartValue and EndValue are
    /// floats, so any numeric use of Percentage needs parsing by the caller.
    /// </summary>
    internal class IndexConditionParams
    {
        private string exch;
        private string conditionName;
        private string index;
        private string timeFrame;
        private string percentage;
        private float startValue;
        private float endValue;

        public string Exch
        {
            get
            {
                return this.exch;
            }
            set
            {
                this.exch = value;
            }
        }

        public string ConditionName
        {
            get
            {
                return conditionName;
            }
            set
            {
                conditionName = value;
            }
        }

        public string Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public string TimeFrame
        {
            get
            {
                return timeFrame;
            }
            set
            {
                timeFrame = value;
            }
        }

        public string Percentage
        {
            get
            {
                return percentage;
            }
            set
            {
                percentage = value;
            }
        }

        public float StartValue
        {
            get
            {
                return startValue;
            }
            set
            {
                startValue = value;
            }
        }

        public float EndValue
        {
            get
            {
                return endValue;
            }
            set
            {
                endValue = value;
            }
        }
    }
    
    /// <summary>
    /// Scanner filter set: one exchange, numeric thresholds and independent bool flags. Each flag
    /// defaults to false, and nothing here excludes pairs such as At_High_Of_Day and At_Low_Of_Day
    /// both being true.
    /// </summary>
    internal class ScannerSearchParams
    {
        private string exchange;
        private bool atHighOfDay;
        private bool atLowOfDay;
        private float ltq;
        private string condition;
        private float conditionValue;
        private float priceGainer;
        private float priceLooser;
        private bool stockMakingNewHigh;
        private bool stockMakingNewLow;
        private bool volAboveLast1WeekAvgVolume;
        private bool volAboveLast2WeekAvgVolume;
        private bool stockMaking52WeekHigh;
        private bool stockMaking52WeekLow;
        private bool stockOnUpperCircuit;
        private bool stockOnLowerCircuit;
        private bool trending;

        public string Exchange
        {
            get
            {
                return this.exchange;
            }
            set
            {
                this.exchange = value;
            }
        }

        public bool At_High_Of_Day
        {
            get
            {
                return atHighOfDay;
            }
            set
            {
                atHighOfDay = value;
            }
        }

        public bool At_Low_Of_Day
        {
            get
            {
                return atLowOfDay;
            }
            set
            {
                atLowOfDay = value;
            }
        }

        public float LTQ
        {
            get
            {
                return ltq;
            }
            set
            {
                ltq = value;
            }
        }

        public string Condition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
            }
        }

        /// <summary>
        /// Value reads and writes conditionValue, the number that goes with Condition; the field
        /// and the property have different names, so search for both when tracing it.
        /// </summary>
        public float Value
        {
            get
            {
                return conditionValue;
            }
            set
            {
                conditionValue = value;
            }
        }

        /// <summary>
        /// PriceGainer and PriceLooser are separate floats that both read 0 until set.
        /// </summary>
        public float PriceGainer
        {
            get
            {
                return priceGainer;
            }
            set
            {
                priceGainer = value;
            }
        }

        public float PriceLooser
        {
            get
            {
                return priceLooser;
            }
            set
            {
                priceLooser = value;
            }
        }

        public bool StockMakingNewHigh
        {
            get
            {
                return stockMakingNewHigh;
            }
            set
            {
                stockMakingNewHigh = value;
            }
        }

        public bool StockMakingNewLow
        {
            get
            {
                return stockMakingNewLow;
            }
            set
            {
                stockMakingNewLow = value;
            }
        }

        public bool Vol_Above_Last_1_Week_Avg_Volume
        {
            get
            {
                return volAboveLast1WeekAvgVolume;
            }
            set
            {
                volAboveLast1WeekAvgVolume = value;
            }
        }

        public bool Vol_Above_Last_2_Week_Avg_Volume
        {
            get
            {
                return volAboveLast2WeekAvgVolume;
            }
            set
            {
                volAboveLast2WeekAvgVolume = value;
            }
        }

        public bool Stock_Making_52_Week_High
        {
            get
            {
                return stockMaking52WeekHigh;
            }
            set
            {
                stockMaking52WeekHigh = value;
            }
        }

        public bool Stock_Making_52_Week_Low
        {
            get
            {
                return stockMaking52WeekLow;
            }
            set
            {
                stockMaking52WeekLow = value;
            }
        }

        public bool Stock_on_Upper_Circuit
        {
            get
            {
                return stockOnUpperCircuit;
            }
            set
            {
                stockOnUpperCircuit = value;
            }
        }

        public bool Stock_on_Lower_Circuit
        {
            get
            {
                return stockOnLowerCircuit;
            }
            set
            {
                stockOnLowerCircuit = value;
            }
        }

        public bool Trending
        {
            get
            {
                return trending;
            }
            set
            {
                trending = value;
            }
        }
    }
    
    /// <summary>
    /// Report request: an exchange group, a scrip and a report type, all unchecked strings.
    /// </summary>
    internal class ReportSearchParams
    {
        private string exchGroup;
        private string scrip;
        private string reportType;

        public string ExchGroup
        {
            get
            {
                return this.exchGroup;
            }
            set
            {
                this.exchGroup = value;
            }
        }

        public string Scrip
        {
            get
            {
                return scrip;
            }
            set
            {
                scrip = value;
            }
        }

        public string ReportType
        {
            get
            {
                return reportType;
            }
            set
            {
                reportType = value;
            }
        }
    }
    
    /// <summary>
    /// Trade filter built on the order fields, adding TradeType, Status and its own OrderType.
    /// </summary>
    internal class TradeSearchParams : OrderSearchParams
    {
        private string tradeType;
        private string orderType;
        private string status;

        public string TradeType
        {
            get
            {
                return this.tradeType;
            }
            set
            {
                this.tradeType = value;
            }
        }

        /// <summary>
        /// Hides the inherited OrderType and uses the orderType field declared in this class, so
        /// the value a caller sees depends on the static type of the reference. For example, after
        /// t.OrderType = "LIMIT" on a TradeSearchParams t, ((OrderSearchParams)t).OrderType is
        /// still null.
        /// </summary>
        public string OrderType
        {
            get
            {
                return orderType;
            }
            set
            {
                orderType = value;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
    }
}
