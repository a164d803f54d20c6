/*
 * Holds one exchange name with a selection flag and a WPF visibility, which the constructor sets
 * to Visible.
 */
using System.Windows;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class DOCFExchange
    {
        public bool IsSelected { get; set; }

        public Visibility Visible { get; set; }

        public string Name { get; set; }

        public DOCFExchange(string exch)
        {
            this.Name = exch;
            this.Visible = Visibility.Visible;
        }
    }
}
