namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew
    {
        /// <summary>
        /// Starts the settings with no study row selected: the selected row and its caption are "-1", as the fields
        /// start (the constructor calls it before the tabs are set up).
        /// </summary>
        private void GetStkRowlst()
        {
            stkRowObj = "-1";
            stkRowObjCaption = "-1";
        }
    }
}
