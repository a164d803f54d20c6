/*
 * Sets up the report shown by this control: one method picks layout steps (and, for one layout, a
 * column sort), and the other picks which fields receive sum totals. The summary method turns the
 * index read from bv into a report key, maps that key to a group value, then adds one Sum summary
 * per field of that group through AddTotalSum. Both methods read the segment string through the
 * same LJB/XJB chain and test it against the same three values, so a change to that test belongs
 * in both places. Any exception in either method is caught and passed to L rather than propagated.
 */
using A;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Windows;
using System.Windows.Controls;
namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Adds one total summary to the collection returned by CQB.A(dy). BQB.A builds it from
        /// SummaryItemType.Sum and the given field name, and AQB.A then applies the fixed string
        /// ZHB.A(7322) to it.
        /// </summary>
        private void AddTotalSum(string fieldName)
        {
            AQB.A(BQB.A(CQB.A(this.dy), SummaryItemType.Sum, fieldName), ZHB.A(7322));
        }

        private void ApplyTotalSummaries()
        {
            try
            {
                // A QMB.A result of zero or one leaves the existing summaries untouched, because
                // the method returns before the EQB.A call below.
                if (QMB.A(this.dy) <= 1)
                {
                    return;
                }
                // EQB.A runs on the same collection that AddTotalSum adds to, once per call and
                // before any field is added.
                EQB.A(CQB.A(this.dy));
                // Stays empty when the report key is null or matches none of the seven tests
                // below.
                string summaryGroup = string.Empty;
                int reportIndex = JLB.A(this.bv);
                // The index read from bv is passed by reference to DQB.A, which yields the key
                // tested below. ConfigureReportGrid switches on the same JLB.A(bv) value.
                string reportKey = DQB.A(ref reportIndex);
                if (reportKey != null)
                {
                    if (RJB.A(reportKey, ZHB.A(4908)))
                    {
                        summaryGroup = ZHB.A(7112);
                    }
                    else if (RJB.A(reportKey, ZHB.A(7094)))
                    {
                        // This is the same three-value segment test that sets segmentKind to 1 in
                        // ConfigureReportGrid. A match picks ZHB.A(7117); anything else, including
                        // a null segment, picks ZHB.A(7122).
                        string segment = LJB.A(XJB.A(this.bx));
                        if (segment != null && (RJB.A(segment, ZHB.A(1222)) || RJB.A(segment, ZHB.A(1237)) || RJB.A(segment, ZHB.A(1244))))
                        {
                            summaryGroup = ZHB.A(7117);
                        }
                        else
                        {
                            summaryGroup = ZHB.A(7122);
                        }
                    }
                    else if (RJB.A(reportKey, ZHB.A(7097)))
                    {
                        summaryGroup = ZHB.A(7127);
                    }
                    else if (RJB.A(reportKey, ZHB.A(7100)))
                    {
                        summaryGroup = ZHB.A(7132);
                    }
                    else if (RJB.A(reportKey, ZHB.A(7103)))
                    {
                        summaryGroup = ZHB.A(7137);
                    }
                    else if (RJB.A(reportKey, ZHB.A(7106)))
                    {
                        summaryGroup = ZHB.A(7142);
                    }
                    else if (RJB.A(reportKey, ZHB.A(7109)))
                    {
                        summaryGroup = ZHB.A(7147);
                    }
                }
                if (summaryGroup == null)
                {
                    return;
                }
                // Each branch accepts the group value assigned above plus several alternative
                // values, and adds Sum totals for a fixed set of fields. Only the first matching
                // branch runs, and a value that matches none of them adds nothing.
                if (RJB.A(summaryGroup, ZHB.A(7117)) || RJB.A(summaryGroup, ZHB.A(7177)) || RJB.A(summaryGroup, ZHB.A(7182)))
                {
                    this.AddTotalSum(ZHB.A(892));
                    this.AddTotalSum(ZHB.A(7331));
                    this.AddTotalSum(ZHB.A(7356));
                    this.AddTotalSum(ZHB.A(7379));
                }
                else if (RJB.A(summaryGroup, ZHB.A(7122)) || RJB.A(summaryGroup, ZHB.A(7187)) || RJB.A(summaryGroup, ZHB.A(7192)))
                {
                    this.AddTotalSum(ZHB.A(885));
                    this.AddTotalSum(ZHB.A(962));
                    this.AddTotalSum(ZHB.A(7390));
                    this.AddTotalSum(ZHB.A(7417));
                    this.AddTotalSum(ZHB.A(7448));
                    this.AddTotalSum(ZHB.A(7485));
                    this.AddTotalSum(ZHB.A(7502));
                }
                else if (RJB.A(summaryGroup, ZHB.A(7127)) || RJB.A(summaryGroup, ZHB.A(7197)) || RJB.A(summaryGroup, ZHB.A(7202))
                    || RJB.A(summaryGroup, ZHB.A(7207)) || RJB.A(summaryGroup, ZHB.A(7212)) || RJB.A(summaryGroup, ZHB.A(7217)))
                {
                    this.AddTotalSum(ZHB.A(4920));
                    this.AddTotalSum(ZHB.A(7519));
                    this.AddTotalSum(ZHB.A(1163));
                    this.AddTotalSum(ZHB.A(1182));
                }
                else if (RJB.A(summaryGroup, ZHB.A(7132)) || RJB.A(summaryGroup, ZHB.A(7222)) || RJB.A(summaryGroup, ZHB.A(7227))
                    || RJB.A(summaryGroup, ZHB.A(7232)) || RJB.A(summaryGroup, ZHB.A(7237)) || RJB.A(summaryGroup, ZHB.A(7242)))
                {
                    // apt() decides which of two field pairs gets totals for this group.
                    if (this.apt())
                    {
                        this.AddTotalSum(ZHB.A(468));
                        this.AddTotalSum(ZHB.A(718));
                    }
                    else
                    {
                        this.AddTotalSum(ZHB.A(6532));
                        this.AddTotalSum(ZHB.A(6592));
                    }
                }
                else if (RJB.A(summaryGroup, ZHB.A(7137)) || RJB.A(summaryGroup, ZHB.A(7247)) || RJB.A(summaryGroup, ZHB.A(7252))
                    || RJB.A(summaryGroup, ZHB.A(7257)) || RJB.A(summaryGroup, ZHB.A(7262)) || RJB.A(summaryGroup, ZHB.A(7267)))
                {
                    this.AddTotalSum(ZHB.A(7546));
                }
                else if (RJB.A(summaryGroup, ZHB.A(7142)) || RJB.A(summaryGroup, ZHB.A(7272)) || RJB.A(summaryGroup, ZHB.A(7277))
                    || RJB.A(summaryGroup, ZHB.A(7282)) || RJB.A(summaryGroup, ZHB.A(7287)) || RJB.A(summaryGroup, ZHB.A(7292)))
                {
                    this.AddTotalSum(ZHB.A(7563));
                    this.AddTotalSum(ZHB.A(7578));
                    this.AddTotalSum(ZHB.A(7595));
                    this.AddTotalSum(ZHB.A(7608));
                }
                else if (RJB.A(summaryGroup, ZHB.A(7147)) || RJB.A(summaryGroup, ZHB.A(7297)) || RJB.A(summaryGroup, ZHB.A(7302))
                    || RJB.A(summaryGroup, ZHB.A(7307)) || RJB.A(summaryGroup, ZHB.A(7312)) || RJB.A(summaryGroup, ZHB.A(7317)))
                {
                    this.AddTotalSum(ZHB.A(7631));
                    this.AddTotalSum(ZHB.A(7652));
                    this.AddTotalSum(ZHB.A(7669));
                    this.AddTotalSum(ZHB.A(7694));
                    this.AddTotalSum(ZHB.A(7721));
                }
            }
            catch (Exception ex)
            {
                // The message passed to L combines the ZHB.A(7736) text with GIB.A and FIB.A of
                // the exception. A failure part-way through keeps whatever summaries were already
                // added.
                this.L(EIB.A(ZHB.A(7736), GIB.A(ex), FIB.A(ex)));
            }
        }

        private void ConfigureReportGrid()
        {
            try
            {
                // segmentKind is 0 when the segment is null or unmatched, 1 for the first
                // three-value set and 3 for the six-value set. The value 2 is never assigned, so
                // the <= 2 tests below separate 3 from every other case.
                int segmentKind = 0;
                string text = LJB.A(XJB.A(this.bx));
                if (text != null)
                {
                    if (RJB.A(text, ZHB.A(1222)) || RJB.A(text, ZHB.A(1237)) || RJB.A(text, ZHB.A(1244)))
                    {
                        segmentKind = 1;
                    }
                    else if (RJB.A(text, ZHB.A(1251)) || RJB.A(text, ZHB.A(4174)) || RJB.A(text, ZHB.A(4185))
                        || RJB.A(text, ZHB.A(1262)) || RJB.A(text, ZHB.A(4215)) || RJB.A(text, ZHB.A(4200)))
                    {
                        segmentKind = 3;
                    }
                }
                // Index values 0 to 3 each choose a layout; any other value changes nothing.
                switch (JLB.A(this.bv))
                {
                    case 0:
                        this.C(this.aa);
                        this.D(this.aa);
                        this.F(this.aa);
                        this.G(this.aa);
                        // For example, a segment in the first set gives segmentKind 1, so this
                        // branch runs C with ZHB.A(4598) and then H. Only the six-value set
                        // reaches the else.
                        if (segmentKind <= 2)
                        {
                            this.C(this.aa, ZHB.A(4598));
                            this.H(this.aa);
                        }
                        else
                        {
                            this.C(this.aa, ZHB.A(7815));
                        }
                        break;
                    case 1:
                        this.D(this.aa);
                        if (segmentKind <= 2)
                        {
                            this.E(this.aa);
                            this.C(this.aa, ZHB.A(5221));
                        }
                        else
                        {
                            // Sorts the item that ONB.A returns for key ZHB.A(7832) in ascending
                            // order, before F and C run for this layout.
                            FQB.A(ONB.A(PNB.A(this.dy), ZHB.A(7832)), ColumnSortOrder.Ascending);
                            this.F(this.aa);
                            this.C(this.aa, ZHB.A(7849));
                        }
                        break;
                    case 2:
                        this.F(this.aa);
                        this.C(this.aa, ZHB.A(4598));
                        this.L();
                        this.M();
                        break;
                    case 3:
                        this.F(this.aa);
                        this.N();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Reports the error the same way as ApplyTotalSummaries, with its own message
                // text. Steps that ran before the exception stay applied.
                this.L(EIB.A(ZHB.A(7860), GIB.A(ex), FIB.A(ex)));
            }
        }
    }
}
