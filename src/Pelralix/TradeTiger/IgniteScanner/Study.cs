/*
 * Names one operand of a scanner condition, optionally carrying an indicator member, interval and
 * study type, and converts implicitly from a string so a bare name can be assigned.
 */
using System;

namespace Pelralix.TradeTiger.IgniteScanner
{
    [Serializable]
    public class Study
    {
        private string displayName = string.Empty;
        public Study()
        {
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public Pelralix.TradeTiger.Indicators.IStudy Member { get; set; }
        public float Value;
        /// <summary>
        /// Condition uses this to set RightOperand from a string, such as the empty string when
        /// clearing.
        /// </summary>
        public static implicit operator Study(string value)
        {
            Study temp = new Study();
            temp.DisplayName = value;
            return temp;
        }
        public int Interval { get; set; }

        public StudyType studyType { get; set; }
        public string OperatorType { get; set; }
        /// <summary>What a Gann study plots (General.GannPlotting or TrendPlotting); empty for other studies.</summary>
        public string Parameters { get; set; } = string.Empty;
    }
}
