/*
 * Opens the order entry window when an order is requested from the option chain or advanced option
 * chain modules. The public overload gates the request: a locked terminal must first pass the
 * unlock prompt, the network must be available, and only those two modules are routed on. The
 * private overload opens and fills the window and applies a theme for buy, sell and close-position
 * orders. Exceptions in either overload are written to the error log rather than thrown.
 */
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
		public void ShowOrderWindow(Pelralix.TradeTiger.Global.Constants.OrderType orderType, Pelralix.TradeTiger.Global.Constants.OrderTradeType orderTradeType, Pelralix.TradeTiger.Global.OrderInfo ordInfo, Pelralix.TradeTiger.Global.Constants.TTModules module)
		{
			try
			{
				if (!Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
				{
					if (NetworkInterface.GetIsNetworkAvailable())
					{
						// Any other module value falls through the switch, so no window opens and
						// no message is shown; the same happens when the network is unavailable.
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
					UnlockProcess("Please Enter TradeTiger Password to Unlock");
					// UnlockProcess reports its outcome only through this shared flag, so it must
					// be read right after the prompt.
					if (MainWindow.Reference.IsUnlockSucces)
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

						// Clearing the flag means each later locked request needs its own
						// successful unlock.
						MainWindow.Reference.IsUnlockSucces = false;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex);
			}
		}

		private void ShowOrderWindow(Pelralix.TradeTiger.Global.Constants.OrderType ordertype, Pelralix.TradeTiger.Global.OrderInfo currentOrder)
		{
			try
			{
				// The order is set, themed and registered only when OpenOrder returns true; false
				// leads to the connection error message.
				if (OrderWindow.OpenOrder(currentOrder))
				{
					OrderWindow.SetOrder(currentOrder);

					if (ordertype == Constants.OrderType.Buy || ordertype == Constants.OrderType.Sell || ordertype == Constants.OrderType.ClosePosition)
					{
						string themeName = Themes.CurrentTheme;
						// Only the two recognised themes set a window theme; the name suffix
						// depends on the theme, and any other theme leaves it unchanged.
						if (themeName == StringTable.Get(13950))
							Reference.SetWindowTheme(StringTable.Get(19691), ordertype.ToString() + StringTable.Get(19702));
						else if (themeName == StringTable.Get(19682))
							Reference.SetWindowTheme(StringTable.Get(19691), ordertype.ToString() + StringTable.Get(19751));
					}

					bool result = Reference.AddWindowIndentifies(StringTable.Get(19691), true);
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










	}
}
