namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy
    {
        /// <summary>
        /// Whether a study is being applied through this window; the ribbon's indicator list clears it each time it
        /// opens (MainWindow.btnIndicators_DropDownOpened).
        /// </summary>
        public bool StudyInProcess { get; set; }
    }
}
