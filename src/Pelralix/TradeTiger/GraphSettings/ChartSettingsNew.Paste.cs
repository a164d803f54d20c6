using System;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    // The paste filter of ChartSettingsNew's text boxes, which its constructor hooks (DataObject.AddPastingHandler).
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
