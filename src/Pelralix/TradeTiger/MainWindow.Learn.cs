using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The learn entry that a panel header's help button opens (AddLearnIconInHeader puts the entry key in
    /// the button's Tag, and tb_Click hands it on here).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens the learn entry named by key. The program has no learn pages or addresses, so the request is recorded
        /// as a learn-section activity (Source = the entry key) and nothing is opened.
        /// </summary>
        private void tl_Learn_Click(object sender, string key)
        {
            UATLogger.Log(new UATLearnSection { Source = key });
        }
    }
}
