namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy
    {
        /// <summary>
        /// Puts a study in the study box (cmbStudy) so that the form opens on it; the modify-study form and the chart's
        /// study items call it with the study picked.
        /// </summary>
        public void addStudyBox1(string studyName)
        {
            cmbStudy.SelectedItem = studyName;
        }

        /// <summary>
        /// Fills the study list again (after studies were added to or removed from the chart), keeping the study chosen.
        /// </summary>
        public void RefreshStudyList()
        {
            object chosen = cmbStudy.SelectedItem;
            nuc();
            cmbStudy.SelectedItem = chosen;
        }
    }
}
