/*
 * Decides whether an order in this control may go ahead on limit-price grounds, returning true to
 * allow it and false to stop it. The method reads values from the control through UCEB.A(this) and
 * from the field ar. It only tests further when the first check of FIEB's value against zero
 * passes and the order type is LIMIT. Buy and sell orders run the same steps on different ar
 * values and split again on whether the product type is NORMAL. In some paths a dialog's result
 * then chooses between returning true and passing cg or ch to SFEB.A before returning false.
 */
using A;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Commodity;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;

namespace Pelralix.TradeTiger.Order
{
    using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    public partial class OrderControlNew : UserControl, INotifyPropertyChanged, global::System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Every path that leaves the switch by break, and any side other than BUY or SELL, reaches
        /// the final return true, so only the dialog branches and the catch can report false.
        /// </summary>
        private bool IsLimitPriceWithinRange()
        {
            try
            {
                if (PJEB.A(FIEB.A(UCEB.A(this)), decimal.Zero))
                {
                    if (AZDB.A(UCEB.A(this)) == OrderType.LIMIT)
                    {
                        switch (DZDB.A(UCEB.A(this)))
                        {
                            case Pelralix.TradeTiger.Global.BuySellType.BUY:
                                {
                                    // When the ar value passes this test against zero, the buy
                                    // order is allowed with no range check, so the steps below
                                    // only run when it fails.
                                    if (AEEB.A(VTEB.A(ar), decimal.Zero))
                                    {
                                        return true;
                                    }
                                    // Both figures come from the same ar value: first one built
                                    // from 10m, that value and 100m, then num from the value and
                                    // that figure.
                                    decimal tENPERCENT = SDEB.A(MQDB.A(10m, VTEB.A(ar)), 100m);
                                    decimal num = MJEB.A(VTEB.A(ar), tENPERCENT);
                                    if (EEEB.A(UCEB.A(this)) == ProductType.NORMAL)
                                    {
                                        // A break leaves the switch and lands on the final return
                                        // true, so failing either of these two tests allows the
                                        // order without a dialog.
                                        if (!WKEB.A(num, FIEB.A(UCEB.A(this))))
                                        {
                                            break;
                                        }
                                        if (!AEEB.A(NJEB.A(UCEB.A(this)), decimal.Zero))
                                        {
                                            break;
                                        }
                                        // In the NORMAL branch the dialog result alone settles the
                                        // outcome: a match with YesNo allows the order, and
                                        // anything else hands cg to SFEB.A and blocks it.
                                        if (MFEB.A(HODB.A(16521), HODB.A(3997), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.YesNo)
                                        {
                                            return true;
                                        }
                                        SFEB.A(cg);
                                        return false;
                                    }
                                    else
                                    {
                                        // Outside NORMAL the order is blocked only when the NJEB
                                        // test and the YesNo match both hold; then ch, not cg,
                                        // goes to SFEB.A.
                                        if (WKEB.A(num, FIEB.A(UCEB.A(this))))
                                        {
                                            if (AEEB.A(NJEB.A(UCEB.A(this)), decimal.Zero) && MFEB.A(HODB.A(16685), HODB.A(3997), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.YesNo)
                                            {
                                                SFEB.A(ch);
                                                return false;
                                            }
                                            return true;
                                        }
                                        break;
                                    }
                                }
                            // Mirrors the buy case step for step, with UTEB and FKEB in place of
                            // VTEB and MJEB, PJEB in place of WKEB for the num test, its own
                            // dialog text in the NORMAL branch and the buy case's text in the
                            // other.
                            case Pelralix.TradeTiger.Global.BuySellType.SELL:
                                {
                                    if (AEEB.A(UTEB.A(ar), decimal.Zero))
                                    {
                                        return true;
                                    }
                                    decimal tENPERCENT = SDEB.A(MQDB.A(10m, UTEB.A(ar)), 100m);
                                    decimal num = FKEB.A(UTEB.A(ar), tENPERCENT);
                                    if (EEEB.A(UCEB.A(this)) == ProductType.NORMAL)
                                    {
                                        if (!PJEB.A(num, FIEB.A(UCEB.A(this))))
                                        {
                                            break;
                                        }
                                        if (!AEEB.A(NJEB.A(UCEB.A(this)), decimal.Zero))
                                        {
                                            break;
                                        }
                                        if (MFEB.A(HODB.A(16762), HODB.A(3997), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.YesNo)
                                        {
                                            return true;
                                        }
                                        SFEB.A(cg);
                                        return false;
                                    }
                                    else
                                    {
                                        if (PJEB.A(num, FIEB.A(UCEB.A(this))))
                                        {
                                            if (AEEB.A(NJEB.A(UCEB.A(this)), decimal.Zero) && MFEB.A(HODB.A(16685), HODB.A(3997), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.MessageBoxResult.YesNo)
                                            {
                                                SFEB.A(ch);
                                                return false;
                                            }
                                            return true;
                                        }
                                        break;
                                    }
                                }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception passes GeneralEvents.Reference, a looked-up text and a text built
                // from the exception to MODB.A, and then blocks the order by returning false.
                MODB.A(GeneralEvents.Reference, HODB.A(16924), KWDB.A(PODB.A(ex), HODB.A(489), OODB.A(ex)));
                return false;
            }
        }
    }
}
