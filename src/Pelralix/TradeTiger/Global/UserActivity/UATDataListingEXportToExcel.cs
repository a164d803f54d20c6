/*
 * Records a data-listing export, with the constructor fixing the transaction code to 10817.
 * ToString writes the four fields in declaration order, each followed by a pipe.
 */
namespace Pelralix.TradeTiger.Global.UserActivity
{
    using Pelralix.TradeTiger.Global.UAT;
    using System.Text;

    public class UATDataListingEXportToExcel : UATHeader
    {
        #region Fields

        public string Exchange;
        public string ScripName;
        public string FileName;
        public bool IsExportToExcel;

        #endregion Fields

        #region Constructor

        public UATDataListingEXportToExcel()
            : base()
        {
            this.TranCode = 10817;
        }
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // The bool is written as "True" or "False", so exporting file "f.xlsx" for E1/S1 gives
            // "E1|S1|f.xlsx|True|".
            SB.Append(Exchange).Append("|").Append(ScripName).Append("|").Append(FileName).Append("|")
                .Append(IsExportToExcel).Append("|");
            return SB.ToString();
        }

        #endregion Constructor
    }

}
