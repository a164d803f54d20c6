namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy
    {
        /// <summary>
        /// Puts a study in the study box (cmbIndexList) so that the form opens on it; the modify-study form calls it
        /// with the study it picked.
        /// </summary>
        public void addStudyBox1(string studyName)
        {
            cmbIndexList.Text = studyName;
        }

        /// <summary>
        /// Draws the form again after studies were removed from the chart.
        /// </summary>
        public void RefreshStudyList()
        {
            Refresh();
        }
    }
}
