/*
 * Chooses an up or down status image for a grid cell from three bound values: an order id, a side
 * text and a last traded price. The id finds a child order row in the shared report table, and
 * that row's trigger price is compared with the price. The side decides which comparison means up
 * and which means down. Every case with no image to show, including errors, returns null so the
 * cell stays empty.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class MyImageConverter.
    /// </summary>
    public class MyImageConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts the specified values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string lastLTPID = string.Empty;
                string lastLTPStatus = string.Empty;
                // values[0] holds the id, values[1] the side text and values[2] the price. A null
                // entry becomes an empty string or zero.
                if (values != null && values.Length >= 1)
                {
                    BitmapImage biImg = new BitmapImage();
                    // BeginInit opens the image for setup. The source is set only after the
                    // comparison, and EndInit runs just before the image is returned.
                    biImg.BeginInit();
                    if (values[0] != null)
                    {
                        lastLTPID = values[0].ToString();
                    }
                    else
                    {
                        lastLTPID = "";
                    }
                    if (values[1] != null)
                    {
                        lastLTPStatus = values[1].ToString();
                    }
                    else
                    {
                        lastLTPStatus = "";
                    }
                    decimal decLTP = 0;
                    if (values[2] != null)
                    {
                        // A dash means there is no price yet, so no image is shown.
                        if (values[2].ToString() == "-")
                            return null;
                        else
                            decLTP = System.Convert.ToDecimal(values[2].ToString());
                    }
                    else
                    {
                        decLTP = 0;
                    }
                    System.Data.DataRow[] dataRows = null;
                    // The lookup runs only in the new report mode. Otherwise dataRows stays null
                    // and the converter returns null.
                    if (Pelralix.TradeTiger.Global.Constants.IsNewFOReport)
                    {
                        if (((Pelralix.TradeTiger.ReportServices.PreRequest)ClientModel.Clients.oNFOrders).dtNFOrderReportChild_Single == null)
                            return null;
                        // The filter joins FVArrayOrderId, the id and Target. Only the first
                        // matching row is used.
                        dataRows = ((Pelralix.TradeTiger.ReportServices.PreRequest)ClientModel.Clients.oNFOrders).dtNFOrderReportChild_Single.Select(StaticConstants.FVArrayOrderId + lastLTPID + StaticConstants.Target);
                    }
                    if (dataRows != null && dataRows.Length > 0)
                    {
                        decimal Target = 0;
                        // A missing or DBNull trigger price leaves Target at 0.
                        if (dataRows[0][StaticConstants.FCTriggerPrice] != null && dataRows[0][StaticConstants.FCTriggerPrice] != DBNull.Value)
                        {
                            Target = System.Convert.ToDecimal(dataRows[0][StaticConstants.FCTriggerPrice].ToString());
                        }
                        // The side text is upper-cased and trimmed before the comparison. For Buy
                        // or SBuy, a trigger equal to the price shows the up image and a trigger
                        // above it shows the down image. For example, trigger 100 with price 100
                        // gives up, trigger 105 with price 100 gives down, and trigger 95 with
                        // price 100 gives null.
                        if (lastLTPStatus.ToUpper().Trim() == StaticConstants.Buy || lastLTPStatus.ToUpper().Trim() == StaticConstants.SBuy)
                        {
                            if (Target == decLTP)
                            {
                                biImg.UriSource = new Uri(StaticConstants.UpStatusImg, UriKind.RelativeOrAbsolute);
                            }

                            else if (Target > decLTP)
                            {
                                biImg.UriSource = new Uri(StaticConstants.DownStatusImg, UriKind.RelativeOrAbsolute);
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else if (Target > decLTP)
                        {
                            // For any other side the mapping is reversed. A trigger above the
                            // price shows up, for example trigger 105 against price 100, and an
                            // equal trigger shows down. A trigger below the price gives null.
                            biImg.UriSource = new Uri(StaticConstants.UpStatusImg, UriKind.RelativeOrAbsolute);
                        }
                        else if (Target == decLTP)
                        {
                            biImg.UriSource = new Uri(StaticConstants.DownStatusImg, UriKind.RelativeOrAbsolute);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }


                    // EndInit throws when no source has been set, so an image without a URI is
                    // dropped here.
                    if (biImg.UriSource == null)
                    {
                        return null;
                    }


                    biImg.EndInit();
                    return biImg;
                }
                return null;
            }
            catch (Exception ex)
            {
                // Parse failures, such as a non-numeric price, end here. The error is logged and
                // no image is shown.
                ErrorLog.WriteLog(GeneralEvents.Reference, this, StaticConstants.Error + ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object[].</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
