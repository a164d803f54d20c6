/*
 * Chooses the same four arrow icons as MyImageConverter, but works out which research record to
 * use from three bound values and the exchange in values[1]. For NSE and BSE it matches on the
 * scrip code. For FXNSE, MCX and FXBSE it matches on the research script, and where that script
 * comes from depends on Constants.IsNewFOReport. The newest matching record by DatUpdate decides
 * the icon; any other exchange, no match or any exception returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
namespace Pelralix.TradeTiger.Global
{
    public class MyImageConverterRep : IMultiValueConverter
    {
        public MyImageConverterRep()
        {
        }
        #region "IMultiValueConverter Implemented Method's"
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                String strResScript = string.Empty;
                String strOriginalResScrip = string.Empty;
                String FOSCRIPT = string.Empty;
                GenResearchData objResearch = null;


               // The image is opened for initialisation up front so the branches below can assign
               // UriSource; EndInit is called only once a source has been set.
               BitmapImage src = new BitmapImage();
               src.BeginInit();


               // Indexing values[1] and values[2] needs at least three bound values; a shorter
               // array throws and the catch returns null.
               strOriginalResScrip = values[1].ToString();
               List<GenResearchData> lst = new List<GenResearchData>();

               if (strOriginalResScrip != null)
               {
               switch (strOriginalResScrip)
               {
                   case "NSE":
                   case "BSE":
                       {

                           if (!string.IsNullOrEmpty(values[1].ToString()))
                           {
                               // A values[2] of "C" means values[0] holds the scrip code;
                               // otherwise values[2] is the code. So {"ABC","NSE","C"} matches
                               // "ABC" and {"ABC","BSE","123"} matches "123".
                               if (values[2].ToString() == "C")
                           {
                               strResScript = values[0].ToString();
                           }
                           else
                               strResScript = values[2].ToString();

                           // NSE and BSE match on StrScripCode, unlike the other branch, which
                           // matches on StrResSrip.
                           lst = ResearchData.Reference.GetAll().Where(r => r.StrScripCode == strResScript && r.StrOriginalResScrip == strOriginalResScrip).OrderByDescending(o => o.DatUpdate).ToList();
                       }
                           break;
                       }
                   case "FXNSE":
                   case "MCX":
                   case "FXBSE":
                       {

                           // In the new report mode only a values[0] that contains "C" is taken;
                           // otherwise FOSCRIPT keeps its initial empty value for the query below.
                           // Example: {"C","MCX","GOLD"} gives "C" here, but "GOLD" in the older
                           // mode, where a values[0] of exactly "C" redirects to values[2].
                           if (Constants.IsNewFOReport)
                           {
                               if (values[0] != null)
                           {
                                   if (values[0].ToString().Contains("C"))
                                   {
                                       FOSCRIPT = values[0].ToString();
                               }
                           }
                           }
                           else
                           {
                           if (!string.IsNullOrEmpty(values[0].ToString()))
                           {
                               if (values[0].ToString() == "C")
                           {
                               FOSCRIPT = values[2].ToString();
                           }
                           else
                               FOSCRIPT = values[0].ToString();
                       }
                      }
                           lst = ResearchData.Reference.GetAll().Where(r => r.StrResSrip == FOSCRIPT && r.StrOriginalResScrip == strOriginalResScrip).OrderByDescending(o => o.DatUpdate).ToList();
                           break;
                       }
               }
               }
                // Only the first entry of the date-descending list is used, which is the most
                // recent update.
                if (lst.Count > 0)
                    objResearch = lst[0];
                

                // Flag precedence matches MyImageConverter: stock action first, then non-Bob, then
                // Bob action or not.
                if (objResearch != null)
                {
                    if (objResearch.BlnIsStockAction)
                    {
                        src.UriSource = new Uri("Images/BlueLeftArrow.png", UriKind.Relative);
                    }
                    else if (!objResearch.BlnIsBob)
                    {
                        src.UriSource = new Uri("Images/BlueRightArrow.png", UriKind.Relative);
                    }
                    else if (objResearch.BlnIsBobAction)
                    {
                        src.UriSource = new Uri("Images/BobLeftArrow.png", UriKind.Relative);
                    }
                    else
                    {
                        src.UriSource = new Uri("Images/BobRightArrow.png", UriKind.Relative);
                    }
                }

                // A null UriSource means no record was found, so the image is returned as null and
                // EndInit is never called.
                if (src.UriSource == null)
                {
                    return null;
                }
                else
                {
                    src.EndInit();
                    return (src);
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Only one-way conversion is supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
