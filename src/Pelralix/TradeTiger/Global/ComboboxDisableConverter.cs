/*
 * Two multi-value converters that return a boolean for order-entry combo boxes. The first decides
 * from an advanced-order wrapper, a grip flag and an exchange. The second decides from product
 * type, advanced-order type, exchange, series and the user type. Both log exceptions: the first
 * then returns true and the second returns false.
 */
using System;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    public class ComboboxDisableConverter : IMultiValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                //Checks for Unassigned Values
                if (values[0] == null)
                    return false;

                // An empty string, or the text "System.Windows.Data.Binding" in the first slot, is
                // treated like null and gives false.
                if (values[0].ToString().Equals("") || values[0].ToString().Equals("System.Windows.Data.Binding"))
                    return false;

                // The slots are expected to hold the order wrapper, the grip flag and the
                // exchange, in that order. If the first slot holds any other non-empty object, the
                // result is true.
                var bindAdvOrderType = values[0] as BindAdvOrderType;
                if (bindAdvOrderType != null)
                {
                    AdvOrderType advOrderType = bindAdvOrderType.AdvOrd;
                    bool isGripOrder = System.Convert.ToBoolean(values[1]);
                    var exchange = (Exchange)values[2];

                    // The rules are checked in order. TSL gives true. Cover gives true except on
                    // NSEFO. BracketTSL gives true only on NSEFO. Normal gives true only with the
                    // grip flag. For example, Cover on NSE is true and Cover on NSEFO is false.
                    if (advOrderType == AdvOrderType.TSL)
                        return true;

                    if (advOrderType == AdvOrderType.Cover)
                        return exchange != Exchange.NSEFO;

                    if (advOrderType == AdvOrderType.BracketTSL)
                        return exchange == Exchange.NSEFO;

                    if (advOrderType == AdvOrderType.Normal && isGripOrder)
                        return true;

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                
                GALog.LogE(GeneralEvents.Reference, "Error in ComboboxDisableConverter: ", ex.Message + " - " + ex.StackTrace);
                // A failure, such as a missing slot or a third value that is not an Exchange,
                // yields true.
                return true;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Expects values in this order: product type, advanced-order type, exchange and, for MCX and
    /// NCDEX, a series at index 3.
    /// </summary>
    public class ComboboxProdTypeDisableConverter : IMultiValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values != null)
                {
                    if (values[0] == null || string.IsNullOrEmpty(values[0].ToString()))
                    {
                        return false;
                    }
                    // These unboxing casts throw when a slot holds another type. The catch then
                    // logs the error and false is returned.
                    var productType = (ProductType)values[0];

                    var advOrderType = (AdvOrderType)values[1];

                    var exchange = (Exchange)values[2];

                    if (exchange == Exchange.MCX || exchange == Exchange.NCDEX)
                    {
                        string strSeries = string.Empty;
                        // A missing or empty series is taken as "EQ". So on MCX with BigTrade and
                        // no series, the result is true.
                        if(values[3] == null || string.IsNullOrEmpty(values[3].ToString()))
                        {
                            strSeries = "EQ";
                        }
                        else
                        {
                            strSeries = values[3].ToString();
                        }

                        if (strSeries.Equals("EQ") && productType == ProductType.BigTrade)
                        {
                            return true;
                        }
                    }

                    // For PowerBroker users, Bracket or BracketTSL together with Investment gives
                    // true, on any exchange.
                    if (UserInfo.UserType == Constants.UserType.PowerBroker)
                    {
                        if ((advOrderType == AdvOrderType.Bracket || advOrderType == AdvOrderType.BracketTSL) && productType == ProductType.Investment)
                        {
					        return true;
                        }

                    }

                    
                }
            }
            catch (Exception ex)
            {
                
                GALog.LogE(GeneralEvents.Reference, "Error in ComboboxProdTypeDisableConverter: ", ex.Message + " - " + ex.StackTrace);
            }
            // Every other case reaches this line, including a null values array.
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
