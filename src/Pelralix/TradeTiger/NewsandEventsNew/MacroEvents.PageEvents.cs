using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.NewsandEventsNew;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class MacroEvents : UserControl
    {
        /// <summary>
        /// Raised with a transaction code and the formatted request text; nothing is sent when no
        /// handler is attached.
        /// </summary>
        public delegate void OnRequestHandler(RequestTranCode sender, string e);
        public event OnRequestHandler OnRequest;
        public Action<string> UpdateInSmartSearch;

        /// <summary>Raised when the page is closed (the client then brings the news dock window back).</summary>
        public event RoutedEventHandler CloseHandler;
    }
}
