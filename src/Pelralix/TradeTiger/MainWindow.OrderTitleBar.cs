/*
 * Builds and refreshes the custom controls in an order tool window's title bar and keeps that
 * window's price feed in step with the order being shown. AddSettingButton looks up the title
 * bar's "GridX" dock panel and adds any missing buy, sell, minimize and previous-order buttons,
 * all wired to OrderTitleIcon_Click. OrderEnableBasedOnExchange adds a panel of two price
 * hyperlinks bound to Reference.OrderCtrlNew.NCTick.LTP and BOTick.LTP, and UpdateLtpPanel shows
 * or hides the second pair by exchange. SubscribeOrderScrip replaces those two tick objects for a
 * new order, and UpdateInWindowTitleBar then swaps in each incoming tick whose token matches
 * either one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using ToolWindow = ActiproSoftware.Windows.Controls.Docking.ToolWindow;
using DockingWindowState = ActiproSoftware.Windows.Controls.Docking.DockingWindowState;
using MarketWatchItem = Pelralix.TradeTiger.Global.MarketWatchItem;
using Exchange = Pelralix.TradeTiger.Global.Exchange;
using Tick = Pelralix.TradeTiger.DataModel.Tick;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        #region AddSettingButton
        /// <summary>
        /// Adds each button only when no title bar button of that name exists yet, so repeated
        /// calls on the same window refresh the existing minimize and previous-order buttons rather
        /// than duplicating them. Every failure is logged and swallowed.
        /// </summary>
        public void AddSettingButton(ToolWindowContainer toolWnd1, AdvOrderType advOrderType, bool enablePrevOrder)
        {
            try
            {
                // A null container is logged and nothing is added.
                if (toolWnd1 == null)
                {
                    Logger.Logger.Instance.CustomerLogger.Error("TopWindowHeader-toolWnd");
                    return;
                }
                // Searches the container's title bar for the dock panel named "GridX". That panel
                // holds every control this method adds or updates.
                DockPanel dockPanel1 = VisualTreeExtensions.FindChild<DockPanel>(toolWnd1.TitleBar, "GridX", toolWnd1);
                if (dockPanel1 == null)
                {
                    ToolWndOrderNew.SetFloatSizingBehavior(FloatSizingBehavior.SizeToContent);
                }

                UIElementCollection uiElementCollection = dockPanel1.Children;
                // Indexes the panel's TitleBarButton children by Name. Dictionary.Add throws on a
                // repeated key, so two buttons with the same name end the method through the outer
                // catch.
                var dictUiElement = new Dictionary<string, UIElement>();
                int i = 0;

                foreach (var item in uiElementCollection)
                {
                    if (item is TitleBarButton)
                    {
                        var frameworkElement = item as FrameworkElement;
                        if (frameworkElement != null) dictUiElement.Add(frameworkElement.Name, item as UIElement);
                    }
                    i++;
                }

                // A "SaveProfile" button found in the panel is removed, so this title bar never
                // shows it.
                if (dictUiElement.ContainsKey("SaveProfile"))
                {
                    dockPanel1.Children.Remove(dictUiElement["SaveProfile"]);
                }
                // The buy and sell buttons differ only in name, tag and tooltip. Both show the
                // same 14x14 image.
                if (!dictUiElement.ContainsKey("OrderBuy"))
                {
                    Image imageSell = new Image();
                    imageSell.Height = imageSell.Width = 14;

                    BitmapImage bitmapImageSelBuy = new BitmapImage();
                    bitmapImageSelBuy.BeginInit();
                    bitmapImageSelBuy.UriSource =
                        new Uri("pack://application:,,,/TradeTiger;component/Images/Off_logo.png");
                    bitmapImageSelBuy.EndInit();
                    imageSell.Stretch = Stretch.Fill;
                    imageSell.Source = bitmapImageSelBuy;

                    TitleBarButton changeBuy = new TitleBarButton()
                    {
                        Content = imageSell,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Name = "OrderBuy",
                        ToolTip = "Open Buy Settings",
                        Tag = "OrderBuy"
                    };

                    changeBuy.Click += OrderTitleIcon_Click;
                    // Inserting at Count - 1 places the new button just before the panel's current
                    // last child, which therefore stays last.
                    dockPanel1.Children.Insert(dockPanel1.Children.Count - 1, changeBuy);
                    DockPanel.SetDock(changeBuy, System.Windows.Controls.Dock.Right);
                }
                if (!dictUiElement.ContainsKey("OrderSell"))
                {
                    Image imageSell = new Image();
                    imageSell.Height = imageSell.Width = 14;

                    BitmapImage bitmapImageSelSell = new BitmapImage();
                    bitmapImageSelSell.BeginInit();
                    bitmapImageSelSell.UriSource =
                        new Uri("pack://application:,,,/TradeTiger;component/Images/Off_logo.png");
                    bitmapImageSelSell.EndInit();
                    imageSell.Stretch = Stretch.Fill;
                    imageSell.Source = bitmapImageSelSell;

                    TitleBarButton changeSell = new TitleBarButton()
                    {
                        Content = imageSell,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Name = "OrderSell",
                        ToolTip = "Open Sell Settings",
                        Tag = "OrderSell"
                    };
                    changeSell.Click += OrderTitleIcon_Click;
                    dockPanel1.Children.Insert(dockPanel1.Children.Count - 1, changeSell);
                    DockPanel.SetDock(changeSell, System.Windows.Controls.Dock.Right);
                }

                // The minimize button is handled before the previous-order button, so it is
                // inserted first and ends up further from the last child.
                ChkOrderMinimize( dockPanel1, dictUiElement, enablePrevOrder);

                // A new previous-order button is built here. If one already exists,
                // ChkPreviousOrder updates its checked state and icon instead.
                if (!dictUiElement.ContainsKey("ChkPreviousOrder"))
                {
                    try
                    {
                        // The button counts as checked when the order control exists and is not
                        // collapsed.
                        bool _isTradeToltipVisible = Reference.OrderCtrlNew != null
                            && !Reference.OrderCtrlNew.IsCollapsed;

                        Image image2 = new Image();
                        image2.Height = image2.Width = 14;

                        BitmapImage bitmapImageSelVis = new BitmapImage();
                        bitmapImageSelVis.BeginInit();
                        // Picks the pin icon with the same rule as ChkPreviousOrder. For example,
                        // IsPrevOrderChecked false with a collapsed control gives Pin.png, while
                        // the same with an expanded control gives Pin_2.png.
                        if (Reference.OrderCtrlNew.IsPrevOrderChecked == true)
                        {
                            bitmapImageSelVis.UriSource =
                                new Uri("pack://application:,,,/TradeTiger;component/Images/Pin_1.png");
                        }
                        else if (!_isTradeToltipVisible)
                        {
                            bitmapImageSelVis.UriSource =
                                new Uri("pack://application:,,,/TradeTiger;component/Images/Pin.png");
                        }
                        else
                        {
                            bitmapImageSelVis.UriSource =
                                new Uri("pack://application:,,,/TradeTiger;component/Images/Pin_2.png");
                        }
                        bitmapImageSelVis.EndInit();
                        image2.Stretch = Stretch.Fill;
                        image2.Source = bitmapImageSelVis;

                        TitleBarButton changeBuy = new TitleBarButton()
                        {
                            Content = image2,
                            VerticalAlignment = VerticalAlignment.Center,
                            HorizontalAlignment = HorizontalAlignment.Center,
                            Name = "ChkPreviousOrder",
                            ToolTip = "Open Previous Order",
                            Tag = "ChkPreviousOrder",
                            IsChecked = _isTradeToltipVisible
                        };
                        changeBuy.Click += OrderTitleIcon_Click;
                        dockPanel1.Children.Insert(dockPanel1.Children.Count - 1, changeBuy);
                        DockPanel.SetDock(changeBuy, System.Windows.Controls.Dock.Right);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.CustomerLogger.Error("MenuClose + ", ex);
                    }
                }
                else
                {
                    // Recomputes the checked flag the same way as on creation, so an existing
                    // button follows the order control's current collapsed state.
                    ChkPreviousOrder(dockPanel1, Reference.OrderCtrlNew != null && !Reference.OrderCtrlNew.IsCollapsed);
                }

                // Sets the title text to a fixed width of 150, leaving space for the buttons added
                // to the right.
                TextBlock textBlock = VisualTreeExtensions.FindChild<TextBlock>(toolWnd1.TitleBar, "TitleText", toolWnd1);
                if (textBlock != null)
                {
                    textBlock.Width = 150;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("TopWindowHeader()  + ", ex);
            }
        }

        #endregion

        #region InWindowTitleBar

        /// <summary>
        /// Stores a streamed tick on the order control when its token matches one of the two
        /// tracked ticks. The price hyperlinks read NCTick.LTP and BOTick.LTP from that object
        /// through their bindings.
        /// </summary>
        public void UpdateInWindowTitleBar(Tick tick)
        {

            try
            {
                if (tick == null || Reference.OrderCtrlNew == null) return;

                bool? bSell = null;
                // NCTick is checked first, so a token that matches both ticks only replaces
                // NCTick.
                if (Reference.OrderCtrlNew.NCTick != null && tick.Token == Reference.OrderCtrlNew.NCTick.Token)
                {
                    bSell = true;
                }
                else if (Reference.OrderCtrlNew.BOTick != null && tick.Token == Reference.OrderCtrlNew.BOTick.Token)
                {
                    bSell = false;
                }

                // Ticks for any other token are ignored.
                if (bSell == null) return;

                if (bSell == true) Reference.OrderCtrlNew.NCTick = tick;
                else Reference.OrderCtrlNew.BOTick = tick;

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("UpdateInWindowTitleBarLtp()", ex);
            }
        }
        #endregion

        #region Enable Orderbased on Exchange
        /// <summary>
        /// Adds the price panel to the title bar once and then updates it for the given exchange on
        /// every call.
        /// </summary>
        internal void OrderEnableBasedOnExchange(ToolWindow toolWnd1, Exchange exchange)
        {
            try
            {
                // Only a floating or docked window that is not named "ToolWndOrderClosed" is
                // changed. Any other state returns without touching the title bar.
                if (toolWnd1 == null
                    || (toolWnd1.State != DockingWindowState.Floating && toolWnd1.State != DockingWindowState.Docked)
                    || string.Equals(toolWnd1.Name, "ToolWndOrderClosed")) return;
                var container = toolWnd1.Content as ToolWindowContainer;
                if (container == null)
                {
                    Logger.Logger.Instance.CustomerLogger.Error("TopWindowHeader-toolWnd");
                    return;
                }
                DockPanel dockPanel = VisualTreeExtensions.FindChild<DockPanel>(container.TitleBar, "GridX", container);
                if (dockPanel == null)
                {
                    toolWnd1.SetFloatSizingBehavior(FloatSizingBehavior.SizeToContent);
                }


                UIElementCollection uiElementCollection = dockPanel.Children;
                var dictUiElement = new Dictionary<string, UIElement>();


                // Only StackPanel children are indexed here, which is how the panel named
                // "LtpStackPanel1" is found on later calls.
                foreach (var item in uiElementCollection)
                {
                    if (item is StackPanel)
                    {
                        var frameworkElement = item as FrameworkElement;
                        if (frameworkElement != null) dictUiElement.Add(frameworkElement.Name, item as UIElement);
                    }
                }

                if (!dictUiElement.ContainsKey("LtpStackPanel1"))
                {
                    var location = new StackPanel();

                    location.Orientation = Orientation.Horizontal;

                    // Each hyperlink's text is a Run with a one-way binding to a path on the order
                    // control, so the shown price follows whichever tick object is assigned there.
                    Run run1 = new Run();
                    Run runselltp = new Run();
                    Binding bind1 = new Binding();
                    bind1.Source = Reference.OrderCtrlNew;
                    bind1.Path = new PropertyPath("NCTick.LTP");
                    bind1.Mode = BindingMode.OneWay;
                    run1.SetBinding(Run.TextProperty, bind1);
                    Hyperlink hQuoteBuy = new Hyperlink(run1);
                    Style _style = new Style(typeof(Hyperlink));
                    _style.Setters.Add(new Setter(TextElement.ForegroundProperty, Brushes.White));
                    hQuoteBuy.Style = _style;
                    hQuoteBuy.Name = "hQuoteBuy";
                    hQuoteBuy.Click += OrderTitleLtp_Click;
                    var textblockbuyltpSuffix = new TextBlock();
                    textblockbuyltpSuffix.Text = " LTP";
                    textblockbuyltpSuffix.Margin = new Thickness(2, 0, 2, 0);
                    textblockbuyltpSuffix.HorizontalAlignment = HorizontalAlignment.Center;
                    textblockbuyltpSuffix.VerticalAlignment = VerticalAlignment.Center;
                    var textblockbuyltp = new TextBlock();
                    textblockbuyltp.Margin = new Thickness(0, 0, 2, 0);
                    textblockbuyltp.Inlines.Add(hQuoteBuy);
                    textblockbuyltp.HorizontalAlignment = HorizontalAlignment.Center;
                    textblockbuyltp.VerticalAlignment = VerticalAlignment.Center;

                    // Fixes the child order that UpdateLtpPanel relies on: label at 0, buy
                    // hyperlink at 1, sell label at 2, sell hyperlink at 3. Each label is added
                    // before its value, so it appears to the left of the price.
                    int buyltp = location.Children.Add(textblockbuyltpSuffix);
                    int buyltpPrefix = location.Children.Add(textblockbuyltp);

                    // The second pair mirrors the first but binds to BOTick.LTP. Both hyperlinks
                    // share the white foreground style and the OrderTitleLtp_Click handler.
                    Binding binsselltp = new Binding();
                    binsselltp.Source = Reference.OrderCtrlNew;
                    binsselltp.Path = new PropertyPath("BOTick.LTP");
                    binsselltp.Mode = BindingMode.OneWay;
                    runselltp.SetBinding(Run.TextProperty, binsselltp);
                    Hyperlink hQuoteSell = new Hyperlink(runselltp);
                    var textblocksellltpSuffix = new TextBlock();
                    textblocksellltpSuffix.Margin = new Thickness(2, 0, 2, 0);
                    textblocksellltpSuffix.Text = " LTP";
                    textblocksellltpSuffix.HorizontalAlignment = HorizontalAlignment.Center;
                    textblocksellltpSuffix.VerticalAlignment = VerticalAlignment.Center;
                    var textblocksellltp = new TextBlock();
                    textblocksellltp.Inlines.Add(hQuoteSell);
                    textblocksellltp.Margin = new Thickness(0, 0, 2, 0);
                    textblocksellltp.HorizontalAlignment = HorizontalAlignment.Center;
                    textblocksellltp.VerticalAlignment = VerticalAlignment.Center;
                    int sellItd = location.Children.Add(textblocksellltpSuffix);
                    int sellltp = location.Children.Add(textblocksellltp);

                    hQuoteSell.Style = _style;
                    hQuoteSell.Name = "hQuoteSell";
                    hQuoteSell.Click += OrderTitleLtp_Click;


                    location.Name = "LtpStackPanel1";
                    location.Tag = "LtpStackPanel1";
                    // Uses the same insert-before-last placement as the title bar buttons.
                    dockPanel.Children.Insert(dockPanel.Children.Count - 1, location);
                    DockPanel.SetDock(location, System.Windows.Controls.Dock.Right);
                    // A new panel is adjusted for the exchange straight away, so it never shows
                    // both pairs for a non-equity exchange.
                    UpdateLtpPanel(location, exchange);
                }
                else
                {
                    // If the child named "LtpStackPanel1" is not a StackPanel, the as-cast gives
                    // null and UpdateLtpPanel returns without change.
                    UpdateLtpPanel(dictUiElement["LtpStackPanel1"] as StackPanel, exchange);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("TopWindowHeader()  + ", ex);
            }
        }

        /// <summary>
        /// Switches the price panel between two layouts, using fixed child positions.
        /// </summary>
        internal void UpdateLtpPanel(StackPanel location, Exchange exchange)
        {
            try
            {
                // Requires exactly the four children built in OrderEnableBasedOnExchange. Any
                // other shape is left alone, which protects the index lookups below.
                if (location == null || location.Children == null || location.Children.Count != 4)
                    return;

                // Equity exchanges show both price pairs. Other exchanges collapse the second
                // label and its hyperlink, leaving a single price.
                if (EquityCommon.CommonEquity.IsEquity(exchange))
                {
                    (location.Children[2] as UIElement).Visibility = Visibility.Visible;
                    (location.Children[3] as UIElement).Visibility = Visibility.Visible;
                }
                else
                {
                    (location.Children[2] as UIElement).Visibility = Visibility.Collapsed;
                    (location.Children[3] as UIElement).Visibility = Visibility.Collapsed;
                }

                // The first label reads " LTP" for equity and " ITD" otherwise, so a panel moved
                // between exchanges is relabelled each time.
                TextBlock textBlock = (location.Children[0] as TextBlock);
                if (textBlock != null)
                {
                    if (EquityCommon.CommonEquity.IsEquity(exchange))
                    {
                        textBlock.Text = " LTP";
                    }
                    else
                    {
                        textBlock.Text = " ITD";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("void2_OnLoaded() err = ", ex);
            }
        }
        #endregion

        /// <summary>
        /// Moves the price feed from the order control's current ticks to the scrip of the given
        /// order, and replaces the tick objects that the title bar bindings read.
        /// </summary>
        internal void SubscribeOrderScrip(IOrder order)
        {
            try
            {
                // First collects the tokens of the currently held NCTick and BOTick. Ticks with an
                // empty or missing token are skipped.
                List<MarketWatchItem> lstItems = new List<MarketWatchItem>();

                Tick tick = Reference.OrderCtrlNew.NCTick;
                if (tick != null && !string.IsNullOrEmpty(tick.Token))
                {
                    lstItems.Add(new MarketWatchItem() { Token = tick.Token, Exchange = tick.Exchange, Close = tick.Exchange.ToUpper() });
                }
                tick = Reference.OrderCtrlNew.BOTick;
                if (tick != null && !string.IsNullOrEmpty(tick.Token))
                {
                    lstItems.Add(new MarketWatchItem() { Token = tick.Token, Exchange = tick.Exchange, Close = "hQuoteSell" });
                }
                // These current tokens are passed to SubscribeToken with the flag false. The new
                // order's tokens are passed later with true.
                if (lstItems.Count > 0)
                {
                    var status = TTCommunicator.SubscribeToken(Reference.FeedSocket, lstItems, false, Constants.TTModules.TickePriceTicker);
                    // Clears the list so it can be reused for the new order's items.
                    lstItems.Clear();
                }

                // A null order ends the method here, after the old tokens are sent but before any
                // new tick objects are set.
                if (order == null) return;
                string cashMw = order.CustomCompoundScripName;

                // An equity order feeds two items: its own scrip, then a companion item on "COM2",
                // or on "COM2-1" when the order's exchange is NC.
                if (EquityCommon.CommonEquity.IsEquity(order.Exchange))
                {
                    it = new MarketWatchItem()
                    {
                        Token = cashMw,
                        Exchange = order.Exchange.ToString(),
                        ExchangeCode = order.ExchangeCode,
                        Close = EquityCommon.CommonEquity.GetExchangeName(order.Exchange)
                    };
                    if (it != null && !string.IsNullOrEmpty(it.Token)) lstItems.Add(it);
                    string com2 = "COM2";
                    if (order.Exchange == Exchange.NC) com2 = "COM2-1";
                    var simpleName = com2.ToUpper();
                    // The companion token is the upper-cased exchange name followed by the order's
                    // exchange code. For example, code 500 on NC gives "COM2-1500", and on any
                    // other equity exchange "COM2500".
                    cashMw = simpleName + order.ExchangeCode;

                    it = new MarketWatchItem()
                    {
                        Exchange = com2,
                        ExchangeCode = order.ExchangeCode,
                        Close = simpleName,
                        Token = cashMw,
                    };
                    if (it != null && !string.IsNullOrEmpty(it.Token)) lstItems.Add(it);

                    // For an NC order, the order's own scrip goes to NCTick and the companion to
                    // BOTick. For other equity exchanges, the two are swapped, so each slot keeps
                    // its own exchange's token.
                    if (order.Exchange == Exchange.NC)
                    {
                        Reference.OrderCtrlNew.NCTick = new Pelralix.TradeTiger.DataModel.NCTick { Token = order.CustomCompoundScripName };
                        Reference.OrderCtrlNew.BOTick = new Pelralix.TradeTiger.DataModel.BCTick { Token = cashMw };
                    }
                    else
                    {
                        Reference.OrderCtrlNew.BOTick = new Pelralix.TradeTiger.DataModel.BCTick { Token = order.CustomCompoundScripName };
                        Reference.OrderCtrlNew.NCTick = new Pelralix.TradeTiger.DataModel.NCTick { Token = cashMw };
                    }
                }
                else
                {

                    // A non-equity order feeds only its own scrip, held in NCTick.
                    cashMw = order.CustomCompoundScripName;
                    it = new MarketWatchItem()
                    {
                        Token = cashMw,
                        Exchange = order.Exchange.ToString(),
                        ExchangeCode = order.ExchangeCode,
                        Close = EquityCommon.CommonEquity.GetExchangeName(order.Exchange)
                    };
                    if (it != null && !string.IsNullOrEmpty(it.Token)) lstItems.Add(it);
                    Reference.OrderCtrlNew.NCTick = new Pelralix.TradeTiger.DataModel.NCTick { Token = cashMw };
                    // BOTick is cleared because only one price is shown. UpdateLtpPanel collapses
                    // the second pair for these exchanges.
                    Reference.OrderCtrlNew.BOTick = null;
                }


                // Sends the new tokens with the flag true.
                if (lstItems.Count > 0)
                {
                    var status =
                        TTCommunicator.SubscribeToken(Reference.FeedSocket, lstItems, true,
                            Constants.TTModules.TickePriceTicker);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("void3_OnClose() err = ", ex);
            }
        }

        #region OrderMinimizeCheckBox

        /// <summary>
        /// Creates the minimize toggle when the lookup built by AddSettingButton has no entry for
        /// it, or otherwise updates the existing one. In both cases the button is checked exactly
        /// when enablePrevOrder is false.
        /// </summary>
        private void ChkOrderMinimize(DockPanel dockPanel, Dictionary<string, UIElement> dictUiElement, bool enablePrevOrder)
        {

            // Finds the live button by Name among the panel's TitleBarButton children rather than
            // taking it from the dictionary, then returns without building a new one.
            if (dictUiElement.ContainsKey("ChkOrderMinimize"))
            {
                IEnumerable<TitleBarButton> childrens = dockPanel.Children.OfType<TitleBarButton>();
                TitleBarButton minButtonOld = null;
                for (int i = 0; i < childrens.Count(); i++)
                {
                    if (childrens.ElementAt(i).Name == "ChkOrderMinimize")
                    {
                        minButtonOld = childrens.ElementAt(i);
                        break;
                    }
                }
                if (minButtonOld != null)
                    minButtonOld.IsChecked = !enablePrevOrder;
                return;
            }

            try
            {
                Image image3 = new Image();

                image3.Height = image3.Width = 14;

                BitmapImage bitmapImageMin = new BitmapImage();
                bitmapImageMin.BeginInit();
                bitmapImageMin.UriSource = new Uri("pack://application:,,,/TradeTiger;component/Images/Minimize.png");
                bitmapImageMin.EndInit();

                image3.Stretch = Stretch.Fill;
                image3.Source = bitmapImageMin;


                // The minimize button starts in the checked state opposite to enablePrevOrder, and
                // its clicks go to the same handler as the other title bar buttons.
                TitleBarButton chkOrderMin = new TitleBarButton()
                {
                    Content = image3,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Name = "ChkOrderMinimize",
                    ToolTip = "Minimize X Click",
                    Tag = "ChkOrderMinimize",
                    IsChecked = !enablePrevOrder
                };
                chkOrderMin.Click += OrderTitleIcon_Click;
                dockPanel.Children.Insert(dockPanel.Children.Count - 1, chkOrderMin);
                DockPanel.SetDock(chkOrderMin, System.Windows.Controls.Dock.Right);

            }

            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("ChkOrderMinimize + ", ex);
            }

        }
        #endregion

        #region PreviousOrder
        /// <summary>
        /// Sets the existing previous-order button's checked state and redraws its pin icon from
        /// that state. If no button of that name exists, or its content is not an Image, nothing
        /// changes.
        /// </summary>
        private void ChkPreviousOrder(DockPanel dockPanel, bool ischecked)
        {
            try
            {
                IEnumerable<TitleBarButton> childrens = dockPanel.Children.OfType<TitleBarButton>();
                TitleBarButton maxButtonOld = null;
                for (int i = 0; i < childrens.Count(); i++)
                {
                    if (childrens.ElementAt(i).Name == "ChkPreviousOrder")
                    {
                        maxButtonOld = childrens.ElementAt(i);
                        break;
                    }
                }
                if (maxButtonOld == null)
                    return;
                // The checked state is set before the icon is chosen, so the branch below reads
                // the new value.
                maxButtonOld.IsChecked = ischecked;
                Image image1 = maxButtonOld.Content as Image;

                if (image1 == null)
                    return;
                // Releases the old image source before a new bitmap is built.
                image1.Source = null;


                BitmapImage bitmapImageSelVis = new BitmapImage();
                bitmapImageSelVis.BeginInit();
                // IsPrevOrderChecked takes priority and gives Pin_1.png. Otherwise an unchecked
                // button shows Pin.png and a checked one shows Pin_2.png.
                if (Reference.OrderCtrlNew.IsPrevOrderChecked == true)
                {
                    bitmapImageSelVis.UriSource =
                        new Uri("pack://application:,,,/TradeTiger;component/Images/Pin_1.png");
                }
                else if (!maxButtonOld.IsChecked)
                {
                    bitmapImageSelVis.UriSource =
                        new Uri("pack://application:,,,/TradeTiger;component/Images/Pin.png");
                }
                else
                {
                    bitmapImageSelVis.UriSource =
                        new Uri("pack://application:,,,/TradeTiger;component/Images/Pin_2.png");
                }
                bitmapImageSelVis.EndInit();
                image1.Stretch = Stretch.Fill;
                image1.Source = bitmapImageSelVis;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.CustomerLogger.Error("ChkPreviousOrder + ", ex);
            }
        }
        #endregion
    }
}
