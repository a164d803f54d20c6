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
    public partial class UCRelativeStrength
    {
        private void getChartScripCode5YR(string indexCode, string chartScripCode)
        {
            try
            {
                if (indexCode.Length > 0)
                {
                    if (chartScripCode != null)
                    {
                        if (chartScripCode.Length > 0 && OnInvokeGraph != null)
                        {
                            OnInvokeGraph(this, indexCode, chartScripCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(string.Empty, ex);
            }
        }
    }
}
