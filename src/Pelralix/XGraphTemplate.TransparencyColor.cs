namespace Pelralix
{
    /// <summary>
    /// The chart's background a saved layout keeps with its graph (MainWindow.SaveLayout1_Click).
    /// </summary>
    public partial class XGraphTemplate
    {
        /// <summary>The chart's background colour in the form Serializer.GetColor gives.</summary>
        public string TransparencyColor { get; set; }
    }
}
