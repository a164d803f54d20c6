/*
 * Records a drawing tool being added, with the constructor fixing the transaction code to 10803.
 * ToString writes exchange, scrip and tool type, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Text;
    using Pelralix.TradeTiger.Global.UAT;

    public class UATToolAdded : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string ToolType;

        #endregion Fields

        #region Constructor

        public UATToolAdded()
            : base()
        {
            this.TranCode = 10803;
        }
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // ToolType is a string here, so a null value writes nothing and yields "E1|S1||".
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(ToolType).Append("|");
            return SB.ToString();
        }

        #endregion Constructor
    }

}
