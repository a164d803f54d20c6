using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger.IgniteScanner
{
    // Members of ScannerConditionDetWnd of another version: nothing calls, names or wires them, and they read another
    // version's scan model (ConditionCollection.ScanName/ScanType, Study.Type, the fields cmbNewLeftOp, cmbNewRightOp,
    // txtScanName, str). The predicates that the window's obfuscated members pass are declared with the window's built members.
    public partial class ScannerConditionDetWnd : UserControl
    {
        private bool ValidateIsGreaterthanOpLoaded(ConditionCollection item)
        {
            // Convert.ToString turns null into an empty string, so an item with no ScanName
            // matches when nothing is selected in CmbScanName.
            return Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedValue).Trim();
        }
        private bool ValidateIsGreaterthanOpLoadedisabled(ConditionCollection item)
        {

            return Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedValue).Trim();

        }
        private bool ValidateIsGreaterthanOpLoadedWithIndiFilter(ConditionCollection item)
        {

            // An item must match the selected trade type first; otherwise it is rejected whatever
            // its names are.
            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {
                // Passes when either ScanName or Name equals the typed scan name, with ScanName
                // checked first.
                if (!(Convert.ToString(item.ScanName).Trim() == Convert.ToString(txtScanName.Text).Trim()))
                {
                    return (Convert.ToString(item.Name).Trim() == Convert.ToString(txtScanName.Text).Trim());
                }
                else
                {
                    return true;
                }

            }
            else
            {
                return false;
            }

        }
        private bool ValidateIsGreaterthanOpLoaded1(ConditionCollection item)
        {

            // Matches on ScanName or Name against the typed text regardless of trade type.
            if ((Convert.ToString(item.ScanName).Trim() == Convert.ToString(txtScanName.Text).Trim()) || (Convert.ToString(item.Name).Trim() == Convert.ToString(txtScanName.Text).Trim()))
            {
                // Only items whose ScanType is exactly empty pass; a null ScanType throws here
                // rather than being treated as empty.
                return item.ScanType.Equals("");

            }
            else
            {
                return false;
            }

        }
        private bool OperatorsNameBindingLeftOp4(ConditionCollection item)
        {

            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {
                if (!(Convert.ToString(item.ScanName).Trim() == Convert.ToString(txtScanName.Text).Trim()))
                {
                    return (Convert.ToString(item.Name).Trim() == Convert.ToString(txtScanName.Text).Trim());
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        private bool ValidateIsGreaterthanOpLoaded2(ConditionCollection item)
        {

            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {
                // Concatenating with "" leaves the comparison unchanged; only ScanName is checked
                // here, not Name.
                return (Convert.ToString(item.ScanName).Trim() == "" + Convert.ToString(txtScanName.Text).Trim());

            }
            else
            {
                return false;
            }

        }
        private bool ValidateIsGreaterthanOpLoaded4(ConditionCollection item)
        {

            if ((Convert.ToString(item.ScanName).Trim() == Convert.ToString(txtScanName.Text).Trim()) || (Convert.ToString(item.Name).Trim() == Convert.ToString(txtScanName.Text).Trim()))
            {
                return item.ScanType.Equals("");

            }
            else
            {
                return false;
            }

        }
        private bool ValidateIsGreaterthanOpLoaded3(ConditionCollection item)
        {
            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {

                return (Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedValue).Trim());
            }
            else
            {
                return false;
            }

        }
        private bool OperatorsNameBindingLeftOp5(ConditionCollection item)
        {

            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {
                // Only ScanName is checked against the selected scan, not Name.
                return (Convert.ToString(item.ScanName).Trim() == "" + Convert.ToString(CmbScanName.SelectedValue).Trim());
            }
            else
            {
                return false;
            }
        }
        private bool OperatorsNameBinding(ConditionCollection item)
        {
            return Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedValue).Trim();
        }
        private bool OperatorsNameBindingLeftOp3A(ConditionCollection item)
        {

            // Uses SelectedItem.ToString(), which throws when no scan is selected, unlike the
            // SelectedValue variants, which give an empty string.
            if (!(Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedItem.ToString()).Trim()))
            {
                return (Convert.ToString(item.Name).Trim() == Convert.ToString(CmbScanName.SelectedItem.ToString()).Trim());
            }
            else
            {
                return true;
            }
        }
        private bool IndicatorsNameBindingLeftOP(Study item)
        {
            // No Trim here, so a Type with surrounding spaces will not match the selected value.
            return item.Type == Convert.ToString(cmbNewLeftOp.SelectedValue);


        }
        private bool IndicatorsNameBindingRightOP(Study item)
        {

            return item.Type == Convert.ToString(cmbNewRightOp.SelectedValue);

        }
        private bool OperatorsNameBindingRightOp1(Study item)
        {
            // Throws when cmbNewLeftOp has no selection or the selection is not a Study.
            return item.Type == ((Study)cmbNewLeftOp.SelectedItem).Type;
        }
        private bool OperatorsNameBindingRightOp2(Study item)
        {
            // Throws when cmbNewRightOp has no selection or the selection is not a Study.
            return item.Type == ((Study)cmbNewRightOp.SelectedItem).Type;
        }
        private bool OperatorsNameBindingRightOp(ConditionCollection item)
        {
            // Same null-selection rule as above: throws when CmbScanName has nothing selected.
            return Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedItem.ToString()).Trim();
        }
        private bool OperatorsNameBindingRightOp(Study item)
        {
            return item.Type == Convert.ToString(cmbNewRightOp.SelectedValue);
        }
        private bool OperatorsNameBindingLeftOp2(ConditionCollection item)
        {

            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {
                if (!(Convert.ToString(item.ScanName).Trim() == Convert.ToString(CmbScanName.SelectedValue).Trim()))
                {
                    return (Convert.ToString(item.Name).Trim() == Convert.ToString(CmbScanName.SelectedValue).Trim());
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        private bool IndicatorsTypeBinding(Study item)
        {
            // Matches studies whose Type equals the current value of str; a null str matches a
            // null or empty Type.
            return Convert.ToString(item.Type) == Convert.ToString(str);
        }
        private bool IndicatorsTypeBinding1(Study item)
        {
            return Convert.ToString(item.Type) == Convert.ToString(str);
        }
        private bool OperatorsNameBindingLeftOp3(ConditionCollection item)
        {

            if (Convert.ToString(item.TradeType).Trim() == Convert.ToString(cmbTradeTyp.SelectedValue).Trim())
            {
                if (!(Convert.ToString(item.ScanName).Trim() == Convert.ToString(txtScanName.Text).Trim()))
                {
                    return (Convert.ToString(item.Name).Trim() == Convert.ToString(txtScanName.Text).Trim());
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        private bool OperatorsNameBindingLeftOpValAndInd(ConditionCollection item)
        {

            // No trade-type check, so items of any trade type pass when ScanName or Name equals
            // the typed text.
            if (!(Convert.ToString(item.ScanName).Trim() == Convert.ToString(txtScanName.Text).Trim()))
            {
                return (Convert.ToString(item.Name).Trim() == Convert.ToString(txtScanName.Text).Trim());

            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Equality ignores case and compares only Type, so Studies differing only in the case of
        /// Type count as duplicates.
        /// </summary>
        class IndicatorsNameBindingDupliated<A> : IEqualityComparer<Study>
        {

            public bool Equals(Study x, Study y)
            {

                // A null Type on both sides compares equal; a null x or y throws here.
                if (String.Compare(x.Type, y.Type, true) != 0)
                    return false;
                return true;
            }
            public int GetHashCode(Study obj)
            {
                // Every Study hashes to the same bucket, so a hashed lookup sees all items as
                // possible matches and falls back to Equals; any real hash must fold case the same
                // way Equals does.
                return 0;
            }
        }
    }
}
