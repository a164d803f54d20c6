/*
 * Returns the scrip list held in Constants for the bound exchange. It returns an empty string list
 * when the exchange has no case here or the value is not an Exchange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class FillScripbyExchange : IValueConverter
    {
        #region Public Methods (2)

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The unboxing cast throws for null or non-Exchange values, and the exception is
                // logged before the empty list below is returned. MCX and NCDEX map to their FO
                // lists, and NSEFO and BSEFO have no case.
                switch ((Exchange)value)
                {
                    case Exchange.NSE:
                        return Constants.lstNSE;
                    case Exchange.BSE:
                        return Constants.lstBSE;
                    case Exchange.MCX:
                        return Constants.lstMCXFO;
                    case Exchange.NCDEX:
                        return Constants.lstNCDEXFO;
                    case Exchange.NSECURR:
                        return Constants.lstNSECUR;
                    case Exchange.MCXCURR:
                        return Constants.lstMCXCURR;
                }

            }
            catch (Exception ex)
            {
                GALog.LogE(GeneralEvents.Reference, "Error in FillScripbyExchange: ", ex.Message + " - " + ex.StackTrace);

            }

            // A new empty list is made on each call, so callers do not share one empty instance.
            return new List<string>();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }

}
