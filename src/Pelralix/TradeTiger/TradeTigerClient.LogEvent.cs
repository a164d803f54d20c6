/*
 * Passes log messages received by the client's handler on to the logger, without recording which
 * object sent them.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region Handling Links

        /// <summary>
        /// The sender is unused, and the message text goes to the logger unchanged.
        /// </summary>
        private void OnLogEvent(object sender, string message)
        {
            // The logger is fetched on every call rather than kept in a field.
            Logger.Logger.GetLoggerInstance().LogEvents(message);
        }

        #endregion Handling Links
    }
}
