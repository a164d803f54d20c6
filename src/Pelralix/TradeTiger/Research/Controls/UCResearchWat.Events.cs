using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCResearchWat
    {
        public string currentProductType = string.Empty;
        public delegate void OnUnLockHandler(string url);
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e);
        public delegate void OnAddScripAdvMktSummaryHandler(string sender, List<MarketWatchItem> e);
        public delegate void OnMarketDepthHandler(object sender, OrderEventArgs e);
        public delegate void OnGraphViewHandler(object sender, OrderEventArgs e);
        public delegate void OnUpdateCallHandler(AdvancedResearchCall e);
        public delegate void OnCloseCallHandler(AdvancedResearchCall e, List<string> lstResUnqID);
        public delegate void OnOpenLinkHandler();
#pragma warning disable IDE1006 // Naming Styles
        public event OnUnLockHandler OnUnLock;
        public event OnAddScripHandler OnAddScrip;
        public event OnAddScripAdvMktSummaryHandler OnAddScripAdvMktSummary;
        public event OnMarketDepthHandler OnMarketDepth;
        public event OnGraphViewHandler OnGraphView;
        public event OnUpdateCallHandler OnUpdateCall;
        public event OnCloseCallHandler OnCloseCall;
        public static readonly DependencyProperty ExpandedProperty = DependencyProperty.RegisterAttached("Expanded", typeof(bool), typeof(UCResearchWat), new UIPropertyMetadata(false));
#pragma warning restore IDE1006 // Naming Styles

        public event OnOpenLinkHandler OnOpenLink;
    }
}
