using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// The PE band study (price bands at multiples of earnings per share) that the chart's study
    /// form and designer name; its members are written from their callers as those compile:
    /// its parameters (the band values and their label) and its study type.
    /// </summary>
    public class PEBand
    {
        private Parameters parameter = new Parameters();

        public Parameters Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }

        public Constants.StudyType Study { get; set; } = Constants.StudyType.PEBand;
    }
}
