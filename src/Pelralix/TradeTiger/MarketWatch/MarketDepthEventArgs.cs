using System;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Carries the scrip a market watch row or linked chart stands for: its exchange name (ScripName)
    /// and its token.
    /// </summary>
    public class MarketDepthEventArgs : EventArgs
    {
        public MarketDepthEventArgs(string scripName, string token, bool isNew)
        {
            ScripName = scripName;
            Token = token;
            IsNew = isNew;
        }

        public string ScripName { get; set; }

        public string Token { get; set; }

        public bool IsNew { get; set; }

        /// <summary>The exchange, under the name the chart and depth launchers read it by.</summary>
        public string Exchange { get { return ScripName; } set { ScripName = value; } }

        public string Symbol { get; set; }

        public bool IsDoubleClick { get; set; }

        /// <summary>Whether the click landed on the row's best-five area.</summary>
        public bool IsBest5Clicked { get; set; }
    }
}
