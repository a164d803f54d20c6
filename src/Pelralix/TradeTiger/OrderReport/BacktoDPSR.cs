/*
 * Implements IExecute for the BackToDPSR option and carries one report DataRow through Data; the
 * row stays null until a caller sets it.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System.Data;
    using Global;

    public class BacktoDPSR : IExecute
    {
        private DataRow data = null;

        /// <summary>
        /// A constant, so it names the option this class serves rather than any state.
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.BackToDPSR;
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
