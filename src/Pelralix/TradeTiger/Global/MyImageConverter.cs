/*
 * Picks an arrow icon for a research call shown through a WPF multi-binding. Convert takes a
 * script name in values[0] and the original script in values[1], checks the name with
 * ResearchUtils, finds the most recently updated matching record in ResearchData and maps its
 * flags to one of four packaged images. Too few inputs, a null name, a failed check, a missing
 * record or any exception each yield null, so the bound element shows no image.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
namespace Pelralix.TradeTiger.Global
{
    public class MyImageConverter : IMultiValueConverter
    {
        public MyImageConverter()
        {
        }
        #region "IMultiValueConverter Implemented Method's"
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                String strResScript = null;
                String strOriginalResScrip = null;
                GenResearchData objResearch = null;

                // Both bound values are needed to build the lookup, so fewer than two gives no
                // image.
                if (values.Length < 2)
                    return null;

                if (values[0] == null)
                    return null;

				// Only the sign of the returned number is used: a negative value rejects the
				// script.
				if (ResearchUtils.Reference.Validate_And_Get_ScriptName_For_Research(values[0].ToString()) < 0)  
				{
					return null;
                }
                strResScript = values[0].ToString();
                strOriginalResScrip = values[1].ToString();

                // Matches on StrResSrip and StrOriginalResScrip together and keeps the entry with
                // the latest DatUpdate.
                objResearch = ResearchData.Reference.GetAll().Where(r => r.StrResSrip == strResScript && r.StrOriginalResScrip == strOriginalResScrip).OrderByDescending(o=>o.DatUpdate).FirstOrDefault();
                Uri uri = null;
                if (objResearch != null)
                {
                    // Order matters: BlnIsStockAction wins over the Bob flags. Otherwise a non-Bob
                    // record gets the blue right arrow, and a Bob record gets the left or right
                    // Bob arrow depending on BlnIsBobAction.
                    if (objResearch.BlnIsStockAction )
                    {
                        uri = new Uri("Images/BlueLeftArrow.png", UriKind.Relative);
                    }
                    else if (!objResearch.BlnIsBob)
                    {
                        uri = new Uri("Images/BlueRightArrow.png", UriKind.Relative);
                    }
                    else if (objResearch.BlnIsBobAction)
                    {
                        uri = new Uri("Images/BobLeftArrow.png", UriKind.Relative);
                    }
                    else
                    {
                        uri = new Uri("Images/BobRightArrow.png", UriKind.Relative);
                    }
                }

                if (uri == null)
                {
                    return null;
                }

                return new BitmapImage(uri);
                
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Conversion is one-way; a TwoWay binding would reach this exception.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
