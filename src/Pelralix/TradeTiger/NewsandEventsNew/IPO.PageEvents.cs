using DevExpress.Data;
using DevExpress.XtraEditors.DXErrorProvider;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using static Pelralix.TradeTiger.Global.Constants;
using System.Collections;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class IPO : UserControl
    {
        public delegate void OnRequestHandler(RequestTranCode sender, string e);
        public event OnRequestHandler OnRequest;

        public delegate void FeedRequest(List<MarketWatchItem> lstMktItm, bool isSuscribe);
        public event FeedRequest OnFeedRequest;

        public delegate void OnDetailRequestHandler(string id);
        public event OnDetailRequestHandler initPrimary;

        public Action<string> UpdateInSmartSearch = null;

        /// <summary>Raised when the page is closed (the client then brings the news dock window back).</summary>
        public event RoutedEventHandler CloseHandler;
        public bool IsSubscribeIPO;
    }
}
