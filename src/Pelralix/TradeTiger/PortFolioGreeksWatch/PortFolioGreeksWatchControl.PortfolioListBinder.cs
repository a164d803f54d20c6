using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// Limits deserialization to the portfolio list, its element type and an element array.
        /// BinaryFormatter also asks for the list's internal item array, which is why
        /// MarketWatchItemWithQty[] is allowed.
        /// </summary>
        private sealed class PortfolioListBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a name it cannot resolve. Null matches none of the
                // checks below, so it falls through to the throw.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(List<MarketWatchItemWithQty>) || type == typeof(MarketWatchItemWithQty) || type == typeof(MarketWatchItemWithQty[]))
                {
                    return type;
                }
                // Throwing here stops Deserialize, and LoadTickerFile logs the exception instead
                // of loading.
                throw new SerializationException("Unexpected type in portfolio list: " + typeName);
            }
        }
    }
}
