/*
 * A WPF user control with no logic beyond loading its XAML layout; a failure while loading is
 * logged with its stack trace instead of propagating to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    using Logger = Pelralix.TradeTiger.Global.IPLogger;

    /// <summary>
    /// Interaction logic for CURRPopUpIndices.xaml
    /// </summary>
    public partial class CURRPopUpIndices : UserControl
    {
        public CURRPopUpIndices()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                Logger.LogRollingData(Global.GeneralEvents.Reference,this,ex.StackTrace);
            }
        }
    }
}
