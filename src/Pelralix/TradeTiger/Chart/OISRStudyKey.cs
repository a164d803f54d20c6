using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// One label of the open-interest support/resistance study at a price level: the level's
    /// criteria, its pen, whether it is always shown, and the text shown for it.
    /// </summary>
    public class OISRStudyKey
    {
        public string Criteria;
        public Pen Pen;
        public bool IsMandatory;
        public string Value;

        public OISRStudyKey(string criteria, Pen pen, bool isMandatory, string value)
        {
            Criteria = criteria;
            Pen = pen;
            IsMandatory = isMandatory;
            Value = value;
        }
    }
}
