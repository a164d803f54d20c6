using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        /// <summary>
        /// Joins scrip codes, each followed by the first character of RecordDelimiter, including
        /// the last one. With codes "11" and "22" and delimiter d, the result is "11d22d". An empty
        /// list gives an empty string, and a null list is caught and returns null.
        /// </summary>
        private string GetScripList(List<string> lstScripCode)
        {
            System.Text.StringBuilder request = new System.Text.StringBuilder();
            try
            {
                foreach (string item in lstScripCode)
                {
                    // Only RecordDelimiter[0] is used, so a multi-character delimiter contributes
                    // just its first character.
                    request = request.Append(item).Append(Constants.RecordDelimiter[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetScripList", ex);
                return null;
            }
            return request.ToString();
        }
    }
}
