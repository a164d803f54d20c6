/*
 * WPF binding converters that turn values bound from order and trade report rows into a row brush,
 * an enabled flag for expand or collapse, or a detail data source. The data sources and the
 * enabled flag come from tables held by the OrderReportControl.Instance singleton. Null and the
 * text "NA" count as no data, and for them the converters return null or, for the enabled flag,
 * true. Each Convert catches its own exceptions and logs them through GeneralEvents. Every
 * ConvertBack throws NotSupportedException, so these converters work one way only.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Data;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.OrderReport
{
    public class OrderTypeColorConverters : IValueConverter
    {
        public OrderTypeColorConverters()
        {
        }

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value gives white. "O" exactly, or text that trims to "Order", gives the
                // up brush, so " Order " is up. Anything else gives the down brush, including "o"
                // and the empty string.
                if (value == null) return System.Windows.Media.Brushes.White;
                if (value.ToString() == "O" || value.ToString().Trim() == "Order")
                    return ColorPlate.Instance.UpColorBrush;
                else
                    return ColorPlate.Instance.DownColorBrush;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("OrderTypeColorConverters", ex.Message + ":" + ex.StackTrace);
                // When conversion fails the binding receives null instead of a brush.
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// BracketDataSourceConverters
    /// </summary>
    public class BracketDataSourceConverters : IMultiValueConverter
    {
        public BracketDataSourceConverters()
        {
        }

        /// <summary>
        /// values[0] supplies the key passed to getBracketDetails and values[1] the flag text; an
        /// array with fewer than two items throws IndexOutOfRangeException, which is caught, giving
        /// null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values[0] != null && values[1] != null)
                {
                    if (values[0].ToString() != "NA" && values[1].ToString() != "NA")
                    {
                        // An empty flag is turned away here because Convert.ToBoolean would throw
                        // FormatException on it.
                        if (string.IsNullOrEmpty(values[1].ToString()))
                        {
                            return null;
                        }
                        // Convert.ToBoolean accepts only "True" or "False", ignoring case and
                        // surrounding white space, so a flag such as "1" or "Y" throws, is logged,
                        // and gives null.
                        if (System.Convert.ToBoolean(values[1].ToString()))
                        {
                            return OrderReportControl.Instance.oNCOrder.getBracketDetails(values[0].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("BracketDataSourceConverters", ex.Message + ":" + ex.StackTrace);
                return null;
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class BracketDataSourceConverter : IMultiValueConverter
    {
        public BracketDataSourceConverter()
        {
        }
        
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Three values are read: the key, a status text and a flag; null or "NA" in the
                // key ends the conversion at once.
                if (values[0] == null || values[0].ToString() == "NA") return null;

                string strorderStatus = null;
                bool tret = false;
                if (values[1] == null || values[1].ToString() == "NA")
                    strorderStatus = null;
                else
                    strorderStatus = values[1].ToString();

                if (values[2] == null || values[2].ToString() == "NA")
                    tret = false;
                else
                    tret = System.Convert.ToBoolean(values[2]);
               
                // The non-short-circuit & still evaluates both sides. Details are fetched only for
                // the exact status "CLIENT" with the flag true, so "client" gives null.
                if ((strorderStatus == "CLIENT" & tret == true))
                {
                    return OrderReportControl.Instance.oNCOrder.getBracketDetails(values[0].ToString());
                }
            }
            catch(Exception ex)
            {
                // After logging, control falls through to the final return null.
                GeneralEvents.Reference.OnLogMessage("BracketDataSourceConverter", ex.Message + ":" + ex.StackTrace);
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class RptDetailsDataSourceConverter : IMultiValueConverter
    {
        public RptDetailsDataSourceConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // values[0] must hold a ReportsName name and values[1] the order number to filter
                // on.
                if (values[0] == null || values[1] == null) return null;
                if (string.IsNullOrEmpty(values[0].ToString()) || string.IsNullOrEmpty(values[1].ToString())) return null;
                if ((values[0].ToString() == "NA") || (values[1].ToString() == "NA")) return null;

                // Enum.Parse is case-sensitive; an unknown name throws ArgumentException, which is
                // logged and gives null.
                switch ((ReportsName)Enum.Parse(typeof(ReportsName), values[0].ToString()))
                {
                    case ReportsName.RqNewOrderBook:
                        // Every case follows one pattern: the detail object on the singleton is
                        // cast to PreRequest, and an empty table gives null instead of an empty
                        // view.
                        if (((PreRequest)OrderReportControl.Instance.oOrderDetails).dtNewOrderDetails.Rows.Count > 0)
                        {
                            DataView dtView = ((PreRequest)OrderReportControl.Instance.oOrderDetails).dtNewOrderDetails.AsDataView();
                            // Doubling single quotes keeps the order number a single string
                            // literal in the RowFilter expression; for example AB'1 becomes
                            // E_ORDER_NO = 'AB''1'.
                            dtView.RowFilter = "E_ORDER_NO = '" + values[1].ToString().Replace("'", "''") + "'";
                            return dtView;
                        }
                        break;
                    case ReportsName.RqNewTradeBook:
                        if (((PreRequest)OrderReportControl.Instance.oNewTradeDetails).dtTradeDetail.Rows.Count > 0)
                        {
                            DataView dtView = ((PreRequest)OrderReportControl.Instance.oNewTradeDetails).dtTradeDetail.AsDataView();
                            dtView.RowFilter = "E_ORDER_NO = '" + values[1].ToString().Replace("'", "''") + "'";
                            return dtView;
                        }
                        break;
                    case ReportsName.RqTradeHistory:
                        if (((PreRequest)OrderReportControl.Instance.oTrailDetails).dtTrlDetails.Rows.Count > 0)
                        {
                            DataView dtView = ((PreRequest)OrderReportControl.Instance.oTrailDetails).dtTrlDetails.AsDataView();
                            dtView.RowFilter = "E_ORDER_NO = '" + values[1].ToString().Replace("'", "''") + "'";
                            return dtView;
                        }
                        break;

                    // The two NRq cases read the derivative order and trade detail tables.
                    case ReportsName.NRqNewOrderBook:
                        if (((PreRequest)OrderReportControl.Instance.oDerOrderDetails).dtNFOrderDetail.Rows.Count > 0)
                        {
                            DataView dtView = ((PreRequest)OrderReportControl.Instance.oDerOrderDetails).dtNFOrderDetail.AsDataView();
                            dtView.RowFilter = "E_ORDER_NO = '" + values[1].ToString().Replace("'", "''") + "'";
                            return dtView;
                        }
                        break;

                    case ReportsName.NRqNewTradeBook:
                        if (((PreRequest)OrderReportControl.Instance.oNewDerTradeDetails).dtNFTradeDetail.Rows.Count > 0)
                        {
                            DataView dtView = ((PreRequest)OrderReportControl.Instance.oNewDerTradeDetails).dtNFTradeDetail.AsDataView();
                            dtView.RowFilter = "E_ORDER_NO = '" + values[1].ToString().Replace("'", "''") + "'";
                            return dtView;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("RptDetailsDataSourceConverter", ex.Message + ":" + ex.StackTrace);
                return null;
            }
            // Reached for a report name that has no case and for a case whose table has no rows.
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ExpandCollapseAllEnableConverter : IValueConverter
    {
        public ExpandCollapseAllEnableConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Null, empty or "NA" leaves the button enabled without scanning any rows.
                if (value == null || string.IsNullOrEmpty(value.ToString()) || value.ToString() == "NA")
                {
                    return true;
                }

                // Only the exact parameter "ExpandAll" takes this branch and any other text takes
                // the collapse branch; a null parameter throws, is caught, and gives true.
                if (parameter.ToString() == "ExpandAll")
                {
                    // The scan stops at the first row whose STATUSMODE is "CLIENT" and whose
                    // ORDER_STATUS is "EXECUTED", comparing exact, case-sensitive text.
                    foreach (System.Data.DataRow dr in ((PreRequest)OrderReportControl.Instance.oNCOrder).dtOrderReport.Rows)
                    {
                        if ((dr["STATUSMODE"].ToString() == "CLIENT") &&
                            (dr["ORDER_STATUS"].ToString() == "EXECUTED"))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    foreach (System.Data.DataRow dr in ((PreRequest)OrderReportControl.Instance.oNCOrder).dtOrderReport.Rows)
                    {
                        // This branch looks for the status text "Open", with the mixed case as
                        // written.
                        if ((dr["STATUSMODE"].ToString() == "CLIENT") &&
                            (dr["ORDER_STATUS"].ToString() == "Open"))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("ExpandCollapseAllEnableConverter", ex.Message + ":" + ex.StackTrace);
                // Errors, such as a missing column, leave the button enabled instead of disabled.
                return true;
            }

            // False is returned only when the scan finds no matching row, which includes an empty
            // table.
            return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Follows the same rules as BracketDataSourceConverter, with the same three values, but takes
    /// its details from oNFOrders through getBracketDetailsFO.
    /// </summary>
    public class BracketDataSourceConverterFO : IMultiValueConverter
    {
        public BracketDataSourceConverterFO()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values[0] == null || values[0].ToString() == "NA") return null;

                string strorderStatus = null;
                bool tret = false;
                if (values[1] == null || values[1].ToString() == "NA")
                    strorderStatus = null;
                else
                    strorderStatus = values[1].ToString();

                if (values[2] == null || values[2].ToString() == "NA")
                    tret = false;
                else
                    tret = System.Convert.ToBoolean(values[2]);

                if ((strorderStatus == "CLIENT" & tret == true))
                {
                    return OrderReportControl.Instance.oNFOrders.getBracketDetailsFO(values[0].ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("BracketDataSourceConverter", ex.Message + ":" + ex.StackTrace);
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
