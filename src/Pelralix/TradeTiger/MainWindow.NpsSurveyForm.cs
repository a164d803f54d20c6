using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the ribbon handlers (MainWindow.rbtNPS_Click, mnuFibFan_Click, OnBrowserLoaded and the others) read.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The modal browser window of the NPS survey: the survey page (the link GetNpsSurveyInfo returns) in the
        /// program's browser host, built as the brokerage browser is (Utility.OpenActiveXControl,
        /// ModelDependency.ConstructBrowserWindow); null when no browser host can be made. The caller sizes, places
        /// and shows it.
        /// </summary>
        private BrowserWindow OpenNpsSurveyForm(string surveyCode)
        {
            BrowserOptions options = new BrowserOptions();
            options.Url = surveyCode;
            WebBrowserHelper browser = Utility.OpenActiveXControl(this, options);
            if (browser == null)
                return null;
            return ModelDependency.ConstructBrowserWindow(browser, options);
        }
    }
}
