using System;
using System.Collections.Generic;
using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Look of the chart's data listing: font, colours and the columns shown.
    /// </summary>
    [Serializable]
    public class DataListingStyle
    {
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public List<string> Columns { get; set; } = new List<string>();
    }
}
