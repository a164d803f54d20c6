using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {

        public void mnuGraph_DateRange_Click(object sender, EventArgs e)
        {
            try
            {
                DateRangeSelection DateRangeShow = this.CreateDateRangeSelection();
                DialogResult result = DateRangeShow.ShowDialog();
                // Data is reloaded only when the dialog confirmed through isOk, not from the
                // DialogResult value.
                if (DateRangeShow.isOk)
                {
                    graphData.ReqSetTime(this.GetStartTime());
                    // The index is one less than the number of days. For example, 30 days gives
                    // index 29.
                    graphData.ReqSetOHLCPIdx(this.GetNoOfDays() - 1);
                    this.GetOHLC();
                    this.IsModifyStudy = true;
                    this.DrawDataOnChart();
                    this.Refresh();
                }
                // The dialog is disposed whether or not it was confirmed.
                DateRangeShow.Dispose();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Error in DateRange: " + Convert.ToString(ex));
            }
        }
}
}
