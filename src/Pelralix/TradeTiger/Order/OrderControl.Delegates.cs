/*
 * Declares the nested delegate types that set the callback signatures for OrderControl, and gives
 * the control its PropertyChanged event for INotifyPropertyChanged data binding.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Resources;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;

using System.Windows.Threading;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged  
    {
         public delegate void OnActionHandler(object sender, OrderEventArgs e);   
         public delegate void OnLoggerHandler(object sender, string s);         
         public delegate void OnReqForOrderHandler(object sender, string e);
         public delegate void OnLoadScripForOrderHandler(object sender, string e);
         /// <summary>
         /// Unlike the single-string request delegates above, this one passes the exchange and the
         /// scrip code as separate arguments.
         /// </summary>
         public delegate void OnTickReqForOrderHandler(object sender, string exchange, string scripCode);
         public delegate void OnOpenLinkHander(Pelralix.TradeTiger.Global.Constants.LinkName url, Pelralix.TradeTiger.Global.Constants.BrowserOption e);
         public delegate void OnUnLockHandler(string url);       
         public delegate void OnToolWindowSizeHandler(object sender, string OrderType, int width, int height);      
         /// <summary>
         /// The Brush travels with the message text, so a handler gets both the text and the brush
         /// in one call.
         /// </summary>
         public delegate void OnOrderTradeConfirmationHandler(string s, System.Windows.Media.Brush e);
         public delegate void OnResearchSqrOffHandler(string scripName, string scripCode, string exchange, string requestID);      

        /// <summary>
        /// The attribute targets the event's backing delegate field, so serializers that honour
        /// NonSerialized skip the subscriber list; the empty initial handler means raising the
        /// event needs no null check.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
