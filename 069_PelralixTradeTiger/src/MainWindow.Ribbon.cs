using System;
using System.Diagnostics;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's handlers in MainWindow.17.xaml.cs read that no piece declares, written from their calls.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The Ignite buy and sell items' order when the new order control is off: the older control's order window
        /// for the order trade type (OTC, OTAOTC).
        /// </summary>
        private void CallPlaceOrder(Constants.OrderTradeType orderTradeType)
        {
            OpenOrderWinNew(false, ordType: orderTradeType);
        }

        /// <summary>Opens a file (a sample plan or blank template) in the program Windows gives it; a failure is logged.</summary>
        private void OpenExeFile(string filePath)
        {
            try
            {
                Process.Start(filePath);
            }
            catch (Exception ex)
            {
                TTLogger.Log("OpenExeFile " + filePath + " : " + ExceptionUtility.FormatException(ex));
            }
        }
    }

    /// <summary>The user settings' action names the ribbon reads; no file gives their text, so each is valued by its own name.</summary>
    internal static class Resource_UserSettings
    {
        internal const string useraction_UserSettingOpen_ShortCuts_param = "useraction_UserSettingOpen_ShortCuts_param";
    }

    /// <summary>
    /// The names of the sample plan and blank template files that the Tools ribbon opens from the Samples and Templates
    /// folders; no file gives them, so each is valued by its own name.
    /// </summary>
    internal static class Resource_Exe
    {
        internal const string RBSamplePlansFilename = "RBSamplePlansFilename";
        internal const string RBBlankTemplatesFileName = "RBBlankTemplatesFileName";
    }
}
