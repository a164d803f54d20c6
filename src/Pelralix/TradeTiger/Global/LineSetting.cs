/*
 * Serializable chart line settings: style name, integer width and decimal opacity.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class LineSetting
    {
        public string lineStyle { get; set; }
        public int lineWidth { get; set; }
        public decimal Opacity { get; set; }
    }
}
