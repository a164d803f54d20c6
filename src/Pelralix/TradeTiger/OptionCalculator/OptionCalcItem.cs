/*
 * Holds one row of option results: the type label, the option value and five sensitivities, as
 * filled in by the calculator control.
 */
namespace Pelralix.TradeTiger.OptionCalculator
{
    public class OptionCalcItem
    {
        public OptionCalcItem()
        {
        }

        public string OptType { get; set; }

        public double OptValue { get; set; }

        public double Delta { get; set; }

        public double Theta { get; set; }

        public double Gamma { get; set; }

        public double Vega { get; set; }

        public double Rho { get; set; }
    }
}
