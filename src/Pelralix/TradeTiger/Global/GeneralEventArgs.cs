using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// An error the chart's study window reports (frmStudy.stiBAdd_Click): the place, the error's message, a
    /// separator and its stack, joined into one message.
    /// </summary>
    public class GeneralEventArgs : EventArgs
    {
        public GeneralEventArgs(string place, string message, string separator, string stackTrace)
        {
            Message = string.Concat(place, message, separator, stackTrace);
        }

        public string Message { get; private set; }
    }
}
