/*
 * Declares three delegate types nested in the GraphBaseContainer partial class, fixing the handler
 * signatures that callbacks for scrip changes and report-window opening must match.
 */
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Data;
using System.Timers;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
using Pelralix.TradeTiger.Ignite.Model;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        #region Graph Events and delegates

        /// <summary>
        /// Handlers receive both the previous and the new GraphKey, plus the GraphContainer
        /// involved.
        /// </summary>
        public delegate void OnChangeScripForChartBookHandler(GraphKey oldgk, GraphKey newgk, GraphContainer gc);
        /// <summary>
        /// Follows the sender-first pattern, but takes a GraphKey instead of EventArgs.
        /// </summary>
        public delegate void OnChangeScripForIgniteHandler(object sender, GraphKey gk);
        /// <summary>
        /// All four identifiers arrive as plain strings.
        /// </summary>
        public delegate void OnATCReportWindowOpenHandler(string exchange, string ScripCode, string ChannelCode, string StrategyCallId);
        #endregion

    }
}
