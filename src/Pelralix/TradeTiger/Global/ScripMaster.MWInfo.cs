namespace Pelralix.TradeTiger.Global
{
    public abstract partial class ScripMaster
    {
        /// <summary>
        /// The scrip's id in the company-info link (MainWindow.CompanyInfoMethod): its scrip code, the id by which
        /// every request of the program names a scrip.
        /// </summary>
        public string ID
        {
            get { return ScripCode; }
        }
    }
}
