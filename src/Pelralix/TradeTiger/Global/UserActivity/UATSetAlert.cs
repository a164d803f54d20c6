/*
 * Records an alert being set from a chart, with the constructor fixing the transaction code to
 * 10823. ToString writes the exchange, scrip, invoking chart and tool type, each followed by a
 * pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATSetAlert : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string ChartInvokFrom;
        public Constants.ToolType ToolType;
        
        #endregion Fields

        #region Constructor

        public UATSetAlert()
            : base()
        {
            this.TranCode = 10823;
        }
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // ToolType is appended through its ToString, so the text for it depends on the
            // Constants.ToolType type.
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ChartInvokFrom).Append("|")
                .Append(ToolType).Append("|");
            return SB.ToString();
        }

        #endregion Constructor
    }

}
