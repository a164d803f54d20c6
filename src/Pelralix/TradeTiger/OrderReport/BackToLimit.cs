/*
 * Implements IExecute as a holder for one report DataRow, exposed through Data and kept in the
 * data field, which starts as null.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System.Data;
    using Global;

    public class BackToLimit : IExecute
    {
        private DataRow data = null;

        /// <summary>
        /// Returns BackToLimitSpread even when ReportInvoker stores the instance under another key.
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.BackToLimitSpread;
            }
        }

        public DataRow Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }

        public void Execute()
        {
        }
    }
}
