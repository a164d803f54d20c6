namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>The studies the chart key's chart is loaded with (e.g. "DefaultStudy").</summary>
        public string StudyList { get; set; }

        /// <summary>The parameters of the chart key's studies.</summary>
        public string StudyInfo { get; set; }
    }
}
