/*
 * Records a study being opened from a chart, with the caller choosing the transaction code.
 * ToString writes exchange, scrip and invoking chart, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATStudyOpen : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string ChartInvokFrom;
        
        #endregion Fields

        #region Constructor

        public UATStudyOpen(int TransactionCode) : base()
        {
            this.TranCode = TransactionCode;
        }

        /// <summary>
        /// Leaves TranCode unchanged from the base constructor, so the caller must assign it.
        /// </summary>
        public UATStudyOpen() : base()
        {
        }
       
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            // Example: E1, S1 and invoking chart "C" give "E1|S1|C|".
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ChartInvokFrom).Append("|");
            return SB.ToString();
        }
        #endregion Constructor
    }

}
