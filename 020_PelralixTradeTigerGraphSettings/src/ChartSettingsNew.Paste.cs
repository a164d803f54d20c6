using System;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    // Members of ChartSettingsNew moved unchanged out of ChartSettingsNew.cs (still out), so the
    // pieces that name them find them in the build.
    public partial class ChartSettingsNew
    {
        /// <summary>
        /// Cancelling the paste command blocks pasted text, so input can only come through the key
        /// filters.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            try
            {
                e.CancelCommand();
                e.Handled = true;

            }
            catch (Exception Expp)
            {
                LogManager.Log(GeneralEvents.Reference, this, Expp.ToString());
            }
        }
    }
}
