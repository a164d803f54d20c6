/*
 * Records a drawing tool being deleted, with the caller choosing the transaction code. ToString
 * writes exchange, scrip and tool type, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATToolDelete : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public Constants.ToolType ToolType;
        
        #endregion Fields

        #region Constructor

        public UATToolDelete(int TransactionCode)
            : base()
        {
            this.TranCode = TransactionCode;
        }

        /// <summary>
        /// Leaves TranCode at the base constructor's value, so callers must assign the code
        /// themselves.
        /// </summary>
        public UATToolDelete()
            : base()
        {
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // ToolType is written through its ToString, so the third position holds that type's
            // text; null strings still leave their pipe.
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ToolType).Append("|");
            return SB.ToString();
        }

        #endregion Constructor
    }

}
