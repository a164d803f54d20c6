/*
 * Private routines of the AdminReportRep user control that work through shared fields: dy, ah, aa,
 * ak and al. Six routines go through fixed lists of keys. For each key they look up an entry from
 * dy through A.PNB.A and A.ONB.A, then pass it on, either to A.IXB.A with a second value or to
 * A.HXB.A with a running integer. JB and KB apply one ControlTemplate resource to chosen entries.
 * MB reads records from ah and adds one row to aa per record, and C stores three tables per
 * customer code in ak, then for most transaction codes writes ak to a dated file. No routine lets
 * an exception escape.
 */
namespace Pelralix.TradeTiger.AdminReport
{
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Baml2006;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Threading;
    
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// fnFormatGridTemplateSelector
        /// </summary>
        private void DB()
        {
            // Every call rebuilds the lookup from dy with a ZHB.A key and passes the result to
            // A.IXB.A with a second ZHB.A value. All calls share one try, so an exception from any
            // call skips every call after it, and line order decides which entries are still
            // reached.
            try
            {
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4598)), A.ZHB.A(17083));
                // Only one of two alternative entries is handled: the 5762 entry when CustID is
                // true, otherwise the 7970 entry when S2kID is true, and neither when both are
                // false. FB, GB, HB and IB repeat this branch.
                if (A.LQB.A().CustID)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(5762)), A.ZHB.A(16281));
                }
                else
                {
                    if (A.LQB.A().S2kID)
                    {
                        A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7970)), A.ZHB.A(21398));
                    }
                }
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(307)), A.ZHB.A(19619));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(260)), A.ZHB.A(21411));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4937)), A.ZHB.A(21438));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1163)), A.ZHB.A(21459));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4891)), A.ZHB.A(19954));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4920)), A.ZHB.A(21480));
                // Key and second value are the same number here, 1182, unlike the lines around it.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1182)), A.ZHB.A(1182));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1205)), A.ZHB.A(21499));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(740)), A.ZHB.A(21514));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21194)), A.ZHB.A(21541));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21207)), A.ZHB.A(21574));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21224)), A.ZHB.A(21603));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7519)), A.ZHB.A(21630));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1328)), A.ZHB.A(16567));
                // From here on each key is first looked up alone, and A.IXB.A is called only when
                // A.ONB.A gives a non-null result, so these nine entries may be absent without
                // ending the sequence; the lines above have no such check.
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21301)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21301)), A.ZHB.A(21663));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21272)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21272)), A.ZHB.A(21692));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21345)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21345)), A.ZHB.A(21721));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21243)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21243)), A.ZHB.A(21758));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21328)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21328)), A.ZHB.A(21791));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21380)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21380)), A.ZHB.A(21808));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(269)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(269)), A.ZHB.A(21837));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21393)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21393)), A.ZHB.A(21864));
                }
                if (A.ONB.A(A.PNB.A(dy), A.ZHB.A(21185)) != null)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21185)), A.ZHB.A(21885));
                }
            }
            catch (System.Exception ex)
            {
                // The exception goes to A.TTB.A with a null second argument and is not rethrown,
                // so the caller cannot tell that part of the list was skipped.
                A.TTB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// fnFormatGrid
        /// </summary>
        private void EB()
        {
            try
            {
                // The 4581 entry is looked up twice, and both A.ZSB.A and A.GQB.A receive false
                // for it before any A.IXB.A call.
                A.ZSB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4581)), false);
                A.GQB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4581)), false);
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(19167)), A.ZHB.A(19352));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7595)), A.ZHB.A(21912));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7608)), A.ZHB.A(21927));
                // These 4598 and 1328 pairs repeat exactly in DB, GB and IB.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4598)), A.ZHB.A(17083));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1328)), A.ZHB.A(16567));
            }
            catch (System.Exception ex)
            {
                A.TTB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// fnGridClientOrderTrades
        /// </summary>
        private void FB()
        {
            try
            {
                // The integers rise by one in call order, from 0 for key 4581 to 14 for key 7546.
                // 2 is given only through the CustID or S2kID branch, so when both flags are false
                // no entry receives 2 and the sequence jumps from 1 to 3.
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4581)), 0);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4598)), 1);
                if (A.LQB.A().CustID)
                {
                    A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(5762)), 2);
                }
                else
                {
                    if (A.LQB.A().S2kID)
                    {
                        A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7970)), 2);
                    }
                }
                // Keys 21952 through 7546 are the keys GB passes to A.IXB.A, in the same order,
                // apart from 909, which GB does not handle.
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21952)), 3);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21977)), 4);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22006)), 5);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(662)), 6);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22029)), 7);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(689)), 8);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22054)), 9);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22073)), 10);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(885)), 11);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(909)), 12);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22090)), 13);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7546)), 14);
            }
            catch (System.Exception ex)
            {
                A.TTB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// fnGridClientOrderPendings
        /// </summary>
        private void GB()
        {
            try
            {
                // Same opening pairs as DB, except that the S2kID branch pairs 7970 with 16304
                // where DB uses 21398.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4598)), A.ZHB.A(17083));
                if (A.LQB.A().CustID)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(5762)), A.ZHB.A(16281));
                }
                else
                {
                    if (A.LQB.A().S2kID)
                    {
                        A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7970)), A.ZHB.A(16304));
                    }
                }
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21952)), A.ZHB.A(22111));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(21977)), A.ZHB.A(22138));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22006)), A.ZHB.A(22169));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(662)), A.ZHB.A(22196));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22029)), A.ZHB.A(22227));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(689)), A.ZHB.A(22256));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22054)), A.ZHB.A(22289));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22073)), A.ZHB.A(22312));
                // Key 885 is paired with 19449 here, and 909 from FB's list gets no value in this
                // routine.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(885)), A.ZHB.A(19449));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22090)), A.ZHB.A(22331));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7546)), A.ZHB.A(22356));
                // The 1328 and 16567 pair closes the list, as in DB, EB and IB.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1328)), A.ZHB.A(16567));
            }
            catch (System.Exception ex)
            {
                A.TTB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// fnGridScriptwiseOrderTrades
        /// </summary>
        private void HB()
        {
            try
            {
                // Integers 0 to 7 follow call order, with 2 given only through the flag branch as
                // in FB. Keys 7631 to 7721 match those IB handles, in the same order 7631, 7652,
                // 7694, 7669, 7721.
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4581)), 0);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4598)), 1);
                if (A.LQB.A().CustID)
                {
                    A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(5762)), 2);
                }
                else
                {
                    if (A.LQB.A().S2kID)
                    {
                        A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7970)), 2);
                    }
                }
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7631)), 3);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7652)), 4);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7694)), 5);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7669)), 6);
                A.HXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7721)), 7);
            }
            catch (System.Exception ex)
            {
                A.TTB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// fnGridScriptwiseOrderPendings
        /// </summary>
        private void IB()
        {
            try
            {
                // Unlike DB and GB, IB also gives the 4581 entry a value, and that value uses the
                // same number as the key; 7721 below is paired the same way.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4581)), A.ZHB.A(4581));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(4598)), A.ZHB.A(17083));
                if (A.LQB.A().CustID)
                {
                    A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(5762)), A.ZHB.A(16281));
                }
                else
                {
                    if (A.LQB.A().S2kID)
                    {
                        A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7970)), A.ZHB.A(16304));
                    }
                }
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7631)), A.ZHB.A(22375));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7652)), A.ZHB.A(22398));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7694)), A.ZHB.A(22417));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7669)), A.ZHB.A(22446));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(7721)), A.ZHB.A(7721));
                // 22473 is the one key in this list that HB does not number.
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(22473)), A.ZHB.A(20311));
                A.IXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(1328)), A.ZHB.A(16567));
            }
            catch (System.Exception ex)
            {
                A.TTB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// fnGridScriptClick
        /// </summary>
        private void JB()
        {
            try
            {
                // Nothing is done when A.QMB.A(dy) returns 0.
                if (A.QMB.A(dy) != 0)
                {
                    // The resource is fetched from this control by key 22492 and cast with as, so
                    // an object of another type reaches A.MXB.A as null instead of throwing.
                    A.MXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(6546)), A.QNB.B(this, A.ZHB.A(22492)) as System.Windows.Controls.ControlTemplate);
                }
            }
            catch (System.Exception ex)
            {
                // Failures go to A.DIB.A with this control as second argument and a message built
                // from key 22503 and A.GIB.A(ex), unlike the list routines, which pass the
                // exception itself to A.TTB.A.
                A.DIB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, A.ZKB.A(A.ZHB.A(22503), A.GIB.A(ex)));
            }
        }

        /// <summary>
        /// fnGridClientOrderClick
        /// </summary>
        private void KB()
        {
            try
            {
                if (A.QMB.A(dy) != 0)
                {
                    // Key 22492 is looked up again for each of the four entries 312, 6399, 6451
                    // and 6362, so all four receive what that lookup returns; an exception on one
                    // skips those after it.
                    A.MXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(312)), A.QNB.B(this, A.ZHB.A(22492)) as System.Windows.Controls.ControlTemplate);
                    A.MXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(6399)), A.QNB.B(this, A.ZHB.A(22492)) as System.Windows.Controls.ControlTemplate);
                    A.MXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(6451)), A.QNB.B(this, A.ZHB.A(22492)) as System.Windows.Controls.ControlTemplate);
                    A.MXB.A(A.ONB.A(A.PNB.A(dy), A.ZHB.A(6362)), A.QNB.B(this, A.ZHB.A(22492)) as System.Windows.Controls.ControlTemplate);
                }
            }
            catch (System.Exception ex)
            {
                // Reported as in JB, but with message key 22592.
                A.DIB.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, A.ZKB.A(A.ZHB.A(22592), A.GIB.A(ex)));
            }
        }

        /// <summary>
        /// Sub FillInfo()
        /// </summary>
        private void MB()
        {
            try
            {
                System.Data.DataRow[] dtCustomerRecords;
                System.Data.DataRow[] dtClientOrderTrades;
                System.Data.DataRow[] dtClientOrderPendings;
                // The three buffers are created as string[] but typed object[], so every value
                // stored in them, ba and the results of A.WLB.A and A.LJB.A included, must be a
                // string or null at run time, or the assignment throws ArrayTypeMismatchException.
                object[] values1 = new string[8];
                object[] values2 = new string[8];
                object[] values3 = new string[8];
                // zero is passed by reference to every A.DQB.A call, so any change one call makes
                // is seen by the next.
                int zero = 0;
                // The text passed to A.DNB.A is joined by A.ENB.A from five pieces: a fixed
                // prefix, A.DQB.A(ref zero), a second fixed piece, A.DQB.A(ref zero) again and a
                // closing piece. The first two calls end with 4888, the two pending calls below
                // with 9360.
                dtCustomerRecords = A.DNB.A(ah, A.ENB.A(new string[] {
                                A.ZHB.A(23941),
                                A.DQB.A(ref zero),
                                A.ZHB.A(23958),
                                A.DQB.A(ref zero),
                                A.ZHB.A(4888)}));
                dtClientOrderTrades = A.DNB.A(ah, A.ENB.A(new string[] {
                                A.ZHB.A(23983),
                                A.DQB.A(ref zero),
                                A.ZHB.A(24000),
                                A.DQB.A(ref zero),
                                A.ZHB.A(4888)}));
                // Each returned row adds one row to aa through A.YOB.A. Slot 2 holds a fixed value
                // per block (22952 here, 23187 in the second block, 23580 and 3851 in the pending
                // blocks), and slot 7 is always ba. The same array is refilled on each pass, with
                // all eight slots overwritten.
                foreach (System.Data.DataRow dr in dtCustomerRecords)
                {
                    values1[0] = A.WLB.A(dr, A.ZHB.A(4598));
                    values1[1] = A.WLB.A(dr, A.ZHB.A(4581));
                    values1[2] = A.ZHB.A(22952);
                    values1[3] = A.WLB.A(dr, A.ZHB.A(24025));
                    values1[4] = A.WLB.A(dr, A.ZHB.A(24034));
                    values1[5] = A.WLB.A(dr, A.ZHB.A(24043));
                    // Slot 6 alone is passed through A.LJB.A before it is stored.
                    values1[6] = A.LJB.A(A.WLB.A(dr, A.ZHB.A(24058)));
                    values1[7] = ba;
                    System.Data.DataRow workRow = A.YOB.A(A.GJB.A(aa), values1);
                }
                // This loop has no per-row try, so a failing row ends MB through the outer catch
                // and the pending blocks below are not reached.
                foreach (System.Data.DataRow dr in dtClientOrderTrades)
                {
                    values2[0] = A.WLB.A(dr, A.ZHB.A(4598));
                    values2[1] = A.WLB.A(dr, A.ZHB.A(4581));
                    values2[2] = A.ZHB.A(23187);
                    values2[3] = A.WLB.A(dr, A.ZHB.A(24083));
                    values2[4] = A.WLB.A(dr, A.ZHB.A(24092));
                    values2[5] = A.WLB.A(dr, A.ZHB.A(24101));
                    values2[6] = A.LJB.A(A.WLB.A(dr, A.ZHB.A(24116)));
                    values2[7] = ba;
                    System.Data.DataRow workRow = A.YOB.A(A.GJB.A(aa), values2);
                }
                // This block runs only when A.KJB.A returns true for A.VIB.A(ah) with key 24141 or
                // with key 24150; the same two keys supply slots 3 and 4 below.
                if (A.KJB.A(A.VIB.A(ah), A.ZHB.A(24141)) || A.KJB.A(A.VIB.A(ah), A.ZHB.A(24150)))
                {
                    // dtClientOrderPendings is reused by the second pending block, which replaces
                    // its value.
                    dtClientOrderPendings = A.DNB.A(ah, A.ENB.A(new string[] {
                                        A.ZHB.A(24159),
                                        A.DQB.A(ref zero),
                                        A.ZHB.A(24178),
                                        A.DQB.A(ref zero),
                                        A.ZHB.A(9360)}));
                    foreach (System.Data.DataRow dr in dtClientOrderPendings)
                    {
                        // Each row has its own try, so a failing row is reported through L with a
                        // message from key 24255, A.GIB.A, key 6998 and A.FIB.A, and the loop
                        // continues with the next row.
                        try
                        {
                            values3[0] = A.WLB.A(dr, A.ZHB.A(4598));
                            values3[1] = A.WLB.A(dr, A.ZHB.A(4581));
                            values3[2] = A.ZHB.A(23580);
                            values3[3] = A.WLB.A(dr, A.ZHB.A(24141));
                            values3[4] = A.WLB.A(dr, A.ZHB.A(24150));
                            values3[5] = A.WLB.A(dr, A.ZHB.A(24205));
                            values3[6] = A.LJB.A(A.WLB.A(dr, A.ZHB.A(24222)));
                            values3[7] = ba;
                            System.Data.DataRow NewRowTran = A.YOB.A(A.GJB.A(aa), values3);
                        }
                        catch (System.Exception Ex4)
                        {
                            L(A.BJB.A(A.ZHB.A(24255), A.GIB.A(Ex4), A.ZHB.A(6998), A.FIB.A(Ex4)));
                        }
                    }
                }
                // The second pending block has its own test keys, 24364 and 24375, which again
                // feed slots 3 and 4. It runs independently of the first, so both, one or neither
                // block may add rows.
                if (A.KJB.A(A.VIB.A(ah), A.ZHB.A(24364)) || A.KJB.A(A.VIB.A(ah), A.ZHB.A(24375)))
                {
                    dtClientOrderPendings = A.DNB.A(ah, A.ENB.A(new string[] {
                                        A.ZHB.A(24386),
                                        A.DQB.A(ref zero),
                                        A.ZHB.A(24407),
                                        A.DQB.A(ref zero),
                                        A.ZHB.A(9360)}));
                    foreach (System.Data.DataRow dr in dtClientOrderPendings)
                    {
                        try
                        {
                            values3[0] = A.WLB.A(dr, A.ZHB.A(4598));
                            values3[1] = A.WLB.A(dr, A.ZHB.A(4581));
                            values3[2] = A.ZHB.A(3851);
                            values3[3] = A.WLB.A(dr, A.ZHB.A(24364));
                            values3[4] = A.WLB.A(dr, A.ZHB.A(24375));
                            values3[5] = A.WLB.A(dr, A.ZHB.A(24436));
                            values3[6] = A.LJB.A(A.WLB.A(dr, A.ZHB.A(24455)));
                            values3[7] = ba;
                            System.Data.DataRow dr1 = A.YOB.A(A.GJB.A(aa), values3);
                        }
                        catch (System.Exception Ex1)
                        {
                            // Message key 24484 marks failures from this block, apart from 24255
                            // above.
                            L(A.BJB.A(A.ZHB.A(24484), A.GIB.A(Ex1), A.ZHB.A(6998), A.FIB.A(Ex1)));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure outside the per-row tries, the two first loops included, ends MB
                // after being reported through L with key 24593.
                L(A.EIB.A(A.ZHB.A(24593), A.GIB.A(ex), A.FIB.A(ex)));
            }
        }

        /// <summary>
        /// Save To Disk
        /// </summary>
        /// <param name="dtR"></param>
        /// <param name="TranCode"></param>
        private void C(System.Data.DataTable dtR, Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode TranCode)
        {
            try
            {
                // Nothing is stored unless A.DMB.A gives a count above zero for A.GJB.A(dtR) and
                // A.BKB.A returns false for the customer code from apq().
                if (A.DMB.A(A.GJB.A(dtR)) > 0)
                {
                    string sCustomerCode = apq();
                    if (!A.BKB.A(sCustomerCode))
                    {
                        // An entry for the code is added to ak only when A.DRB.A does not report
                        // one. al holds the new object from A.UXB.A only until the three tables
                        // are assigned and is set to null afterwards.
                        if (!A.DRB.A(ak, sCustomerCode))
                        {
                            al = A.UXB.A();
                            A.TXB.A(ak, sCustomerCode, al);
                        }
                        // The three tables are set through three separate A.GSB.A lookups on ak
                        // with the same code; each value is A.FSB.A of dtR, dtReportChild and
                        // dtReportChildTemp in turn.
                        A.GSB.A(ak, sCustomerCode).dtReport = A.FSB.A(dtR);
                        A.GSB.A(ak, sCustomerCode).dtChildBktReport = A.FSB.A(dtReportChild);
                        A.GSB.A(ak, sCustomerCode).dtReportChildTemp = A.FSB.A(dtReportChildTemp);
                        al = null;
                        // The ten listed transaction codes stop after the update of ak, and any
                        // other code also writes ak to disk.
                        switch (TranCode)
                        {
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.OrderAndTradeBook:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.CustomerOrder:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.LowLevelOrderReport:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.OrderBook:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.TradeBook:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.NetPosition:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.CustomerTrade:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.PendingOrder:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.ScripwiseOrder:
                            case Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode.ExecutedOrder:
                                break;
                            default:
                                {
                                    // The folder comes from FoldersPath.Reference through A.PSB.A;
                                    // when A.NOB.A returns false for it, A.MOB.A is called on it
                                    // before any file work.
                                    System.IO.DirectoryInfo dCheckDir = A.OOB.A(A.PSB.A(Pelralix.TradeTiger.Tools.FoldersPath.Reference));
                                    if (!A.NOB.A(dCheckDir))
                                    {
                                        A.MOB.A(dCheckDir);
                                    }
                                    // fDate joins five pieces: three numbers from ExchangeTime
                                    // through A.OSB.A, A.NSB.A and A.MSB.A, each formatted by
                                    // A.LSB.A (7112 for the first two, 8675 for the last), with
                                    // separator 8669 between them. ExchangeTime is passed by
                                    // reference, so these calls may change it.
                                    string[] dateParts = new string[5];
                                    int datePart = A.OSB.A(ref Pelralix.TradeTiger.Global.Constants.ExchangeTime);
                                    dateParts[0] = A.LSB.A(ref datePart, A.ZHB.A(7112));
                                    dateParts[1] = A.ZHB.A(8669);
                                    datePart = A.NSB.A(ref Pelralix.TradeTiger.Global.Constants.ExchangeTime);
                                    dateParts[2] = A.LSB.A(ref datePart, A.ZHB.A(7112));
                                    dateParts[3] = A.ZHB.A(8669);
                                    datePart = A.MSB.A(ref Pelralix.TradeTiger.Global.Constants.ExchangeTime);
                                    dateParts[4] = A.LSB.A(ref datePart, A.ZHB.A(8675));
                                    string fDate = A.ENB.A(dateParts);
                                    // fBaseName joins the folder, A.RRB.A(), separator 8669, the
                                    // customer code, piece 8672, fDate and suffix 8684, so every
                                    // name this routine writes ends with fDate followed by 8684.
                                    string fBaseName = A.ENB.A(new string[] {
                                                A.PSB.A(Pelralix.TradeTiger.Tools.FoldersPath.Reference),
                                                A.RRB.A(),
                                                A.ZHB.A(8669),
                                                sCustomerCode,
                                                A.ZHB.A(8672),
                                                fDate,
                                                A.ZHB.A(8684)});
                                    System.IO.FileInfo[] renameDiles;
                                    renameDiles = A.SXB.A(dCheckDir);
                                    string[] fName;
                                    // Each file in the folder whose name, split at '@', has at
                                    // least two parts and whose second part differs from fDate
                                    // plus 8684 is passed through A.QXB.A to A.HVB.A. Names
                                    // without '@' are left alone, and only the text between the
                                    // first and second '@' is compared.
                                    for (int ind = 0; ind < renameDiles.Length; ind++)
                                    {
                                        fName = A.AKB.A(A.RXB.A(renameDiles[ind]), new char[] { '@' });
                                        if (fName.Length > 1)
                                        {
                                            if (!A.XOB.A(fName[1], A.ZKB.A(fDate, A.ZHB.A(8684))))
                                            {
                                                A.HVB.A(A.QXB.A(renameDiles[ind]));
                                            }
                                        }
                                    }
                                    // The output path is fBaseName plus piece 24692, and
                                    // FileMode.Create replaces any file already at that path.
                                    string path = A.PXB.A(fBaseName, A.ZHB.A(24692));
                                    using (System.IO.Stream stream = A.KSB.A(path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                                    {
                                        // A.OXB.A receives a new object from A.JSB.A, the stream
                                        // and the whole ak collection, not only the current
                                        // customer's entry. The using block disposes the stream
                                        // even if A.HSB.A throws.
                                        A.OXB.A(A.JSB.A(), stream, ak);
                                        A.HSB.A(stream);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, the file steps included, is reported through L with key 24701 and
                // not rethrown, and by then ak may already hold the new tables.
                L(A.EIB.A(A.ZHB.A(24701), A.GIB.A(ex), A.FIB.A(ex)));
            }
        }
    }
}
