/*
 * Writes a value derived from a tick into gcBulkOrder: UpdateRowPrice reads text from one cell and
 * tests another cell, then chooses one of two formats and one of two tick values and stores the
 * formatted result in a third cell.
 */
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// The four branches cover every pairing: the outer test picks the format, and the tests on
        /// cellText pick which value of the tick is formatted.
        /// </summary>
        private void UpdateRowPrice(Tick tick)
        {
            // cellText is read once here and reused by both branches that test it.
            var cellText = global::A.HXE.A(global::A.SUE.A(global::A.GBF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(352))));

            // Both conditions read the same cell anew, and both must hold.
            if (global::A.FBF.A(global::A.HXE.A(global::A.SUE.A(global::A.GBF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(209)))), global::A.MUE.A(755)) &&
                global::A.FBF.A(global::A.HXE.A(global::A.SUE.A(global::A.GBF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(209)))), global::A.MUE.A(770)))
            {

                // If either test on cellText passes, EBF of the tick is written; otherwise DBF of
                // it is.
                if (global::A.SZE.A(cellText, global::A.MUE.A(2730)) || global::A.UWE.A(cellText, global::A.MUE.A(2737)))
                {
                    global::A.VAF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(264), global::A.CBF.A(global::A.MUE.A(3510), (object) global::A.EBF.A(tick)));

                }
                else
                    global::A.VAF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(264), global::A.CBF.A(global::A.MUE.A(3510), (object) global::A.DBF.A(tick)));

            }
            else if (global::A.SZE.A(cellText, global::A.MUE.A(2730)) || global::A.UWE.A(cellText, global::A.MUE.A(2737)))
                global::A.VAF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(264), global::A.CBF.A(global::A.MUE.A(3527), (object) global::A.EBF.A(tick)));
            else
                global::A.VAF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder), global::A.MUE.A(264), global::A.CBF.A(global::A.MUE.A(3527), (object) global::A.DBF.A(tick)));
            // This runs after every branch, once the cell has been written.
            global::A.TAF.A(gcBulkOrder, global::A.UAF.A(gvBulkOrder));
        }
    }
}
