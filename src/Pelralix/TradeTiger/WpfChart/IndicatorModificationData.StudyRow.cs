namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The study row of IndicatorTool's list (IndicatorTool.xaml binds StudyVisibiltiy, StudyName and
    /// StudyParameter): the study's key on the chart (StudyKeyValue, which the chart removes and shows or hides
    /// it by), its DicStudies key (StudyKey), whether it is shown, its name and its parameter text.
    /// </summary>
    public partial class IndicatorModificationData
    {
        public string StudyKeyValue { get; set; }
        public bool StudyVisibiltiy { get; set; }
        public string StudyParameter { get; set; }
        public string StudyName { get; set; }
        public string StudyKey { get; set; }
    }
}
