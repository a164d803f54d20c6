using System;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Shows the client's pop-up messages (TradeTigerClient's report and graph refresh errors) in the program's message box.
    /// </summary>
    internal sealed class MessageDispatcher
    {
        /// <summary>The one dispatcher the client uses.</summary>
        internal static readonly MessageDispatcher Instance = new MessageDispatcher();

        /// <summary>Shows the message (an exception's text when one is given) in the program's message box.</summary>
        internal void ShowPopupMessage(object message)
        {
            TradeTigerMessageBox.Show(Convert.ToString(message));
        }
    }
}
