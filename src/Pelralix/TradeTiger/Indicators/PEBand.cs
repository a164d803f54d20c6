using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// The PE band study (price bands at multiples of earnings per share) that the chart's study
    /// form and designer name; its members are those its callers use:
    /// its parameters (the band values and their label), its study type and its forward PE line.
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

        /// <summary>The forward PE line of the band (its pane's caption takes its colour).</summary>
        public StudyLine FWPELine { get; set; } = new StudyLine();

        /// <summary>The colour a study line is drawn in (its tool colour).</summary>
        public static System.Drawing.Color GetColorForId(StudyLine line)
        {
            return line.ToolColor;
        }
    }
}
