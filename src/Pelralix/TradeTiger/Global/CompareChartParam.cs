namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Plain holder with no change notification. StartIndex defaults to 0 and IsPercentScale to
    /// false.
    /// </summary>
    public class CompareChartParam
    {
        ScripData scriptData;
        int startIndex;
        bool isPercentScale;

        public ScripData ScriData
        {
            get { return scriptData; }
            set { scriptData = value; }
        }
        public int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }
        public bool IsPercentScale
        {
            get { return isPercentScale; }
            set { isPercentScale = value; }
        }
    }
}
