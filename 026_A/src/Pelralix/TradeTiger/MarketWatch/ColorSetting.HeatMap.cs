using System;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// A colour band of the heat map (Constants.ImagesColors / ConditionsColors): the bound a tile's
    /// change is compared with, the band's colour, and the circuit marks the tiles show.
    /// </summary>
    public partial class ColorSetting
    {
        /// <summary>The band's bound (NewHitMap.ColorSet reads it as a whole number).</summary>
        public string Colorvalue { get; set; }

        /// <summary>The band's colour; not serialized, as the watch's colour settings keep only ColDisplay.</summary>
        [field: NonSerialized]
        public Brush Colours { get; set; }

        /// <summary>Mark L: the last price stands at the lower circuit.</summary>
        public bool IsLowerCircuit { get; set; }

        /// <summary>Mark SLL: the last price stands at the best sell price.</summary>
        public bool IsSellerAtLowerCircuit { get; set; }

        /// <summary>Mark CLL: the price is close to the lower circuit.</summary>
        public bool IsCloseToLowerCircuit { get; set; }

        /// <summary>Mark SSL: the price is at or under the best sell price.</summary>
        public bool IsSellerLimit { get; set; }

        /// <summary>Mark CUL: the price is close to the upper circuit.</summary>
        public bool IsCloseToUpperCircuit { get; set; }

        /// <summary>Mark CBL: the price is close to the buyers' limit.</summary>
        public bool IsBuyerLimit { get; set; }
    }
}
