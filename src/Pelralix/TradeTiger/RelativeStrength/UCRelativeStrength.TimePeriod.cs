using DevExpress.Xpf.Charts;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength : UserControl
    {



        private void LoadComboBoxTimePeriod()
        {
            try
            {
                cmbTimePeriod.ItemsSource = null;
                source = new List<string>();
                if (source.Count == 0)
                {
                    source.Add("1 Week");
                    source.Add("2 Week");
                    source.Add("3 Week");
                    source.Add("4 Week");
                    source.Add("5 Week");
                    source.Add("6 Week");
                    source.Add("7 Week");
                    source.Add("8 Week");
                    source.Add("9 Week");
                }
                cmbTimePeriod.ItemsSource = source;
                cmbTimePeriod.SelectedItem = "1 Week";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(this, "(LoadComboBoxTimePeriod) Handled in UCRelativeStrength -> " + ex.Message + "\n" + ex.StackTrace);
            }
        }
        private bool IsSelective(string exchange)
        {
            var noIndex = (from e in cmbOptionIndexCodesList
                           select e.IndexCode);
            return !noIndex.Contains(exchange);
        }
        private void SetPeriodTimeVisibility()
        {
            GetDayData();
        }


    }
}
