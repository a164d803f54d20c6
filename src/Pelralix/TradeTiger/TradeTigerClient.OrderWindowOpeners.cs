using StringTable = global::TradeTiger.StringTable;
using System;
using System.Net.NetworkInformation;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFMarketWatch;
using CustomMessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;
using OrderType = Pelralix.TradeTiger.Global.Constants.OrderType;
using OrderTradeType = Pelralix.TradeTiger.Global.Constants.OrderTradeType;
using NewOrderStatus = Pelralix.TradeTiger.Global.Constants.NewOrderStatus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
		/// <summary>
		/// Opens the order window from the last focused watch list. If no watch list has focus, it
		/// opens a blank order on the first enabled exchange. A locked terminal first asks for
		/// unlock, then follows the same steps.
		/// </summary>
		public void ShowOrderWindow(Pelralix.TradeTiger.Global.Constants.OrderType orderType, Pelralix.TradeTiger.Global.Constants.OrderTradeType orderTradeType)
		{
			try
			{
				if (!Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
				{
					if (NetworkInterface.GetIsNetworkAvailable())
					{
						// LastFocusedMarketWatch is tested against zero twice, here and inside the
						// count check. Only a positive value builds the order from a watch-list
						// row. A negative value opens an empty OrderInfo that carries neither the
						// requested order type nor the trade type.
						if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
						{
							// With a nonzero focus but an empty collection, nothing happens and no
							// message is shown. The else branch below runs only when the focus
							// value is zero.
							if (FeedServerExchanges.DicMarketWatchCollection.Count > 0)
							{
								if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
								{
									OrderInfo currentOrder = null;

									if (Convert.ToInt32(Constants.LastFocusedMarketWatch) > 0)
									{
										// The dictionary indexer throws KeyNotFoundException if
										// the focused key is no longer in the collection. The
										// outer catch only logs it, so the user sees nothing.
										currentOrder = FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].FetchOrderInfo(orderType, orderTradeType);
									}
									else
									{
										currentOrder = new OrderInfo();
									}

									// A false return from OpenOrder is always reported as lost
									// connectivity, even though network availability was already
									// checked above.
									if (OrderWindow.OpenOrder(currentOrder))
									{
										SetCurrentOrder(currentOrder);
										Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
										OrderStatisticsEvent(currentOrder);

										// The expander flag and pending order type are reset
										// before SetOrder. This way every newly opened window
										// starts from Buy, whatever orderType was passed in.
										OrderWindow.expClicked = false;
										OrderWindow.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

										OrderWindow.SetOrder(currentOrder);

										// Theme styling here covers six order types. The
										// locked-then-unlocked paths style only Buy, Sell and
										// ClosePosition, so stop-loss and conversion windows
										// opened after unlocking keep their current look.
										switch (orderType)
										{
											case Constants.OrderType.Buy:
											case Constants.OrderType.Sell:
											case Constants.OrderType.StoplossBuy:
											case Constants.OrderType.StoplossSell:
											case Constants.OrderType.ClosePosition:
											case Constants.OrderType.ConversionBuy:
												// Only the two theme names tested here get a
												// per-order-type window style. Any other theme
												// leaves the window style unchanged.
												string themeName = Themes.CurrentTheme;
												if (themeName == StringTable.Get(13950))
													Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
												else if (themeName == StringTable.Get(19682))
													Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
												break;
										}

										bool result = Reference.AddWindowIndentifies(StringTable.Get(19691), true);

										OrderWindow.SetDefaultFocus();

									}
									else
									{
										MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
									}

								}
							}
						}
						else
						{
							// With no focused watch list, a blank order is seeded from the
							// requested type and trade type. An exchange is then chosen from the
							// trade status flags.
							OrderInfo currentOrder = null;
							currentOrder = new OrderInfo();
							currentOrder.OrderType = orderType;
							currentOrder.OrderTradeType = orderTradeType;

							// The price type is preset only when the order-type radio setting is
							// on. Otherwise the order window keeps its own default.
							if (Constants.IsOrdTypeRb)
							{
								Constants.OrderPriceType priceType;
								if (Enum.TryParse(StringTable.Get(19920), out priceType))
									currentOrder.PriceType = priceType;
							}

							Pelralix.TradeTiger.Global.Constants.TradeStatus status = Pelralix.TradeTiger.Global.Constants.TradeStatus.None;
							string exchange = string.Empty;

							// Tries the five exchanges in a fixed order and stops at the first
							// whose trade status is Enabled. If none is enabled, Exchange stays
							// unset and the window still opens with only order type, trade type
							// and maybe price type filled.
							for (int i = 0; i < 5; i++)
							{
								switch (i)
								{
									case 0:
										status = Constants.NSEEQTradeStatus;
										exchange = StringTable.Get(13543);
										break;
									case 1:
										status = Constants.NSEFONTradeStatus;
										exchange = StringTable.Get(13550);
										break;
									case 2:
										status = Constants.NSECMTradeStatus;
										exchange = StringTable.Get(18740);
										break;
									case 3:
										status = Constants.BSEEQTradeStatus;
										exchange = StringTable.Get(17688);
										break;
									case 4:
										status = Constants.BSEFOTradeStatus;
										exchange = StringTable.Get(18254);
										break;
								}

								// status is overwritten on every pass, so this compares only the
								// exchange checked in the current iteration and never a value left
								// from an earlier one.
								if (status == Pelralix.TradeTiger.Global.Constants.TradeStatus.Enabled)
								{
									currentOrder.Exchange = exchange;
									currentOrder.OrderType = orderType;
									currentOrder.OrderTradeType = orderTradeType;
									break;
								}
							}

							if (OrderWindow.OpenOrder(currentOrder))
							{
								SetCurrentOrder(currentOrder);
								Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
								OrderStatisticsEvent(currentOrder);
								OrderWindow.expClicked = false;
								OrderWindow.PendingOrderType = Constants.OrderType.Buy;
								OrderWindow.SetOrder(currentOrder);
								if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
								{
									string themeName = Themes.CurrentTheme;
									if (themeName == StringTable.Get(13950))
										Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
									else if (themeName == StringTable.Get(19682))
										Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
								}

								OrderWindow.SetDefaultFocus();
							}
							else
							{
								MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
							}
						}
					}
					else
					{
						MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again.", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
					}
				}
				else
				{

					// Shows the unlock prompt and then reads IsUnlockSucces, which is expected to
					// be set by that prompt. The flag is cleared afterwards so a later call cannot
					// reuse an old unlock.
					UnlockProcess("Please Enter TradeTiger Password to Unlock");
					if (MainWindow.Reference.IsUnlockSucces)
					{
						if (NetworkInterface.GetIsNetworkAvailable())
						{
							if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
							{
								if (FeedServerExchanges.DicMarketWatchCollection.Count > 0)
								{
									if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
									{
										OrderInfo currentOrder = null;

										if (Convert.ToInt32(Constants.LastFocusedMarketWatch) > 0)
										{
											currentOrder = FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].FetchOrderInfo(orderType, orderTradeType);
										}
										else
										{
											currentOrder = new OrderInfo();
										}

										if (OrderWindow.OpenOrder(currentOrder))
										{
											SetCurrentOrder(currentOrder);
											Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
											OrderStatisticsEvent(currentOrder);

											OrderWindow.expClicked = false;
											OrderWindow.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

											OrderWindow.SetOrder(currentOrder);

											if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
											{
												string themeName = Themes.CurrentTheme;
												if (themeName == StringTable.Get(13950))
													Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
												else if (themeName == StringTable.Get(19682))
													Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
											}

											bool result = Reference.AddWindowIndentifies(StringTable.Get(19691), true);

											OrderWindow.SetDefaultFocus();
										}
										else
										{
											MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
										}
									}
								}
							}
							else
							{
								OrderInfo currentOrder = null;
								currentOrder = new OrderInfo();
								currentOrder.OrderType = orderType;
								currentOrder.OrderTradeType = orderTradeType;

								if (Constants.IsOrdTypeRb)
								{
									Constants.OrderPriceType priceType;
									if (Enum.TryParse(StringTable.Get(19920), out priceType))
										currentOrder.PriceType = priceType;
								}

								Pelralix.TradeTiger.Global.Constants.TradeStatus status = Pelralix.TradeTiger.Global.Constants.TradeStatus.None;
								string exchange = string.Empty;

								for (int i = 0; i < 5; i++)
								{
									switch (i)
									{
										case 0:
											status = Constants.NSEEQTradeStatus;
											exchange = StringTable.Get(13543);
											break;
										case 1:
											status = Constants.NSEFONTradeStatus;
											exchange = StringTable.Get(13550);
											break;
										case 2:
											status = Constants.NSECMTradeStatus;
											exchange = StringTable.Get(18740);
											break;
										case 3:
											status = Constants.BSEEQTradeStatus;
											exchange = StringTable.Get(17688);
											break;
										case 4:
											status = Constants.BSEFOTradeStatus;
											exchange = StringTable.Get(18254);
											break;
									}

									if (status == Pelralix.TradeTiger.Global.Constants.TradeStatus.Enabled)
									{
										currentOrder.Exchange = exchange;
										currentOrder.OrderType = orderType;
										currentOrder.OrderTradeType = orderTradeType;
										break;
									}
								}

								if (OrderWindow.OpenOrder(currentOrder))
								{
									SetCurrentOrder(currentOrder);
									Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
									OrderStatisticsEvent(currentOrder);
									OrderWindow.expClicked = false;
									OrderWindow.PendingOrderType = Constants.OrderType.Buy;
									OrderWindow.SetOrder(currentOrder);
									if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
									{
										string themeName = Themes.CurrentTheme;
										if (themeName == StringTable.Get(13950))
											Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
										else if (themeName == StringTable.Get(19682))
											Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
									}
									bool result = Reference.AddWindowIndentifies(StringTable.Get(19691), true);

									OrderWindow.SetDefaultFocus();
								}
								else
								{
									MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
								}
							}
						}
						else
						{
							MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again.", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
						}
						// Reset whatever path ran after unlocking, so each locked call prompts
						// again.
						MainWindow.Reference.IsUnlockSucces = false;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex);
			}
		}

		/// <summary>
		/// Opens the order window for a given watch-list row and tags the order with the new-order
		/// status passed in. The statistics and focus steps match those in the focused-list path.
		/// </summary>
		public void ShowOrderWindowMarketWatchItem(Pelralix.TradeTiger.Global.Constants.OrderType orderType, Pelralix.TradeTiger.Global.Constants.OrderTradeType orderTradeType, Pelralix.TradeTiger.Global.Constants.NewOrderStatus orderStatus, Pelralix.TradeTiger.Global.MarketWatchItem mktItem)
		{

			try
			{
				if (!Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
				{
					if (NetworkInterface.GetIsNetworkAvailable())
					{
						OrderInfo currentOrder = CreateOrder(orderType, orderTradeType, mktItem);

						// Set after CreateOrder, so the status passed by the caller overrides any
						// status CreateOrder may have filled in.
						currentOrder.NewOrderStatus = orderStatus;

						if (OrderWindow.OpenOrder(currentOrder))
						{
							SetCurrentOrder(currentOrder);
							Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
							OrderStatisticsEvent(currentOrder);

							OrderWindow.expClicked = false;
							OrderWindow.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

							OrderWindow.SetOrder(currentOrder);

							switch (orderType)
							{
								case Pelralix.TradeTiger.Global.Constants.OrderType.Buy:
								case Pelralix.TradeTiger.Global.Constants.OrderType.Sell:
								case Pelralix.TradeTiger.Global.Constants.OrderType.StoplossBuy:
								case Pelralix.TradeTiger.Global.Constants.OrderType.StoplossSell:
								case Pelralix.TradeTiger.Global.Constants.OrderType.ClosePosition:
								case Pelralix.TradeTiger.Global.Constants.OrderType.ConversionBuy:
									string themeName = Themes.CurrentTheme;
									if (themeName == StringTable.Get(13950))
										Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
									else if (themeName == StringTable.Get(19682))
										Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
									break;
							}

							bool result = Reference.AddWindowIndentifies(StringTable.Get(19691), true);

							OrderWindow.SetDefaultFocus();

						}
						else
						{
							MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
						}

					}
					else
					{
						MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again.", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
					}

				}
				else
				{
					UnlockProcess("Please Enter TradeTiger Password to Unlock");
					if (MainWindow.Reference.IsUnlockSucces)
					{
						if (NetworkInterface.GetIsNetworkAvailable())
						{
							OrderInfo currentOrder = CreateOrder(orderType, orderTradeType, mktItem);
							currentOrder.NewOrderStatus = orderStatus;

							if (OrderWindow.OpenOrder(currentOrder))
							{
								SetCurrentOrder(currentOrder);
								Reference.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
								OrderStatisticsEvent(currentOrder);

								OrderWindow.expClicked = false;
								OrderWindow.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

								OrderWindow.SetOrder(currentOrder);

								if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
								{
									string themeName = Themes.CurrentTheme;
									if (themeName == StringTable.Get(13950))
										Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
									else if (themeName == StringTable.Get(19682))
										Reference.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
								}

								bool result = Reference.AddWindowIndentifies(StringTable.Get(19691), true);

								OrderWindow.SetDefaultFocus();
							}
							else
							{
								MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
							}
						}
						else
						{
							MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again.", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
						}

						MainWindow.Reference.IsUnlockSucces = false;
					}

				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex);
			}
		}

        /// <summary>
        /// Opens the order-entry window. When the terminal is unlocked, the window is filled from
        /// the focused market-watch row, or from a default order on the first open exchange when no
        /// watch has focus. When the terminal is locked, it acts only right after a successful
        /// unlock. Errors are logged and never propagated.
        /// </summary>
        [Modifications("2014-01-06", "Check condition for cash segment clearIgnite Msg window", "2.4.0.7"), ]
        public void ShowOrderWindow(Constants.OrderType orderType, Constants.OrderTradeType orderTradeType, Constants.NewOrderStatus Ignite)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (IsValidLogin)
                    {
                        if (!String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                        {
                            if (FeedServerExchanges.DicMarketWatchCollection.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                            {
                                OrderInfo order = GetNewOrderWindowData(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], orderType, orderTradeType, Ignite);
                                // A null order means the focused row could not produce order data.
                                // The user is told and nothing is opened.
                                if (order == null)
                                {
                                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                    return;
                                }
                                else
                                {
                                    if (!IsValidOrderInfo(order))
                                        return;
                                }

                                // The client id is always taken from the Equity segment of the
                                // selected account, even when the order is on another segment.
                                order.CustomerID = CustomerInfo.CustId;

                                if (OrderTypeRights.IsShowOrderWindow())
                                {
                                    // The token is added before the tool window is created. The
                                    // update preparation then runs against the new token.
                                    this.SetCurrentOrder(order);
                                    AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
                                    this.OrderStatisticsEvent(order);
                                    OrderWindow.expClicked = false;
                                    // The remembered last order type is reset to Market whatever
                                    // orderType was requested.
                                    OrderWindow.PendingOrderType = Constants.OrderType.Market;
                                    OrderWindow.SetOrder(order);
                                    // Only these six order types get the trade-status suffix on
                                    // the window text. Any other type opens the window without it.
                                    switch (orderType)
                                    {
                                        case Constants.OrderType.Market:
                                        case Constants.OrderType.Limit:
                                        case Constants.OrderType.StopLoss:
                                        case Constants.OrderType.MarketOnOpen:
                                        case Constants.OrderType.MarketOnClose:
                                        case Constants.OrderType.LimitOnOpen:
                                            string tradeStatus = Themes.CurrentTheme;
                                            if (tradeStatus == StringTable.Get(13950))
                                            {
                                                SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
                                            }
                                            else if (tradeStatus == StringTable.Get(19682))
                                            {
                                                SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
                                            }
                                            break;
                                    }

                                    bool _isActiveTool = AddWindowIndentifies(StringTable.Get(19691), true);
                                    OrderWindow.SetDefaultFocus();
                                }
                                else
                                {
                                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19764), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                }
                            }
                        }
                        else
                        {
                            // With no focused market watch, a default order is built and its
                            // exchange is chosen from whichever exchange is open.
                            OrderInfo order = new OrderInfo();
                            order.OrderType = orderType;
                            order.OrderTradeType = orderTradeType;
                            if (Constants.IsOrdTypeRb)
                            {
                                Constants.OrderPriceType priceType;
                                if (Enum.TryParse(StringTable.Get(19920), out priceType))
                                    order.PriceType = priceType;
                            }

                            // Tries the primary exchange first (i = 0) and then the secondary (i =
                            // 1). The first one reported Open becomes the order's exchange. If
                            // neither is open, ExchangeName stays as CreateNewOrder left it, and
                            // IsValidOrderInfo below decides.
                            for (int i = 0; i < 2; i++)
                            {
                                Constants.TradeStatus exchangeStatus;
                                string exchangeName;
                                if (i == 0)
                                {
                                    exchangeStatus = Constants.NSEEQTradeStatus;
                                    exchangeName = StringTable.Get(13543);
                                }
                                else
                                {
                                    exchangeStatus = Constants.NSEFONTradeStatus;
                                    exchangeName = StringTable.Get(13550);
                                }
                                if (exchangeStatus == Constants.TradeStatus.Open)
                                {
                                    order.ExchangeName = exchangeName;
                                    order.OrderType = orderType;
                                    order.OrderTradeType = orderTradeType;
                                    break;
                                }
                            }

                            order.NewOrderStatus = Constants.NewOrderStatus.Default;
                            if (!IsValidOrderInfo(order))
                                return;

                            order.CustomerID = CustomerInfo.CustId;

                            if (OrderTypeRights.IsShowOrderWindow())
                            {
                                this.SetCurrentOrder(order);
                                AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
                                this.OrderStatisticsEvent(order);
                                OrderWindow.expClicked = false;
                                OrderWindow.PendingOrderType = Constants.OrderType.Market;
                                OrderWindow.SetOrder(order);
                                // On this path and in the unlock path, only Market, Limit and
                                // MarketOnClose get the status suffix.
                                if (orderType == Constants.OrderType.Market || orderType == Constants.OrderType.Limit || orderType == Constants.OrderType.MarketOnClose)
                                {
                                    string tradeStatus = Themes.CurrentTheme;
                                    if (tradeStatus == StringTable.Get(13950))
                                    {
                                        SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
                                    }
                                    else if (tradeStatus == StringTable.Get(19682))
                                    {
                                        SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
                                    }
                                }
                            }
                            else
                            {
                                CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19764), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                MessageBoxIcon.Information, SetButtonFocus.None);
                            }
                        }
                    }
                    else
                    {
                        CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                      MessageBoxIcon.Information, SetButtonFocus.None);
                    }
                }
                else
                {
                    GeneralEvents.Reference.WriteLog(StringTable.Get(10787));
                    //UnLocked succesfully
                    if (MainWindow.Reference.IsUnlockSucces)
                    {
                        if (IsValidLogin)
                        {
                            if (!String.IsNullOrEmpty(Constants.LastFocusedMarketWatch) && (FeedServerExchanges.DicMarketWatchCollection.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch)))
                            {
                                OrderInfo order = null;

                                if (!String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                                {
                                    order = GetNewOrderWindowData(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], orderType, orderTradeType, Ignite);

                                    if (order == null)
                                    {
                                        CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                        MessageBoxIcon.Information, SetButtonFocus.None);
                                    }
                                    else
                                    {
                                        if (!IsValidOrderInfo(order))
                                            return;
                                    }
                                }
                                else
                                {
                                    order = new OrderInfo();
                                }

                                if (OrderTypeRights.IsShowOrderWindow())
                                {
                                    this.SetCurrentOrder(order);
                                    AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
                                    this.OrderStatisticsEvent(order);
                                    OrderWindow.expClicked = false;
                                    OrderWindow.PendingOrderType = Constants.OrderType.Market;
                                    OrderWindow.SetOrder(order);

                                    if (orderType == Constants.OrderType.Market || orderType == Constants.OrderType.Limit || orderType == Constants.OrderType.MarketOnClose)
                                    {
                                        string tradeStatus = Themes.CurrentTheme;
                                        if (tradeStatus == StringTable.Get(13950))
                                        {
                                            SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
                                        }
                                        else if (tradeStatus == StringTable.Get(19682))
                                        {
                                            SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
                                        }
                                    }

                                    bool _isActiveTool = AddWindowIndentifies(StringTable.Get(19691), true);
                                    OrderWindow.SetDefaultFocus();
                                }
                                else
                                {
                                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19764), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                }
                            }
                        }
                        else
                        {
                            CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                            MessageBoxIcon.Information, SetButtonFocus.None);
                        }
                        // The unlock flag is consumed by one call. The next call while the
                        // terminal is still locked does nothing until another unlock sets it
                        // again.
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Builds an order from the focused market-watch row or from exchange defaults, applies
        /// buy/sell, SAM and product rules, and opens it in the order window.
        /// </summary>
        public void MarketWatchOrder(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, bool IsIgnite = false, bool isSAM = false, bool isMarketOrder = false)
        {
            try
            {
                if (!IsValidLogin)
                    return;

                if (!IsValidLogin)
                {
                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return;
                }
                IOrder order = null;
                Tick token = null;
                IPlan plan = null;
                // Builds the order from the selected row of the focused market watch. If no watch
                // is focused, a default order is built from the first selected segment instead.
                if (FeedServerExchanges.DicMarketWatchCollection.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                {
                    if (FeedServerExchanges.DicMarketWatchCollection.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                    {
                        if (IsIgnite == true)
                        {
                            MarketWatchItem objMarketWatchItem = GetSelectedRow(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);
                            Exchange selectedExchange;
                            // A row without an exchange falls back to the first selected segment.
                            // If no exchanges are loaded at all, the method returns with no
                            // message.
                            if (String.IsNullOrEmpty(objMarketWatchItem.Exchange))
                            {
                                if (Constants.lstExchange.Count > 0)
                                {
                                    selectedExchange = Constants.lstExchange[0];
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                selectedExchange = (Exchange)Enum.Parse(typeof(Exchange), objMarketWatchItem.Exchange);
                            }
                            // Ignite plans are offered only for NSE and BSE. Any other exchange
                            // shows a message and stops.
                            switch (selectedExchange)
                            {
                                case Exchange.NSE:
                                case Exchange.BSE: plan = GetAllowedOrderPlan(selectedExchange);
                                    break;
                                default:
                                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                    return;
                            }
                            // With no allowed plan, the user is asked whether to create one.
                            // NotSet or False aborts. Any other answer continues with a null plan.
                            if (plan == null)
                            {
                                PlanWindow planWindow = GetPlanCreationAction(selectedExchange, null);
                                switch (planWindow)
                                {
                                    case PlanWindow.NotSet:
                                    case PlanWindow.False:
                                        return;
                                }
                            }

                        }
                        order = GetGeneratedOrderByRefactor(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch],
                                        advOrderType, buySellType, plan, productType, ref token);
                    }
                }
                else
                {
                    // If no exchange is loaded and no watch is focused, order stays null and
                    // nothing is shown.
                    if (Constants.lstExchange.Count > 0)
                    {
                        if (IsIgnite == true)
                        {
                            Exchange selectedExchange = Constants.lstExchange[0];
                            switch (selectedExchange)
                            {
                                case Exchange.NSE:
                                case Exchange.BSE:
                                    plan = GetAllowedOrderPlan(Constants.lstExchange[0]);
                                    break;
                                default:
                                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(20034), Constants.MessageBoxCaption, MessageBoxButton.OK,
                                    MessageBoxIcon.Information, SetButtonFocus.None);
                                    return;
                            }

                            if (plan == null)
                            {
                                PlanWindow planWindow = GetPlanCreationAction(Constants.lstExchange[0], null);
                                switch (planWindow)
                                {
                                    case PlanWindow.NotSet:
                                    case PlanWindow.False:
                                        return;
                                    // Confirming plan creation builds an SL_Limit Normal order
                                    // with no plan, regardless of the advOrderType passed in.
                                    case PlanWindow.True:
                                        order = OrderFactory.GetOrderObject(Constants.lstExchange[0],
                                            AdvOrderType.SL_Limit, null, ProductType.Normal);
                                        break;
                                }
                            }
                            else
                            {
                                order = OrderFactory.GetOrderObject(Constants.lstExchange[0],
                                    advOrderType, plan, ProductType.Normal);
                            }
                        }
                        else
                        {
                            // Outside Ignite the plan is always null here.
                            order = OrderFactory.GetOrderObject(Constants.lstExchange[0],
                                    advOrderType, plan, ProductType.Normal);
                        }
                    }
                }
                if (order != null)
                {
                    order.BuySell = buySellType;
                    order.IsSAM = isSAM;
                    // For BSEFO and NSEFO stop-loss orders, both limit and market, the price is
                    // cleared and the product is forced to CarryForward, whatever productType the
                    // caller asked for. Every other exchange or order type keeps the caller's
                    // product.
                    if (order.Exchange == Exchange.BSEFO || order.Exchange == Exchange.NSEFO)
                    {
                        if (order.AdvOrderType == AdvOrderType.SL_Limit
                            || order.AdvOrderType == AdvOrderType.SL_Market)
                        {
                            order.OrderPrice = 0;
                            order.ProductType = ProductType.CarryForward;
                        }
                        else
                        {
                            order.ProductType = productType;
                        }
                    }
                    else
                    {
                        order.ProductType = productType;
                    }
                    PopulateOrder(order, token);
                    // The price is zeroed only after PopulateOrder has run. PopulateOrder
                    // therefore sees the order with the price it was built with, and only the
                    // order object is changed afterwards.
                    if (isMarketOrder == true)
                    {
                        order.OrderPrice = 0;
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
            }
        }

        /// <summary>
        /// Tries a bracket/cover order from the focused market watch first. Otherwise it falls back
        /// to the plain market-watch order.
        /// </summary>
        public void MarketWatchOrder(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, Constants.IgOrderType ignOrdType, bool IsIgnite = false, bool isSAM = false, bool isMarketOrder = false)
        {
            try
            {
                if (!IsValidLogin)
                    return;

                if (!IsValidLogin)
                {
                    CustomMessageBoxResult _result = MsgBox.Show(StringTable.Get(19933), Constants.MessageBoxCaption, MessageBoxButton.OK,
                    MessageBoxIcon.Information, SetButtonFocus.None);
                    return;
                }

                if (FeedServerExchanges.DicMarketWatchCollection.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch))
                {
                    // The focused watch must contain at least one item before the bracket/cover
                    // order is tried.
                    if (FeedServerExchanges.DicMarketWatchCollection.Count > 0 && !String.IsNullOrEmpty(Constants.LastFocusedMarketWatch) &&
                        FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Count > 0)
                    {
                        // The bracket/cover path runs only when GetCurrentOrderStatus returns
                        // false for the focused watch. Once taken, the method returns even when
                        // the tuple or its order is null, so nothing falls through to the plain
                        // overload.
                        if (GetCurrentOrderStatus(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]) == false)
                        {
                            Tuple<IOrder, Tick> objTuple = GetGeneratedOrderByBOCO(FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch],
                                buySellType, ignOrdType, isSAM);
                            if (objTuple != null)
                            {
                                if (objTuple.Item1 != null)
                                {
                                    // SAM is set only when it is true. It is never explicitly
                                    // cleared on this path.
                                    if (isSAM == true)
                                    {
                                        objTuple.Item1.IsSAM = isSAM;
                                    }
                                    if (isMarketOrder == true)
                                    {
                                        objTuple.Item1.OrderPrice = 0;
                                    }
                                    PopulateOrder(objTuple.Item1, objTuple.Item2);
                                }
                            }
                            return;
                        }
                    }
                }
                // This fallback is reached when the watch is empty, unfocused, or the status check
                // is true. isMarketOrder is not passed on, so the plain overload always runs here
                // with its default of false and the price is never zeroed on this route.
                MarketWatchOrder(advOrderType, buySellType, productType, IsIgnite, isSAM);
            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogError(ex);
            }
        }

		/// <summary>
		/// Records the opened order for usage statistics. A failure here is logged and swallowed,
		/// so it never blocks opening the window.
		/// </summary>
		private void OrderStatisticsEvent(Pelralix.TradeTiger.Global.OrderInfo ordInfo)
		{
			try
			{
				Pelralix.TradeTiger.Global.UAT.UATOrder_Open clsOpenOrder = new UATOrder_Open();
				clsOpenOrder.OrderType = ordInfo.OrderType.ToString();
				// The statistics key is the exchange and the scrip code joined by the string-table
				// separator.
				clsOpenOrder.ScripName = ordInfo.Exchange + StringTable.Get(1415) + ordInfo.ScripCode;
				UATLogger.Log(clsOpenOrder);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(StringTable.Get(19873), ex);
			}
		}
    }
}
