/*
 * Declares the callback signatures the scanner condition window uses to open charts, option
 * chains, market depth, price alerts, heat maps and order entry, and to register, list, delete and
 * run scans. It also defines a WPF value converter that decides whether a tree node is shown. The
 * converter maps a bound node to a Visibility value and cannot convert back.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.IgniteScanner.Properties;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Xceed.FileSystem;
using Xceed.Zip;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global.Subcription;

namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd : UserControl
    {

        #region Delegates
        /// <summary>
        /// The last argument passes the whole result list along with the selected item.
        /// </summary>
        public delegate void OnChartOpenHandler(MarketWatchItem e, Pelralix.TradeTiger.Global.GraphKey gr, string invokFrm,List<MarketWatchItem> lst);
        public delegate void OnScanRegisterRequestHandler(string expression, string scanName, string tradeType, string ScripCode, Pelralix.TradeTiger.Global.Constants.ScanUserType UserType,Pelralix.TradeTiger.Global.Constants.IgniteScannerTimeFrame timeFrm);
        public delegate void OnOptionChainHandler(OptionChainInfo e);
        public delegate void OnAddScripHandler(List<MarketWatchItem> e, string windowTitle);
		
        public delegate void OnHeatMapClickHandler(string sender, List<MarketWatchItem> lstScanResult);

		
		public delegate void OnPriceAlertOpenHandler(MarketWatchItem e);
        public delegate void OnMarketWatchBuySellHanlder(OrderInfo orderInfo);
        public delegate void OnMarketWatchBuySellHanlderNew(Pelralix.TradeTiger.OrderServices.IOrder orderInfo);
        public delegate void OnMarketDepthOpenHandler(MarketWatchItem e);
        public delegate void OnScanListRequestHandler(string mentorUpdatedTime, string userDefinedUpdatedTime);
        public delegate void OnScanDeleteRequestHandler(string scanID, string scanName, string tradeType, Pelralix.TradeTiger.Global.Constants.ScanUserType UserType);
        public delegate void OnScanRunRequestHandler(string scanID, string scanName, string tradeType);

        #endregion
    }
    /// <summary>
    /// Bound to tree items so that selected condition nodes are hidden without being removed from
    /// the data.
    /// </summary>
    public class TvItemVisibility : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Checks run in order. A ConditionSet whose Exchange is exactly "F&amp;O Multiple" or
        /// "Equity Multiple" is collapsed, and a ConditionCollection named "Reason to Cover" is
        /// collapsed. The string comparisons are case-sensitive, so "equity multiple" stays
        /// visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ConditionSet TreeViewItem = value as ConditionSet;
            if (TreeViewItem != null)
                if (TreeViewItem.Exchange == "F&O Multiple" || TreeViewItem.Exchange == "Equity Multiple")
                    return Visibility.Collapsed;
            ConditionCollection Cc = value as ConditionCollection;
            if (Cc != null)
            {
                if (Cc.Name == "Reason to Cover")
                {
                    return Visibility.Collapsed;
                }
            }
            // A null value, any other type, or a set or collection that matched neither name ends
            // up visible.
            return Visibility.Visible;
        }

        /// <summary>
        /// Throws for any call, so the binding must stay one-way. A two-way binding would fail when
        /// the target pushes a value back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
