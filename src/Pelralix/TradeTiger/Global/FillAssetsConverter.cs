/*
 * Holds a list of Assets per converter instance. Converting back is not supported and throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public partial class FillAssetsConverter : IValueConverter
    {
        #region Fields (3)
        /// <summary>
        /// The list starts empty and belongs to each converter instance, so separate instances do
        /// not share it.
        /// </summary>
        List<Assets> _lstAsset = new List<Assets>();

        #endregion Fields
        #region Methods (2)


        // Public Methods (2) 

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Methods
    }
}
