using System;
using System.Runtime.Serialization;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// A colour band of the heat map (Constants.ImagesColors / ConditionsColors): the bound a tile's
    /// change is compared with, the band's colour, and the circuit marks the tiles show.
    /// Its fields are optional to the formatter, so colour settings saved without them still load.
    /// </summary>
    public partial class ColorSetting
    {
        /// <summary>The band's bound (NewHitMap.ColorSet reads it as a whole number).</summary>
        [field: OptionalField]
        public string Colorvalue { get; set; }

        /// <summary>The band's colour; not serialized, as the watch's colour settings keep only ColDisplay.</summary>
        [field: NonSerialized]
        public Brush Colours { get; set; }

        /// <summary>Mark L: the last price stands at the lower circuit.</summary>
        [field: OptionalField]
        public bool IsLowerCircuit { get; set; }

        /// <summary>Mark SLL: the last price stands at the best sell price.</summary>
        [field: OptionalField]
        public bool IsSellerAtLowerCircuit { get; set; }

        /// <summary>Mark CLL: the price is close to the lower circuit.</summary>
        [field: OptionalField]
        public bool IsCloseToLowerCircuit { get; set; }

        /// <summary>Mark SSL: the price is at or under the best sell price.</summary>
        [field: OptionalField]
        public bool IsSellerLimit { get; set; }

        /// <summary>Mark CUL: the price is close to the upper circuit.</summary>
        [field: OptionalField]
        public bool IsCloseToUpperCircuit { get; set; }

        /// <summary>Mark CBL: the price is close to the buyers' limit.</summary>
        [field: OptionalField]
        public bool IsBuyerLimit { get; set; }
    }
}
