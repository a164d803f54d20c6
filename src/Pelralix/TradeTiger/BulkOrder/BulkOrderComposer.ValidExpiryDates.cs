using Pelralix.TradeTiger.Global;
using System;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The good-till date range that the order grids' cell checks (gvBulkOrder_CellValueChanged,
    /// gvData_CellValueChanged) read.
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Returns the range of good-till dates a user may pick, from tomorrow's midnight on
        /// exchange time through EQMYGTDMaxDays days in total. For example, with exchange day the
        /// 10th of a 30-day month and EQMYGTDMaxDays of 30, the range is the 11th to the 9th of the
        /// next month. Both ends are null if building the range throws.
        /// </summary>
        private Tuple<DateTime?, DateTime?> GetValidExpiryDates()
        {
            DateTime exchTime, today;
            try
            {
                exchTime = DateTime.MinValue;
                // Only the date part of the exchange clock is kept, so the time of day on the
                // exchange never shifts the range.
                today = new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day);//local

                DateTime tomorrow = today.AddDays(1);

                //creating datetime object for midnight

                exchTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
                // The upper bound subtracts one because the first allowed day, tomorrow, counts as
                // one of the EQMYGTDMaxDays.
                return Tuple.Create((DateTime?)exchTime, (DateTime?)exchTime.AddDays(Constants.EQMYGTDMaxDays - 1));
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Publish("GetValidExpiryDates", exc.Message + " : " + exc.StackTrace);
            }
            return Tuple.Create((DateTime?)null, (DateTime?)null);
        }
    }
}
