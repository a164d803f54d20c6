/*
 * Shows and hides the cash and derivatives report pop-outs, sets which order buttons are enabled
 * from the user's trade rights, and loads scrip master files into the per-exchange lookup tables.
 * Report show/hide follows the ShowSeparateReportsWnd setting. When it is off, one shared report
 * window held by MyReports is used. When it is on, every tool window in dockSiteMain is checked
 * and matched by its KeyProperty value ("COReport" for cash, "DEReport" for derivatives). The
 * scrip master loader stores the file path and the deserialized result in the fields hu and hv,
 * and fills the chosen exchange's master dictionary and its reverse map keyed by long name. It
 * then saves an encrypted local copy only when something was loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Themes;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Tools;
using Application = System.Windows.Application;
using Microsoft.Win32;
using System.Diagnostics;
using System.ServiceModel;
using Pelralix.TradeTiger.OptionChain;
using FeedStructures;
using KeyValue = System.Collections.Generic.KeyValuePair<string, string>;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using Pelralix.TradeTiger.TradeTigerLayer;
using System.Net.NetworkInformation;
using Pelralix.TradeTiger.TS.Equity;
using Constants = Pelralix.TradeTiger.Global.Constants;
using PrimaryParams = Pelralix.TradeTiger.Global.PrimaryParams;
using Pelralix.TradeTiger.StockBoard;
using DevExpress.Xpf.Bars;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Resources;
using Pelralix.TradeTiger.SpanCalculator;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Windows.Input;
using Window = System.Windows.Window;
using MenuItem = System.Windows.Controls.MenuItem;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using ToolTip = System.Windows.Controls.ToolTip;
using MessageBoxOptions = System.Windows.MessageBoxOptions;
using TextBox = System.Windows.Controls.TextBox;
using System.Management;
using Pelralix.TradeTiger.Chart;
using System.Windows.Controls.Primitives;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{
		#region C - OrderReport PopOuts - Show & Hide

		private void CashRptPopOuts_Show()
		{
			try
			{
				// With separate report windows off, only the shared all-cash pop-out is handled;
				// the last argument is true only when its tool window is set and still exists.
				if (!Properties.Settings.Default.ShowSeparateReportsWnd)
				{
					ShowPopout(ToolWndAllCashReport, MyReports.Reference.AllCashRptWindow, () => ToolWindow_CloseCashReportPopOut(null, null), (ToolWndAllCashReport != null && WindowExists(ToolWndAllCashReport)));
				}
				else
				{
					// ShowPopout is called for every tool window in the dock site, not just cash
					// ones. The key and existence check goes in as the last argument, and the
					// content cast gives null for windows whose content is not a CashReportWindow.
					foreach (ToolWindow wnd in Docker.GetToolWindows(dockSiteMain))
					{
						CashReportWindow rptWnd = wnd.GetWindowContent() as CashReportWindow;
						ShowPopout(wnd, rptWnd, () => ToolWindow_CloseCashReportPopOut(null, null), (wnd.GetValue(KeyProperty).Equals("COReport") && WindowExists(wnd)));
					}
				}
			}
			catch (Exception exception)
			{
				// The logged label is the same one the other report methods use and does not name
				// this method; only the stack trace part of the message shows where the failure
				// happened.
				XLogHelper.TraceLogger.Error("OnConnected" + Constants.vbNewLine + "Error:=" + exception.Message + Constants.vbNewLine + "StackTrace:=" + exception.StackTrace);
			}
		}

		private void CashRptPopOuts_Hide()
		{
			try
			{
				// The shared cash window is closed only if MyReports already holds one; otherwise
				// nothing happens.
				if (!Properties.Settings.Default.ShowSeparateReportsWnd)
				{
					if (MyReports.Reference.AllCashRptWindow != null)
					{
						MyReports.Reference.AllCashRptWindow.CloseRptWindow();
					}
				}
				else
				{
					foreach (ToolWindow wnd in Docker.GetToolWindows(dockSiteMain))
					{
						// Only windows keyed "COReport" that still exist are closed. The as-cast
						// plus null check skips a window whose content is of another type.
						if (wnd.GetValue(KeyProperty).Equals("COReport"))
						{
							if (WindowExists(wnd))
							{
								var rptWnd = wnd.GetWindowContent() as CashReportWindow;
								if (rptWnd != null)
								{
									rptWnd.CloseRptWindow();
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				XLogHelper.TraceLogger.Error("OnConnected" + Constants.vbNewLine + "Error:=" + exception.Message + Constants.vbNewLine + "StackTrace:=" + exception.StackTrace);
			}
		}

		private void DRVRptPopOuts_Show()
		{
			try
			{
				// Unlike the cash variant, both modes here filter before calling ShowPopout: the
				// shared window must be set and exist, and a separate window must carry the
				// "DEReport" key and exist.
				if (!Properties.Settings.Default.ShowSeparateReportsWnd)
				{
					if (ToolWndAllDerivativesReport != null)
					{
						if (WindowExists(ToolWndAllDerivativesReport))
						{
							ShowPopout(ToolWndAllDerivativesReport, MyReports.Reference.AllDerivativesRptWindow, () => ToolWindow_CloseCashReportPopOut(null, null));
						}
					}
				}
				else
				{
					foreach (ToolWindow wnd in Docker.GetToolWindows(dockSiteMain))
					{
						if (wnd.GetValue(KeyProperty).Equals("DEReport"))
						{
							if (WindowExists(wnd))
							{
								FNOReportWindow rptWnd = wnd.GetWindowContent() as FNOReportWindow;
								ShowPopout(wnd, rptWnd, () => ToolWindow_CloseCashReportPopOut(null, null));
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				XLogHelper.TraceLogger.Error("OnConnected" + Constants.vbNewLine + "Error:=" + exception.Message + Constants.vbNewLine + "StackTrace:=" + exception.StackTrace);
			}
		}

		private void DRVRptPopOuts_Hide()
		{
			try
			{
				// Closing the shared derivatives window depends only on its tool window host
				// existing; the report window reference itself is used directly.
				if (!Properties.Settings.Default.ShowSeparateReportsWnd)
				{
					if (ToolWndAllDerivativesReport != null)
					{
						if (WindowExists(ToolWndAllDerivativesReport))
						{
							MyReports.Reference.AllDerivativesRptWindow.CloseRptWindow();
						}
					}
				}
				else
				{
					foreach (ToolWindow wnd in Docker.GetToolWindows(dockSiteMain))
					{
						if (wnd.GetValue(KeyProperty).Equals("DEReport"))
						{
							if (WindowExists(wnd))
							{
								FNOReportWindow rptWnd = wnd.GetWindowContent() as FNOReportWindow;
								if (rptWnd != null)
								{
									rptWnd.CloseRptWindow();
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				XLogHelper.TraceLogger.Error("OnConnected" + Constants.vbNewLine + "Error:=" + exception.Message + Constants.vbNewLine + "StackTrace:=" + exception.StackTrace);
			}
		}

		#endregion

		#region PBCLient Tool

		private void ClearExchCmb()
		{
			try
			{
				// Setting ItemsSource to null unbinds the combo and removes all of its items
				// before the text box is emptied.
				cmbPBClientList.ItemsSource = null; 
				akf.Text = string.Empty;
			}
			catch (Exception ex)
			{
				XLogHelper.TraceLogger.Error("ClearExchCmb:= " + ex.Message);
			}
		}
		#endregion
		
		#region F-Ordering 

		#region F- Method CheckPlaceOrderButtonStatus

		private void CheckPlaceOrderButtonStatus()
		{
			try
			{
				// aan is shown only when two conditions hold: the application is not MobileTiger
				// and the owner trade right is not Hidden. Under MobileTiger it is always
				// collapsed.
				if ((Constants.AppID != Constants.AppIDs.MobileTiger))
				{
					aan.Visibility = (PrimaryParams.Reference.RightManager.OwnerTradeStatus != Constants.TradeStatus.Hidden) ? Visibility.Visible : Visibility.Collapsed;
				}
				else
				{
					aan.Visibility = Visibility.Collapsed;
				}

				// Each control below is enabled unless its matching right is Hidden; any other
				// status, whatever its value, enables it.
				if (PrimaryParams.Reference.RightManager.BuyCallTradeStatus == Constants.TradeStatus.Hidden)
				{
					pf.IsEnabled = false;
				}
				else
				{
					pf.IsEnabled = true;
				}

				if (PrimaryParams.Reference.RightManager.SellPutTradeStatus == Constants.TradeStatus.Hidden)
				{
					pg.IsEnabled = false;
				}
				else
				{
					pg.IsEnabled = true;
				}

				if (PrimaryParams.Reference.RightManager.CommodityTradeStatus == Constants.TradeStatus.Hidden)
				{
					pj.IsEnabled = false;
				}
				else
				{
					pj.IsEnabled = true;
				}

                var optionStartegyTradeStatus = PrimaryParams.Reference.RightManager.OptionStategyTradeStatus;

				// ph and MG share one right, so they are always enabled or disabled together.
				if (PrimaryParams.Reference.RightManager.CurrencyTradeStatus == Constants.TradeStatus.Hidden)
				{
					ph.IsEnabled = false;
					MG.IsEnabled = false;
				}
				else
				{
					ph.IsEnabled = true;
					MG.IsEnabled = true;
				}

				// LG is disabled only when both the buy/call and the sell/put rights are Hidden;
				// one visible right is enough to enable it.
				if (PrimaryParams.Reference.RightManager.BuyCallTradeStatus == Constants.TradeStatus.Hidden && PrimaryParams.Reference.RightManager.SellPutTradeStatus == Constants.TradeStatus.Hidden)
				{
					LG.IsEnabled = false;
				}
				else
				{
					LG.IsEnabled = true;
				}

				// NG is disabled only when both the commodity and the option strategy rights are
				// Hidden.
				if (PrimaryParams.Reference.RightManager.CommodityTradeStatus == Constants.TradeStatus.Hidden && PrimaryParams.Reference.RightManager.OptionStategyTradeStatus == Constants.TradeStatus.Hidden)
				{
					NG.IsEnabled = false;
				}
				else
				{
					NG.IsEnabled = true;
				}

				if (PrimaryParams.Reference.RightManager.MFTradeStatus == Constants.TradeStatus.Hidden)
				{
					pi.IsEnabled = false;
				}
				else
				{
					pi.IsEnabled = true;
				}
			}
			catch (Exception exception)
			{
				XLogHelper.TraceLogger.Error("CheckPlaceOrderButtonStatus:= " + exception.Message);
			}
		}

		#endregion
		
		#endregion

		#region F - Updating Scrip Master V2

		#region F - Method PrepareScripMasterCahRDerivatives

		/// <summary>
		/// The update name picks both the file to read and the exchange to fill. This method has no
		/// try/catch, so an exception in any case goes to the caller, and the encrypted save at the
		/// end does not run.
		/// </summary>
		private void PrepareScripMasterCahRDerivatives(string updatePictureName)
		{
			// hu and hv are fields, not locals. When no case assigns hv (a null name, the index
			// case, or a name not listed), hv stays null and the save step below is skipped.
			hv = null;
			if (updatePictureName != null)
			{
				switch (updatePictureName)
				{
					#region GENERAL NSE

					case "SERUpdateCashRNC":
						{
							hu = FoldersPath.Reference.ScripMaster + @"ScripF_NC.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.NCExchange.DicScripMaster = hv.DicMasterColleciton;
								// The bitwise | evaluates both sides, and both index fields are
								// assigned when either is non-null. A null side is therefore still
								// copied over, replacing the exchange's previous value with null.
								if ((hv.DicIndexMasterColl != null) | (hv.DicListIndexgroup != null))
								{
									PrimaryParams.Reference.NCExchange.DicCashIndexMaster = hv.DicIndexMasterColl;
									PrimaryParams.Reference.NCExchange.ListIndexgroup = hv.DicListIndexgroup;
								}
								foreach (var data in PrimaryParams.Reference.NCExchange.DicScripMaster)
								{
									Assert(data.Value, "NC scrip");
									// The reverse map is keyed by each scrip's long name, mapping
									// it back to the scrip entry.
									PrimaryParams.Reference.NCExchange.ReverseScripMaster.Add(data.Value.LongName, (CashScripMaster)data.Value);
								}
							}
						}
						break;

					#endregion

					#region GENERAL BSE

					case "SERUpdateCashRBC":
						{
							hu = FoldersPath.Reference.ScripMaster + @"ScripF_BC.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.BCExchange.DicScripMaster = hv.DicMasterColleciton;
								if ((hv.DicIndexMasterColl != null) | (hv.DicListIndexgroup != null))
								{
									PrimaryParams.Reference.BCExchange.DicCashIndexMaster = hv.DicIndexMasterColl;
									PrimaryParams.Reference.BCExchange.ListIndexgroup = hv.DicListIndexgroup;
								}
								foreach (var data in PrimaryParams.Reference.BCExchange.DicScripMaster)
								{
									Assert(data.Value, "BC scrip");
									PrimaryParams.Reference.BCExchange.ReverseScripMaster.Add(data.Value.LongName, (CashScripMaster)data.Value);
								}
							}
						}
						break;

					case "SERUpdateCashRIndex":
						{
							hu = FoldersPath.Reference.ScripMaster + @"IndexMaster_v2.v2";
						}
						break;

					#endregion

					#region GENERAL NFO

					case "SERUpdateCashRNFO":
						{
							hu = FoldersPath.Reference.ScripMaster + @"ScripF_FO.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								int count = 0;
								// The explicit cast requires the deserialized collection to really
								// be a Dictionary<string, DerScripMaster>; a different runtime
								// type throws InvalidCastException.
								PrimaryParams.Reference.NFExchange.DicScripMaster = (Dictionary<string, DerScripMaster>)hv.DicMasterColleciton;
								if ((hv.DicIndexMasterColl != null) | (hv.DicListIndexgroup != null))
								{
									PrimaryParams.Reference.NFExchange.DicFOIndexMaster = hv.DicIndexMasterColl;
									PrimaryParams.Reference.NFExchange.ListIndexgroup = hv.DicListIndexgroup;
								}

								foreach (var data in PrimaryParams.Reference.NFExchange.DicScripMaster)
								{
									Assert(data.Value, "NFO scrip");
									// Entries with a null long name are left out of the reverse
									// map and counted instead.
									if (data.Value.LongName != null)
									{
										// For index futures, Name becomes the long name up to its
										// first space, for example "FUTIDX-XYZ ABC" gives
										// "FUTIDX-XYZ". This needs a space in such names, because
										// IndexOf returns -1 and Substring(0, -1) throws.
										if (data.Value.LongName.Contains("FUTIDX-"))
										{
											data.Value.Name = data.Value.LongName.Substring(0, data.Value.LongName.IndexOf(' '));
										}
										PrimaryParams.Reference.NFExchange.ReverseScripMaster.Add(data.Value.LongName, (DerScripMaster)data.Value); }
									else { count += 1; XLogHelper.TraceLogger.Info(count);}
								}
							}
						}
						break;

					#endregion

					#region GENERAL BFO

					case "SERUpdateCashRBFO":
						{
							hu = FoldersPath.Reference.ScripMaster + @"ScripF_BFO.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.BFExchange.DicScripMaster = (Dictionary<string, DerScripMaster>)hv.DicMasterColleciton;
								if ((hv.DicIndexMasterColl != null) | (hv.DicListIndexgroup != null))
								{
									PrimaryParams.Reference.BFExchange.DicFOIndexMaster = hv.DicIndexMasterColl;
									PrimaryParams.Reference.BFExchange.ListIndexgroup = hv.DicListIndexgroup;
								}
								foreach (var data in PrimaryParams.Reference.BFExchange.DicScripMaster)
								{
									Assert(data.Value, "BFO scrip");
									// Every BFO entry's Name is cut at the first space with no
									// null or space check. Each long name must be non-null and
									// contain a space, or this line throws.
									data.Value.Name = data.Value.LongName.Substring(0, data.Value.LongName.IndexOf(' '));
									PrimaryParams.Reference.BFExchange.ReverseScripMaster.Add(data.Value.LongName, (DerScripMaster)data.Value);
								}
							}
						}
						break;

					#endregion

					#region GENERAL MCX

					case "SERUpdateCashRMCX":
						{
							hu = FoldersPath.Reference.ScripMaster + @"ScripF_MX.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.MXExchange.DicScripMaster = (Dictionary<string, CommScripMaster>)hv.DicMasterColleciton;
								foreach (var data in PrimaryParams.Reference.MXExchange.DicScripMaster)
								{
									Assert(data.Value, "MCX scrip");
									// For MCX the long name itself is shortened to its first word,
									// for example "ABCD XY" becomes "ABCD". The shortened text is
									// the key used in the reverse map. Two entries sharing a first
									// word produce the same key.
									if (!string.IsNullOrEmpty(data.Value.LongName) && data.Value.LongName.Contains(' '))
									{
										data.Value.LongName = data.Value.LongName.Substring(0, data.Value.LongName.IndexOf(' '));
									}
									else
									{
										// A null, empty or single-word long name is kept
										// unchanged, so a null long name reaches the reverse map
										// Add as its key.
										data.Value.LongName = data.Value.LongName;
									}
									PrimaryParams.Reference.MXExchange.ReverseScripMaster.Add(data.Value.LongName, (CommScripMaster)data.Value);
								}
							}
						}
						break;

					#endregion

					#region GENERAL NCX

					case "SERUpdateCashRNCX":
						{
							hu = FoldersPath.Reference.ScripMaster + @"ScripF_NX.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.NXExchange.DicScripMaster = (Dictionary<string, CommScripMaster>)hv.DicMasterColleciton;
								foreach (var data in PrimaryParams.Reference.NXExchange.DicScripMaster)
								{
									Assert(data.Value, "NCX scrip");
									// NCX uses the same first-word shortening of the long name as
									// MCX, and the shortened value is the reverse map key.
									if (!string.IsNullOrEmpty(data.Value.LongName) && data.Value.LongName.Contains(' '))
									{
										data.Value.LongName = data.Value.LongName.Substring(0, data.Value.LongName.IndexOf(' '));
									}
									else
									{
										data.Value.LongName = data.Value.LongName;
									}
									PrimaryParams.Reference.NXExchange.ReverseScripMaster.Add(data.Value.LongName, (CommScripMaster)data.Value);
								}
							}
						}
						break;

					#endregion

					#region GENERAL CDS

					case "SERUpdateCashRCDS":
						{
							hu = FoldersPath.Reference.ScripMaster + "ScripF_NS.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.RMExchange.DicScripMaster = (Dictionary<string, CurrencyScripMaster>)hv.DicMasterColleciton;
								foreach (var data in PrimaryParams.Reference.RMExchange.DicScripMaster)
								{
									Assert(data.Value, "CDS scrip");
                                    ((DerScripMaster)data.Value).Name = data.Value.LongName.IndexOf(' ') != -1 ? data.Value.LongName.Substring(0,data.Value.LongName.IndexOf(' ')) : data.Value.LongName;

									PrimaryParams.Reference.RMExchange.ReverseScripMaster.Add(data.Value.LongName.ToString(), (CurrencyScripMaster)data.Value);
								}
							}
						}
						break;

					#endregion

					#region GENERAL CDS

					case "SERUpdateCashRNCDS":
						{
							hu = FoldersPath.Reference.ScripMaster + "ScripF_RN.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);
							if (hv != null)
							{
								PrimaryParams.Reference.RNExchange.DicScripMaster = (Dictionary<string, CurrencyScripMaster>)hv.DicMasterColleciton;
								foreach (var data in PrimaryParams.Reference.RNExchange.DicScripMaster)
								{
                                    // A long name without a space keeps its whole text as the
                                    // short name, so such entries do not throw here.
                                    if (data.Value.LongName.IndexOf(' ') != -1)
                                    {
                                        ((DerScripMaster)data.Value).Name = data.Value.LongName.Substring(0, data.Value.LongName.IndexOf(' '));
                                    } else
                                    {
                                        ((DerScripMaster)data.Value).Name = data.Value.LongName;
                                    }

									// Here the name is set before Assert runs, while the other
									// cases call Assert first.
									Assert(data.Value, "RN scrip");
									PrimaryParams.Reference.RNExchange.ReverseScripMaster.Add(data.Value.LongName.ToString(), (CurrencyScripMaster)data.Value);
								}
							}
						}
						break;

					#endregion

					#region GENERAL MF

					case "SERUpdateCashRMF":
						{
							hu = FoldersPath.Reference.ScripMaster + @"MFScripMaster.v2";
							hv = ScripMaster_Methods.DeserializeScripMasterV2(this, hu);

							if (hv != null)
							{
								PrimaryParams.Reference.MFExchange.DicScripMaster = (Dictionary<string, MFMaster>)hv.DicMasterColleciton;
								// Mutual fund entries get no Assert call and no name trimming;
								// each long name goes straight in as its reverse map key.
								foreach (var data in PrimaryParams.Reference.MFExchange.DicScripMaster)
								{
									PrimaryParams.Reference.MFExchange.ReverseScripMaster.Add(data.Value.LongName, data.Value);
								}
							}
						}
						break;

					#endregion
				}
			}

			// The update name passed in becomes the identifier for the encrypted local copy, so
			// each exchange's data is saved under its own name. The log line records the saved
			// data's LocalVersion.
			if (hv != null)
			{
				EncryptText.CreateEncryptedFile(Constants.ScripMaster_Local, updatePictureName, hv);
				XLogHelper.TraceLogger.Info("#004 - " + updatePictureName+ " : Saved : "+ hv.LocalVersion);
			}
		}

		#endregion

		#endregion
		
		#region I - Method ScipMaster_Methods

		private void ScipMaster_Methods()
		{
			UICHelper.OpenScripMasterCtrlFile(this);
		}

		#endregion

		#region I - Welcome

		private void ShowWelcomeWindow()
		{
			OpenWelcomeWindow();
		}

		#endregion

		#region I - Helper Methods

		private bool IsOrderpadWindow(ToolWindow wnd)
		{
			// True when the window's KeyProperty value equals jj.ToolWindowKey. Equals is called
			// on the stored key, so the window must have a key set.
			return wnd.GetValue(KeyProperty).Equals(jj.ToolWindowKey);
		}

		private bool IsPCWindow(ToolWindow wnd)
		{
			// The key is built by appending jk's text form to "PriceChart", so only the window
			// whose key ends in that exact text matches; other price chart windows return false.
			return (wnd.GetValue(KeyProperty).Equals(@"PriceChart" + jk));
		}
		#endregion
	}
}
