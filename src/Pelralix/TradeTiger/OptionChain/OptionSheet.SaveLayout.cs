using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Globalization;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using System.Threading;


namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        public void SaveLayout(string layoutPath)
        {
            try
            {
                //prepare object to be saved
                OptionChainInfo obj = new OptionChainInfo();
                obj.ExchangeName = fe.Expiry;
                obj.SelectedIndex = fe.SelectedIndex;
                obj.CurrentStrikeIndex = gj;

                // Stored as IsTotalVisible so the total-row switch can be restored.
                if (gm)
                {
                    obj.IsTotalVisible = true;
                }
               else
                {
                    obj.IsTotalVisible = false;
                }

                string folder = Path.Combine(layoutPath, Constants.Layout_Folder);

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                // The chain settings and the grid layout are written to two files in the same
                // folder; only the call grid saves its layout.
                Serializer.Serialize(obj, Path.Combine(folder, Constants.OPTIONCHAIN_FILENAME));

               grdOptionChain.SaveLayoutToXml(Path.Combine(folder, Constants.OPTIONCHAIN_GRIDLAYOUT_FILENAME));
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, Constants.common_exception_text + ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
