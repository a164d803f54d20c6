using System;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>The chart's date range (mnuGraph_DateRange_Click): the dialog it shows and the range it asks the data for.</summary>
    public partial class GraphContainer
    {
        /// <summary>The date range dialog the chart showed last.</summary>
        private DateRangeSelection dateRangeSelection;

        /// <summary>Set when the chart's studies are to be worked out again on the next drawing.</summary>
        public bool IsModifyStudy { get; set; }

        /// <summary>Makes the date range dialog of this chart.</summary>
        private DateRangeSelection CreateDateRangeSelection()
        {
            return dateRangeSelection = new DateRangeSelection();
        }

        /// <summary>The first day the date range dialog chose.</summary>
        private DateTime GetStartTime()
        {
            return dateRangeSelection.StartDate;
        }

        /// <summary>The number of days the date range dialog chose, both ends counted.</summary>
        private int GetNoOfDays()
        {
            return (dateRangeSelection.EndDate - dateRangeSelection.StartDate).Days + 1;
        }

        /// <summary>Asks the chart's data for the days of the range set (the OHLC index is one less than the days).</summary>
        private void GetOHLC()
        {
            GraphKey.NoofDays = graphData.OHLCPIdx + 1;
        }

        /// <summary>Draws the chart's data again.</summary>
        private void DrawDataOnChart()
        {
            Invalidate();
        }
    }

    /// <summary>The request the chart's data is read for: its start time and OHLC index.</summary>
    public partial class GraphDataHolder
    {
        public DateTime ReqTime { get; private set; }
        public int OHLCPIdx { get; private set; }

        /// <summary>Sets the start time the data is asked from.</summary>
        public void ReqSetTime(DateTime startTime)
        {
            ReqTime = startTime;
        }

        /// <summary>Sets the OHLC index (days less one) the data is asked for.</summary>
        public void ReqSetOHLCPIdx(int ohlcIdx)
        {
            OHLCPIdx = ohlcIdx;
        }
    }

    /// <summary>The dialog the chart's date range is chosen in: a start and an end date; OK sets isOk and closes it.</summary>
    public class DateRangeSelection : Form
    {
        private readonly DateTimePicker dtpStart = new DateTimePicker { Left = 10, Top = 10 };
        private readonly DateTimePicker dtpEnd = new DateTimePicker { Left = 10, Top = 40 };
        private readonly Button btnOk = new Button { Text = "OK", Left = 10, Top = 75 };

        public bool isOk;

        public DateTime StartDate { get { return dtpStart.Value.Date; } }
        public DateTime EndDate { get { return dtpEnd.Value.Date; } }

        public DateRangeSelection()
        {
            Text = "Date Range";
            dtpStart.Value = DateTime.Today.AddDays(-29);
            Controls.AddRange(new Control[] { dtpStart, dtpEnd, btnOk });
            AcceptButton = btnOk;
            btnOk.Click += (sender, e) => { isOk = true; DialogResult = DialogResult.OK; Close(); };
        }
    }
}
