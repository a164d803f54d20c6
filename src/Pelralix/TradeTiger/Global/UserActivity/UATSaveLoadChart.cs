/*
 * Records a chart save or load action, with the caller choosing the transaction code. ToString
 * writes the four fields in declaration order, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATSaveLoadChart : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string ChartInvokFrom;
        public string FileName;
        
        #endregion Fields

        #region Constructor

        public UATSaveLoadChart(int TransactionCode) : base()
        {
            this.TranCode = TransactionCode;
        }

        /// <summary>
        /// Leaves TranCode as the UATHeader constructor assigned it, so the caller must set the
        /// code itself.
        /// </summary>
        public UATSaveLoadChart() : base()
        {
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Example: E1, S1, invoking chart "C" and file "a.cht" give "E1|S1|C|a.cht|".
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ChartInvokFrom).Append("|").Append(FileName).Append("|");
            return SB.ToString();
        }

        #endregion Constructor
    }
}
