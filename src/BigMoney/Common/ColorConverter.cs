using System.Windows.Media;

namespace BigMoney.Common
{
    /// <summary>
    /// The colours of the mutual-fund categories that ColorValueConverter paints the market watch rows with, one shared instance.
    /// </summary>
    public class ColorConverter
    {
        public static readonly ColorConverter Instance = new ColorConverter();

        public Color OpenEnded { get; set; } = Colors.SteelBlue;
        public Color CloseEnded { get; set; } = Colors.SlateGray;
        public Color Equity { get; set; } = Colors.ForestGreen;
        public Color Debt { get; set; } = Colors.DarkGoldenrod;
        public Color Diversified { get; set; } = Colors.Teal;
        public Color FMP { get; set; } = Colors.Sienna;
        public Color FundofFunds { get; set; } = Colors.MediumPurple;
        public Color Gilt { get; set; } = Colors.Goldenrod;
        public Color Growth { get; set; } = Colors.SeaGreen;
        public Color IncomeDividend { get; set; } = Colors.Peru;
        public Color Index { get; set; } = Colors.RoyalBlue;
        public Color MIP { get; set; } = Colors.CadetBlue;
        public Color Sector { get; set; } = Colors.IndianRed;
        public Color ShortTerm { get; set; } = Colors.DarkCyan;
        public Color Taxplanning { get; set; } = Colors.OliveDrab;
        public Color EquityDebt { get; set; } = Colors.DarkSlateBlue;
        public Color TextColor { get; set; } = Colors.Black;
    }
}
