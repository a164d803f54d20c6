using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using DevExpress.Xpf.Editors.Settings;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView : UserControl
    {
        /// <summary>
        /// This method use to process the condition after minutes are reached to respective OI counter
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="ltp"></param>
        public void setAIOFilterBasedOnLtp(string scripCode, float ltp)
        {
            try
            {
                UpdateAIOforScrip(scripCode, ltp, fy);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("setAIOFilterBasedOnLtp - setAIOFilterBasedOnLtp - Error in updating CPR condtions after 5 mins are reached : " + ex));
            }
        }
    }
}
