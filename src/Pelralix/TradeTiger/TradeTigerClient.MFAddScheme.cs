using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFAddScrip;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Built once. A failure during construction or handler wiring is logged, and
        /// MFAddScripWindow may then stay null.
        /// </summary>
        public void InitializeMFAddScripWindow()
        {
            try
            {
                if (MFAddScripWindow == null)
                {
                    MFAddScripWindow = new MFAddScripControl();
                    MFAddScripWindow.SchemesAdding += new MFAddScripControl.OnSchemesAdding(MainWindow.Reference.MFAddScripControl_OnSchemesAddingHandler);
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.LogException(ex);
            }
        }
    }
}
