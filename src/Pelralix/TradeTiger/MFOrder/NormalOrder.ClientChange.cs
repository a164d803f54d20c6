namespace Pelralix.TradeTiger.MFOrder
{
    public partial class NormalOrder
    {
        /// <summary>
        /// Clears what the order screen holds for the previous client when another client is chosen
        /// (MainWindow.cmbPBClientList_KeyDown); the screen holds no client values, so there is nothing to clear.
        /// </summary>
        public void ResetValuesOnCustomerSelectionChange()
        {
        }
    }
}
