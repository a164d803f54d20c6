/*
 * Predicates that match a condition item by name against the current selection, one item at a
 * time. The first two compare a ConditionCollection's name with er's SelectedValue, and the rest
 * compare a ConditionSet's name with the name of ep's SelectedItem. Each call reads the selection
 * afresh, so the result follows whatever is selected at that moment.
 */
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
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        private bool ValidateIsGreaterthanOpLoadedUseClosingData(ConditionCollection item)
        {

            // Both sides are trimmed, so " RSI " matches "RSI".
            return Convert.ToString(item.Name).Trim() == Convert.ToString(er.SelectedValue).Trim();

        }
        private bool IndicatorsNameBinding(ConditionCollection item)
        {

            return Convert.ToString(item.Name).Trim() == Convert.ToString(er.SelectedValue).Trim();
        }
        private bool ValidateIsGreaterthanOpLoaded1(ConditionSet item)
        {
            // The cast requires ep's SelectedItem to be a ConditionSet; with nothing selected,
            // reading Name fails.
            return Convert.ToString(item.Name).Trim() == Convert.ToString(((ConditionSet)ep.SelectedItem).Name).Trim();
        }
        private bool ValidateIsGreaterthanOpLoadedUseClosingData1(ConditionSet item)
        {
            return Convert.ToString(item.Name).Trim() == Convert.ToString(((ConditionSet)ep.SelectedItem).Name).Trim();

        }
        private bool IndicatorsNameBinding1(ConditionSet item)
        {

            // Unlike the trimmed predicates above, this comparison is exact, so " RSI " does not
            // match "RSI".
            return Convert.ToString(item.Name) == Convert.ToString(((ConditionSet)ep.SelectedItem).Name);
        }
        private bool IndicatorsNameBindingLeftOP1(ConditionSet item)
        {

            return Convert.ToString(item.Name) == Convert.ToString(((ConditionSet)ep.SelectedItem).Name);
        }
        private bool IndicatorsNameBindingRightOP1(ConditionSet item)
        {
            return Convert.ToString(item.Name) == Convert.ToString(((ConditionSet)ep.SelectedItem).Name);

        }

    }
}
