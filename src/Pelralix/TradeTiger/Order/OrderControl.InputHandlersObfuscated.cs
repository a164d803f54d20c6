using A;
using Pelralix.TradeTiger.Global;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Keys = System.Windows.Forms.Keys;
using MessageBoxes = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// Fills a default trigger price for the chosen exchange each time the field gains focus,
        /// so any value the user typed before is replaced on re-entry. Unknown exchanges, a null
        /// exchange and an empty scrip leave the field as it is.
        /// </summary>
        private void txtTrigPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                PVEB.A(jj);
                // hy is set from the quantity on focus and cleared to 0 in LostFocus, so it is
                // only non-zero while the trigger field has focus.
                hy = RDEB.A(QUEB.A(je));
                string exchange = UODB.A(WJEB.A(cmbExchange));
                if (exchange != null)
                {
                    if (EPDB.A(exchange, HODB.A(37216)))
                    {
                        if (!ASDB.A(STEB.A(ja)))
                        {
                            // A scrip that is not in the master gives null and the field is left
                            // unchanged, so typing a scrip that is not listed does not raise an
                            // error.
                            CashScripMaster cashScripMaster = (CashScripMaster)FYDB.A(HODB.A(184), XYDB.A(HODB.A(184), STEB.A(ja)));
                            if (cashScripMaster != null)
                            {
                                XXEB.A(jj, IWEB.A(cashScripMaster));
                            }
                        }
                    }
                    else if (EPDB.A(exchange, HODB.A(37223)))
                    {
                        if (!ASDB.A(STEB.A(ja)))
                        {
                            CashScripMaster cashScripMaster = (CashScripMaster)FYDB.A(HODB.A(74), XYDB.A(HODB.A(74), STEB.A(ja)));
                            if (cashScripMaster != null)
                            {
                                XXEB.A(jj, IWEB.A(cashScripMaster));
                            }
                        }
                    }
                    else if (EPDB.A(exchange, HODB.A(2582)))
                    {
                        // Both of these exchanges fall back to a fixed tick of 0.05 and do not
                        // look up the scrip, so the default does not change with the instrument.
                        double tickSize = 0.05;
                        XXEB.A(jj, NQDB.A(KCFB.A(ref tickSize)));
                    }
                    else if (EPDB.A(exchange, HODB.A(779)))
                    {
                        double tickSize = 0.05;
                        XXEB.A(jj, NQDB.A(KCFB.A(ref tickSize)));
                    }
                    else if (EPDB.A(exchange, HODB.A(37230)))
                    {
                        if (!ASDB.A(STEB.A(ja)))
                        {
                            CommScripMaster commScripMaster = (CommScripMaster)FYDB.A(HODB.A(1957), XYDB.A(HODB.A(1957), STEB.A(ja)));
                            if (commScripMaster != null)
                            {
                                // Commodity masters put the factor 100m into the price, while cash
                                // masters use their value directly; the two branches are not
                                // interchangeable.
                                XXEB.A(jj, SDEB.A(NQDB.A(EWEB.A(commScripMaster)), 100m));
                            }
                        }
                    }
                    else if (EPDB.A(exchange, HODB.A(37237)))
                    {
                        if (!ASDB.A(STEB.A(ja)))
                        {
                            CommScripMaster commScripMaster = (CommScripMaster)FYDB.A(HODB.A(2593), XYDB.A(HODB.A(2593), STEB.A(ja)));
                            if (commScripMaster != null)
                            {
                                XXEB.A(jj, SDEB.A(NQDB.A(EWEB.A(commScripMaster)), 100m));
                            }
                        }
                    }
                    else if (EPDB.A(exchange, HODB.A(2273)))
                    {
                        if (!ASDB.A(STEB.A(ja)))
                        {
                            // Unlike the other branches, the currency lookup result is kept in the
                            // field currencyScripMaster, so a later failed lookup leaves it null for any code that
                            // reads currencyScripMaster afterwards.
                            currencyScripMaster = (CurrencyScripMaster)FYDB.A(HODB.A(2288), XYDB.A(HODB.A(2288), STEB.A(ja)));
                            if (currencyScripMaster != null)
                            {
                                // Currency prices use a factor of 10000m, a hundred times the
                                // commodity factor.
                                XXEB.A(jj, SDEB.A(NQDB.A(UVEB.A(currencyScripMaster)), 10000m));
                            }
                        }
                    }
                    else if (EPDB.A(exchange, HODB.A(1664)))
                    {
                        if (!ASDB.A(STEB.A(ja)))
                        {
                            currencyScripMaster = (CurrencyScripMaster)FYDB.A(HODB.A(1679), XYDB.A(HODB.A(1679), STEB.A(ja)));
                            if (currencyScripMaster != null)
                            {
                                XXEB.A(jj, SDEB.A(NQDB.A(UVEB.A(currencyScripMaster)), 10000m));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45200), UODB.A(ex)));
            }
        }

        /// <summary>
        /// Drops are refused unless the dragged data passes this format test, so pasted text cannot
        /// skip the field's input filtering.
        /// </summary>
        private void txtTrigPrice_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!CYEB.A(HODB.A(29526), UODB.A(DYEB.A(EYEB.A(e), HODB.A(29539)))))
            {
                FFEB.A(e, false);
            }
        }

        private void txtTrigPrice_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                B(STEB.A(jj), jj);
                if (GFEB.A(e) != Key.Tab)
                {
                    // Recalculation happens only for orders opened to Modify or Resubmit; new
                    // orders keep whatever the user typed. Tab is excluded so that moving through
                    // the fields does not recalculate.
                    if (FPDB.A(gw) == Constants.NewOrderStatus.Modify || FPDB.A(gw) == Constants.NewOrderStatus.Resubmit)
                    {
                        // When the order carries the marker compared here, only X runs; W is
                        // skipped, so for these orders the step W does is never reapplied on key
                        // release.
                        if (!ASDB.A(HPFB.A(gw)) && EPDB.A(HPFB.A(gw), HODB.A(44942)))
                        {
                            X();
                            return;
                        }
                        W();
                        X();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45265), UODB.A(ex)));
            }
        }

        private void txtTrigPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                string exchange = UODB.A(SOFB.A(cmbExchange));
                // The tick check on leaving the field runs only for these three exchanges; the
                // commodity and currency exchanges are not checked here.
                if (exchange != null && (EPDB.A(exchange, HODB.A(37216)) || EPDB.A(exchange, HODB.A(37223)) || EPDB.A(exchange, HODB.A(2582))))
                {
                    decimal price = QUEB.A(jj);
                    decimal increment = GPFB.A(jj);
                    D(price, NQDB.A(CSEB.A(ref increment)));
                }
                hy = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, NODB.A(HODB.A(45324), PODB.A(ex), HODB.A(489), OODB.A(ex)));
            }
        }

        private void cmbPBCustID_KeyDown(object sender, KeyEventArgs e)
        {
            BHEB.A(cmbPBCustID, e, false);
            if (AHEB.A(e))
            {
                // The WPF key name is parsed into a Windows Forms Keys value, so this only works
                // for keys whose names exist in both enums; any other name makes the parse throw.
                Keys pressedKey = (Keys)GZDB.A(typeof(Keys), GFEB.A(e).ToString());
                ZGEB.A(GeneralEvents.Reference, this, pressedKey);
            }
        }

        /// <summary>
        /// Plus and minus are swallowed so the checkbox does not pass them on as value steps, in
        /// line with HandlePlusMinusKey.
        /// </summary>
        private void chkSAM_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (GFEB.A(e))
            {
                case Key.Subtract:
                case Key.Add:
                case Key.OemPlus:
                case Key.OemMinus:
                    FFEB.A(e, true);
                    break;
            }
        }

        private void chkSAM_Checked(object sender, RoutedEventArgs e)
        {
            IPFB.A(jo, JPFB.A());
        }

        private void chkSAM_Unchecked(object sender, RoutedEventArgs e)
        {
            IPFB.A(jo, KPFB.A());
        }

        private void txtMDep_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DB(LPDB.A(gw), VUDB.A(gw));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45405), UODB.A(ex)));
            }
        }

        private void mkMKT_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // hu set makes this a no-op; the keyboard path in mkMKT_PreviewKeyDown does not
                // test hu, so Space still opens the depth view.
                if (hu)
                {
                    return;
                }
                DB(LPDB.A(gw), VUDB.A(gw));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45462), UODB.A(ex)));
            }
        }

        private void mkMKT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GFEB.A(e) == Key.Space)
                {
                    DB(LPDB.A(gw), VUDB.A(gw));
                }
                else if (GFEB.A(e) == Key.Return)
                {
                    // Return is swallowed here so that pressing Enter on this button does not also
                    // trigger the panel-wide Enter handling.
                    FFEB.A(e, true);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45507), UODB.A(ex)));
            }
        }

        private void mkPreLod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The lock check comes before anything else, so a locked terminal never opens the
                // preload view or shows the warning.
                if (Constants.IsTerminalLocked)
                {
                    return;
                }
                if (hu)
                {
                    return;
                }
                // User type HT cannot preload and only sees a warning. The click path also calls
                // LPFB.A and the Space path does not, so the two routes differ in that step.
                if (UTDB.A() != Constants.UserType.HT)
                {
                    MPFB.A(this, this, HGEB.A(string.Empty, string.Empty, HODB.A(3857)));
                    LPFB.A(this);
                    UFEB.A(GeneralEvents.Reference, this, HODB.A(3857), true);
                }
                else
                {
                    MFEB.A(HODB.A(45570), HODB.A(3997), MessageBoxes.MessageBoxButton.OK, MessageBoxes.MessageBoxIcon.Warning, MessageBoxes.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, NODB.A(HODB.A(45687), PODB.A(ex), HODB.A(489), OODB.A(ex)));
            }
        }

        public void SetData()
        {
            try
            {
                NPFB.A(JOFB.A(this));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45758), UODB.A(ex)));
            }
        }

        private void mkPreLod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GFEB.A(e) == Key.Space)
                {
                    if (Constants.IsTerminalLocked)
                    {
                        return;
                    }
                    if (UTDB.A() != Constants.UserType.HT)
                    {
                        MPFB.A(this, this, HGEB.A(string.Empty, string.Empty, HODB.A(3857)));
                        UFEB.A(GeneralEvents.Reference, this, HODB.A(3857), true);
                    }
                    else
                    {
                        MFEB.A(HODB.A(45570), HODB.A(3997), MessageBoxes.MessageBoxButton.OK, MessageBoxes.MessageBoxIcon.Warning, MessageBoxes.SetButtonFocus.None);
                    }
                }
                else if (GFEB.A(e) == Key.Return)
                {
                    FFEB.A(e, true);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, NODB.A(HODB.A(45795), PODB.A(ex), HODB.A(489), OODB.A(ex)));
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GFEB.A(e) == Key.Return)
                {
                    // While any of these three inputs reports the state tested here, Enter only
                    // resets the price and trigger fields and returns, so no order action or event
                    // suppression happens for that keystroke.
                    if (WFEB.A(ja) || WFEB.A(jb) || WFEB.A(jc))
                    {
                        DOEB.A(jg, HODB.A(159));
                        DOEB.A(jj, HODB.A(159));
                        return;
                    }
                    // For these two exchanges the action that Enter runs when ju fails its check
                    // needs TTEB.A(jl) to equal exactly 1; the other exchanges below accept any
                    // nonzero value.
                    if (EPDB.A(UODB.A(WJEB.A(cmbExchange)), HODB.A(2582)) || EPDB.A(UODB.A(WJEB.A(cmbExchange)), HODB.A(779)))
                    {
                        if (UZDB.A(STEB.A(jb), HODB.A(8597)) > 0 || UZDB.A(STEB.A(jb), HODB.A(8606)) > 0 || UZDB.A(STEB.A(jb), HODB.A(8615)) > 0 || UZDB.A(STEB.A(jb), HODB.A(8624)) > 0 || UZDB.A(STEB.A(jc), HODB.A(8597)) > 0 || UZDB.A(STEB.A(jc), HODB.A(8606)) > 0 || UZDB.A(STEB.A(jc), HODB.A(8615)) > 0 || UZDB.A(STEB.A(jc), HODB.A(8624)) > 0)
                        {
                            // The price field must not start with either character checked here
                            // while the quantity fields hold any of the four checked markers; on
                            // failure a warning is shown, focus returns to the price box and the
                            // Enter handling stops before any submit or modify action runs.
                            if (DRDB.A(ERDB.A(FRDB.A(STEB.A(jg))), HODB.A(146)) == 0 || DRDB.A(ERDB.A(FRDB.A(STEB.A(jg))), HODB.A(159)) == 0)
                            {
                                MFEB.A(HODB.A(15035), HODB.A(28998), MessageBoxes.MessageBoxButton.OK, MessageBoxes.MessageBoxIcon.Warning, MessageBoxes.SetButtonFocus.None);
                                SFEB.A(jg);
                                return;
                            }
                        }
                        if (!OHEB.A(ju))
                        {
                            QPFB.A(this, null, null);
                        }
                        else if (TTEB.A(jl) == 1)
                        {
                            PPFB.A(this, null, null);
                        }
                    }
                    else
                    {
                        // Outside those two exchanges a scrip input in this state ends Enter
                        // handling at once, before either order action is tried.
                        if (WFEB.A(ja))
                        {
                            return;
                        }
                        if (!OHEB.A(ju))
                        {
                            QPFB.A(this, null, null);
                        }
                        else if (TTEB.A(jl) != 0)
                        {
                            PPFB.A(this, null, null);
                        }
                    }
                    // Enter is marked handled only after the order action has run, and only when
                    // the scrip input fails this check, so in other states the key still reaches
                    // the focused control.
                    if (!OPFB.A(ja))
                    {
                        FFEB.A(e, true);
                    }
                }
                if (GFEB.A(e) == Key.Escape)
                {
                    UFEB.A(GeneralEvents.Reference, this, HODB.A(3486), false);
                }
                // Modifier checks compare for exact equality, so a combination such as Alt+Shift
                // matches none of these cases.
                switch (TFEB.A())
                {
                    case ModifierKeys.Alt:
                        switch (LFEB.A(e))
                        {
                            case Key.S:
                                SFEB.A(ja);
                                break;
                            case Key.E:
                                SFEB.A(cmbExchange);
                                break;
                            case Key.Q:
                                SFEB.A(je);
                                break;
                            case Key.P:
                                SFEB.A(jg);
                                break;
                            case Key.T:
                                SFEB.A(jj);
                                break;
                            case Key.C:
                                SFEB.A(cmbPBCustID);
                                break;
                        }
                        break;
                    case ModifierKeys.Control:
                        // Key.System is what WPF reports for keys pressed with Alt, so these
                        // branches skip key reports that arrive in that form.
                        if (LFEB.A(e) != Key.System)
                        {
                            // These branches stop when either the exchange box or iz fails this
                            // check; the None case then swallows step and function keys instead of
                            // returning.
                            if (!HFEB.A(cmbExchange) || !HFEB.A(iz))
                            {
                                return;
                            }
                            if (GFEB.A(e) == Key.E)
                            {
                                FFEB.A(e, true);
                            }
                        }
                        break;
                    case ModifierKeys.Shift:
                        if (LFEB.A(e) != Key.System)
                        {
                            if (!HFEB.A(cmbExchange) || !HFEB.A(iz))
                            {
                                return;
                            }
                            if (GFEB.A(e) == Key.F1)
                            {
                                // Shift+F1 and Shift+F2 set iz to 0 or 1, and both set jn to 1.
                                DOFB.A(iz, 0);
                                DOFB.A(jn, 1);
                            }
                            if (GFEB.A(e) == Key.F2)
                            {
                                DOFB.A(iz, 1);
                                DOFB.A(jn, 1);
                            }
                        }
                        break;
                    case ModifierKeys.None:
                        if (LFEB.A(e) != Key.System)
                        {
                            if (!HFEB.A(cmbExchange) || !HFEB.A(iz))
                            {
                                switch (GFEB.A(e))
                                {
                                    case Key.Add:
                                    case Key.Subtract:
                                    case Key.F1:
                                    case Key.F2:
                                    case Key.OemMinus:
                                    case Key.OemPlus:
                                        FFEB.A(e, true);
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, KWDB.A(HODB.A(45878), PODB.A(ex), OODB.A(ex)));
            }
        }

        /// <summary>
        /// Digits 1 to 3 with one of six exact modifier sets raise a request naming that set along
        /// with the digit. The chains are separate, so each keystroke is checked against every set,
        /// but exact equality means at most one matches.
        /// </summary>
        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (GFEB.A(e) == Key.D1)
                {
                    if (TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        RPFB.A(this, HODB.A(29089), 1);
                    }
                }
                else if (GFEB.A(e) == Key.D2)
                {
                    if (TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        RPFB.A(this, HODB.A(29089), 2);
                    }
                }
                else if (GFEB.A(e) == Key.D3 && TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift))
                {
                    RPFB.A(this, HODB.A(29089), 3);
                }
                if (GFEB.A(e) == Key.D1)
                {
                    if (TFEB.A() == (ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        RPFB.A(this, HODB.A(29124), 1);
                    }
                }
                else if (GFEB.A(e) == Key.D2)
                {
                    if (TFEB.A() == (ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        RPFB.A(this, HODB.A(29124), 2);
                    }
                }
                else if (GFEB.A(e) == Key.D3 && TFEB.A() == (ModifierKeys.Control | ModifierKeys.Shift))
                {
                    RPFB.A(this, HODB.A(29124), 3);
                }
                if (GFEB.A(e) == Key.D1)
                {
                    if (TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Control))
                    {
                        RPFB.A(this, HODB.A(29151), 1);
                    }
                }
                else if (GFEB.A(e) == Key.D2)
                {
                    if (TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Control))
                    {
                        RPFB.A(this, HODB.A(29151), 2);
                    }
                }
                else if (GFEB.A(e) == Key.D3 && TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Control))
                {
                    RPFB.A(this, HODB.A(29151), 3);
                }
                if (GFEB.A(e) == Key.D1)
                {
                    if (TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        RPFB.A(this, HODB.A(29174), 1);
                    }
                }
                else if (GFEB.A(e) == Key.D2)
                {
                    if (TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        RPFB.A(this, HODB.A(29174), 2);
                    }
                }
                else if (GFEB.A(e) == Key.D3 && TFEB.A() == (ModifierKeys.Alt | ModifierKeys.Shift))
                {
                    RPFB.A(this, HODB.A(29174), 3);
                }
                if (GFEB.A(e) == Key.D1)
                {
                    if (TFEB.A() == ModifierKeys.Control)
                    {
                        RPFB.A(this, HODB.A(29193), 1);
                    }
                }
                else if (GFEB.A(e) == Key.D2)
                {
                    if (TFEB.A() == ModifierKeys.Control)
                    {
                        RPFB.A(this, HODB.A(29193), 2);
                    }
                }
                else if (GFEB.A(e) == Key.D3 && TFEB.A() == ModifierKeys.Control)
                {
                    RPFB.A(this, HODB.A(29193), 3);
                }
                if (GFEB.A(e) == Key.D1)
                {
                    if (TFEB.A() == ModifierKeys.Shift)
                    {
                        RPFB.A(this, HODB.A(29208), 1);
                    }
                }
                else if (GFEB.A(e) == Key.D2)
                {
                    if (TFEB.A() == ModifierKeys.Shift)
                    {
                        RPFB.A(this, HODB.A(29208), 2);
                    }
                }
                else if (GFEB.A(e) == Key.D3 && TFEB.A() == ModifierKeys.Shift)
                {
                    RPFB.A(this, HODB.A(29208), 3);
                }
                // This runs after the shortcut checks, and plus and minus are swallowed last so
                // that they never change the numeric value.
                D(e);
                OrderControl.HandlePlusMinusKey(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(45973), UODB.A(ex)));
            }
        }

        /// <summary>
        /// Static because it only marks the event handled and uses no instance state.
        /// </summary>
        private static void HandlePlusMinusKey(KeyEventArgs e)
        {
            switch (GFEB.A(e))
            {
                case Key.Subtract:
                case Key.Add:
                case Key.OemPlus:
                case Key.OemMinus:
                    FFEB.A(e, true);
                    break;
            }
        }

        private void cmbLookUpEditScrip_GotFocus(object sender, RoutedEventArgs e)
        {
            PVEB.A(ja);
        }

        private void cmbLookUpEditScrip_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (KTEB.A(ja) == null)
                {
                    return;
                }
                if (ASDB.A(STEB.A(ja)))
                {
                    return;
                }
                // Later steps run only if the scrip passes this check against the order's data, so
                // an unmatched entry leaves the form unchanged.
                if (!QVDB.A(RSDB.A(gw), STEB.A(ja)))
                {
                    return;
                }
                // Characters named in the array are trimmed from the text before the scrip is
                // re-applied, so stray spaces do not break the lookup.
                DOEB.A(ja, SPFB.A(STEB.A(ja), new char[]
                {
                    ' '
                }));
                R();
                V();
                // jq is reset to 0 before the scrip is pushed into gw, after R and V have run.
                DOFB.A(jq, 0);
                RBEB.A(gw, STEB.A(ja));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, QODB.A(HODB.A(46038), UODB.A(ex)));
            }
        }

        private void cmbLookUpEditScrip_KeyDown(object sender, KeyEventArgs e)
        {
            D(e);
        }
    }
}
