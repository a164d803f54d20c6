using StringTable = global::TradeTiger.StringTable;
using System;
using System.Net.NetworkInformation;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Handler for when the order tool window is undocked to float. It makes the floating
		/// container size itself to the order content, then refreshes the layout.
		/// </summary>
		private void OrderWindowFloated(object sender, string windowName, int left, int top)
		{
			try
			{
				TradeTigerClient ttClient = Instance;

				if (ttClient.ToolWndOrder != null)
					ttClient.ToolWndOrder.FloatSizingBehavior = FloatSizingBehavior.SizeToContent;

				// This runs even when ToolWndOrder is null, and then throws a
				// NullReferenceException. The catch only logs the message, without the stack
				// trace.
				ttClient.UpdateOrderWindowContainer(ttClient.ToolWndOrder.Parent as ToolWindowContainer);

				orderWindowControl.UpdateLayout();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteLog(ex.Message);
			}
		}



		/// <summary>
		/// Entry point for the option chain screens. Only OptionChain and AdvanceOptioChain open a
		/// window; any other module value does nothing. Unlike the other entry points, this one
		/// shows no message when the network is down.
		/// </summary>
		public void ShowOrderWindow(Pelralix.TradeTiger.Global.Constants.OrderType orderType, Pelralix.TradeTiger.Global.Constants.OrderTradeType orderTradeType, Pelralix.TradeTiger.Global.OrderInfo ordInfo, Pelralix.TradeTiger.Global.Constants.TTModules module)
		{
			try
			{
				if (!Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
				{
					if (NetworkInterface.GetIsNetworkAvailable())
					{
						switch (module)
						{
							// Show from OC or AOC ...
							case Pelralix.TradeTiger.Global.Constants.TTModules.OptionChain:
							case Pelralix.TradeTiger.Global.Constants.TTModules.AdvanceOptioChain:
								ShowOrderWindow(orderType, ordInfo);
								break;
						}
					}
				}
				else
				{
					ShowUnlockTerminal("Please Enter TradeTiger Password to Unlock");
					if (Instance.IsUnlockSucces)
					{
						if (NetworkInterface.GetIsNetworkAvailable())
						{
							switch (module)
							{
								// Show from OC or AOC ...
								case Pelralix.TradeTiger.Global.Constants.TTModules.OptionChain:
								case Pelralix.TradeTiger.Global.Constants.TTModules.AdvanceOptioChain:
									ShowOrderWindow(orderType, ordInfo);
									break;
							}
						}

						// Cleared even when the network is down or the module does not match, so
						// the next call has to unlock again.
						Instance.IsUnlockSucces = false;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex);
			}
		}

		/// <summary>
		/// Opens the window for an order that is already built. It applies no statistics, streaming
		/// link or default focus, unlike the watch-list paths.
		/// </summary>
		private void ShowOrderWindow(Pelralix.TradeTiger.Global.Constants.OrderType ordertype, Pelralix.TradeTiger.Global.OrderInfo currentOrder)
		{
			try
			{
				if (orderWindowControl.OpenOrder(currentOrder))
				{
					orderWindowControl.SetOrder(currentOrder);

					if (ordertype == Constants.OrderType.Buy || ordertype == Constants.OrderType.Sell || ordertype == Constants.OrderType.ClosePosition)
					{
						string themeName = Themes.CurrentTheme;
						if (themeName == StringTable.Get(13950))
							Instance.SetWindowTheme(StringTable.Get(19691), ordertype.ToString() + StringTable.Get(19702));
						else if (themeName == StringTable.Get(19682))
							Instance.SetWindowTheme(StringTable.Get(19691), ordertype.ToString() + StringTable.Get(19751));
					}

					// The return value is not used here.
					bool result = Instance.AddWindowIndentifies(StringTable.Get(19691), true);
				}
				else
				{
					MsgBox.MessageBoxResult messageBoxResult = MsgBox.Show("Terminal is not connected, please connect your internet and try again !", Constants.MessageBoxCaption, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error, MsgBox.SetButtonFocus.First);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex);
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
				UATService.AddOrderOpen(clsOpenOrder);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(StringTable.Get(19873), ex);
			}
		}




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
							if (marketWatchPanel.DicMarketWatchCollection.Count > 0)
							{
								if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
								{
									OrderInfo currentOrder = null;

									if (Convert.ToInt32(Constants.LastFocusedMarketWatch) > 0)
									{
										// The dictionary indexer throws KeyNotFoundException if
										// the focused key is no longer in the collection. The
										// outer catch only logs it, so the user sees nothing.
										currentOrder = ExtensionMethods.CreateOrder(marketWatchPanel.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], orderType, orderTradeType);
									}
									else
									{
										currentOrder = new OrderInfo();
									}

									// A false return from OpenOrder is always reported as lost
									// connectivity, even though network availability was already
									// checked above.
									if (orderWindowControl.OpenOrder(currentOrder))
									{
										SetCurrentOrder(currentOrder);
										Instance.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
										OrderStatisticsEvent(currentOrder);

										// The expander flag and pending order type are reset
										// before SetOrder. This way every newly opened window
										// starts from Buy, whatever orderType was passed in.
										orderWindowControl.expClicked = false;
										orderWindowControl.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

										orderWindowControl.SetOrder(currentOrder);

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
													Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
												else if (themeName == StringTable.Get(19682))
													Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
												break;
										}

										bool result = Instance.AddWindowIndentifies(StringTable.Get(19691), true);

										orderWindowControl.SetDefaultFocus();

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
								currentOrder.PriceType = StringTable.Get(19920);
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

							if (orderWindowControl.OpenOrder(currentOrder))
							{
								SetCurrentOrder(currentOrder);
								Instance.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
								OrderStatisticsEvent(currentOrder);
								orderWindowControl.expClicked = false;
								orderWindowControl.PendingOrderType = Constants.OrderType.Buy;
								orderWindowControl.SetOrder(currentOrder);
								if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
								{
									string themeName = Themes.CurrentTheme;
									if (themeName == StringTable.Get(13950))
										Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
									else if (themeName == StringTable.Get(19682))
										Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
								}

								orderWindowControl.SetDefaultFocus();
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
					ShowUnlockTerminal("Please Enter TradeTiger Password to Unlock");
					if (Instance.IsUnlockSucces)
					{
						if (NetworkInterface.GetIsNetworkAvailable())
						{
							if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
							{
								if (marketWatchPanel.DicMarketWatchCollection.Count > 0)
								{
									if (Convert.ToInt32(Constants.LastFocusedMarketWatch) != 0)
									{
										OrderInfo currentOrder = null;

										if (Convert.ToInt32(Constants.LastFocusedMarketWatch) > 0)
										{
											currentOrder = ExtensionMethods.CreateOrder(marketWatchPanel.DicMarketWatchCollection[Constants.LastFocusedMarketWatch], orderType, orderTradeType);
										}
										else
										{
											currentOrder = new OrderInfo();
										}

										if (orderWindowControl.OpenOrder(currentOrder))
										{
											SetCurrentOrder(currentOrder);
											Instance.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
											OrderStatisticsEvent(currentOrder);

											orderWindowControl.expClicked = false;
											orderWindowControl.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

											orderWindowControl.SetOrder(currentOrder);

											if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
											{
												string themeName = Themes.CurrentTheme;
												if (themeName == StringTable.Get(13950))
													Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
												else if (themeName == StringTable.Get(19682))
													Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
											}

											bool result = Instance.AddWindowIndentifies(StringTable.Get(19691), true);

											orderWindowControl.SetDefaultFocus();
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
									currentOrder.PriceType = StringTable.Get(19920);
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

								if (orderWindowControl.OpenOrder(currentOrder))
								{
									SetCurrentOrder(currentOrder);
									Instance.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
									OrderStatisticsEvent(currentOrder);
									orderWindowControl.expClicked = false;
									orderWindowControl.PendingOrderType = Constants.OrderType.Buy;
									orderWindowControl.SetOrder(currentOrder);
									if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
									{
										string themeName = Themes.CurrentTheme;
										if (themeName == StringTable.Get(13950))
											Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
										else if (themeName == StringTable.Get(19682))
											Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
									}
									bool result = Instance.AddWindowIndentifies(StringTable.Get(19691), true);

									orderWindowControl.SetDefaultFocus();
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
						Instance.IsUnlockSucces = false;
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

						if (orderWindowControl.OpenOrder(currentOrder))
						{
							SetCurrentOrder(currentOrder);
							Instance.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
							OrderStatisticsEvent(currentOrder);

							orderWindowControl.expClicked = false;
							orderWindowControl.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

							orderWindowControl.SetOrder(currentOrder);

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
										Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
									else if (themeName == StringTable.Get(19682))
										Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
									break;
							}

							bool result = Instance.AddWindowIndentifies(StringTable.Get(19691), true);

							orderWindowControl.SetDefaultFocus();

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
					ShowUnlockTerminal("Please Enter TradeTiger Password to Unlock");
					if (Instance.IsUnlockSucces)
					{
						if (NetworkInterface.GetIsNetworkAvailable())
						{
							OrderInfo currentOrder = CreateOrder(orderType, orderTradeType, mktItem);
							currentOrder.NewOrderStatus = orderStatus;

							if (orderWindowControl.OpenOrder(currentOrder))
							{
								SetCurrentOrder(currentOrder);
								Instance.AddLinkForMaximizeFromOrder_Streaming(StringTable.Get(19691));
								OrderStatisticsEvent(currentOrder);

								orderWindowControl.expClicked = false;
								orderWindowControl.PendingOrderType = Pelralix.TradeTiger.Global.Constants.OrderType.Buy;

								orderWindowControl.SetOrder(currentOrder);

								if (orderType == Constants.OrderType.Buy || orderType == Constants.OrderType.Sell || orderType == Constants.OrderType.ClosePosition)
								{
									string themeName = Themes.CurrentTheme;
									if (themeName == StringTable.Get(13950))
										Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19702));
									else if (themeName == StringTable.Get(19682))
										Instance.SetWindowTheme(StringTable.Get(19691), orderType.ToString() + StringTable.Get(19751));
								}

								bool result = Instance.AddWindowIndentifies(StringTable.Get(19691), true);

								orderWindowControl.SetDefaultFocus();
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

						Instance.IsUnlockSucces = false;
					}

				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex);
			}
		}


	}
}
