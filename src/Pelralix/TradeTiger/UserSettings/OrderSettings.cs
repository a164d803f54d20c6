/*
 * A WPF window that edits order settings through an OrderSettingVM, which serves as its
 * DataContext and supplies the tab items. The static Reference property creates a window on first
 * read, and every constructor call also stores the new instance there. The constructor subscribes
 * to two message events, and the Closing handler unsubscribes both and, unless the view model's
 * button flag is set, asks it to cancel edits. On load the tab matching FocusedExchange is
 * selected, so callers set FocusedExchange and FocusedScripName before the window loads.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using CustomMsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.UserSettings
{
	public partial class OrderSettings : Window
	{
		/// <summary>
		/// Backing field for Reference; each constructor call overwrites it, so it holds the most
		/// recently built window.
		/// </summary>
		private static OrderSettings reference;

		private OrderSettingVM orderSettingVM;

		public static OrderSettings Reference
		{
			get
			{
				// The first read builds a window, whose constructor also assigns this field.
				if (reference == null)
				{
					reference = new OrderSettings();
				}
				return reference;
			}
			set
			{
				reference = value;
			}
		}

		public Exchange FocusedExchange { get; set; }

		public string FocusedScripName { get; set; }

		public OrderSettings()
		{
			InitializeComponent();
			reference = this;
			// The remove-then-add pair leaves this instance subscribed exactly once.
			Pelralix.PridaNia.Global.OrderSetting.OnDisplayMessage -= ShowOrderSettingMessage;
			Pelralix.PridaNia.Global.OrderSetting.OnDisplayMessage += ShowOrderSettingMessage;
			orderSettingVM = new OrderSettingVM();
			DataContext = orderSettingVM;
			// The view model closes the window through this callback.
			orderSettingVM.CloseAction = CloseWindow;
			_myTabControl.ItemsSource = orderSettingVM.TabCollection;
			OrderQtyIncreValue.OnDisplayMessage -= ConfirmOrderSettingMessage;
			OrderQtyIncreValue.OnDisplayMessage += ConfirmOrderSettingMessage;
		}

		/// <summary>
		/// Handler for OrderQtyIncreValue.OnDisplayMessage: returns true only when OK is chosen; an
		/// exception is reported and yields false. iconName is not used.
		/// </summary>
		private bool ConfirmOrderSettingMessage(string text, MessageBoxIconName iconName)
		{
			try
			{
				if (CustomMsgBox.Show(text, MessageInfo.ApplicationTitle + "" + MessageInfo.OrderSetting, CustomMsgBox.MessageBoxButton.OKCancel, CustomMsgBox.MessageBoxIcon.Question) == CustomMsgBox.MessageBoxResult.OK)
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaisReportException(this, "" + ex);
			}
			return false;
		}

		/// <summary>
		/// NSE/NFO and the two BO exchanges map directly to a tab. Commodity/currency and BSE/BFO
		/// choose an expiry or plain tab from what return_ScripExpiryDate gives for the scrip. A
		/// null scrip name goes straight to the plain BSE tab. Unlisted exchanges leave the
		/// selection unchanged.
		/// </summary>
		private void SelectFocusedExchangeTab()
		{
			switch (FocusedExchange)
			{
			case Exchange.NSE:
			case Exchange.NFO:
				SelectTab(SettingsExchanges.NSE);
				break;
			case Exchange.BO_NFO:
			case Exchange.BO_NSE:
				SelectTab(SettingsExchanges.BO_NSE);
				break;
			case Exchange.Commodity:
			case Exchange.Currency:
				if (GlobalFunctions.return_ScripExpiryDate(FocusedScripName) == "")
				{
					SelectTab(SettingsExchanges.COM_EXPIRY);
				}
				else
				{
					SelectTab(SettingsExchanges.COM);
				}
				break;
			case Exchange.BSE:
			case Exchange.BFO:
				if (FocusedScripName != null && GlobalFunctions.return_ScripExpiryDate(FocusedScripName) == "")
				{
					SelectTab(SettingsExchanges.BSE_EXPIRY);
				}
				else
				{
					SelectTab(SettingsExchanges.BSE);
				}
				break;
			}
		}

		/// <summary>
		/// Selects the first IOrderSetting item whose SettingExchang matches; if none matches, the
		/// current selection stays.
		/// </summary>
		private void SelectTab(SettingsExchanges exchange)
		{
			foreach (object current in orderSettingVM.TabCollection)
			{
				IOrderSetting orderSetting = current as IOrderSetting;
				if (orderSetting != null && orderSetting.SettingExchang == exchange)
				{
					_myTabControl.SelectedItem = current;
					break;
				}
			}
		}

		/// <summary>
		/// Always an OK button; the icon follows iconName, and an unlisted value shows no box.
		/// </summary>
		private void ShowOrderSettingMessage(string text, MessageBoxIconName iconName)
		{
			switch (iconName)
			{
			case MessageBoxIconName.Information:
				CustomMsgBox.Show(text, "", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Information);
				break;
			case MessageBoxIconName.Error:
				CustomMsgBox.Show(text, "", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Error);
				break;
			case MessageBoxIconName.Warning:
				CustomMsgBox.Show(text, "", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning);
				break;
			case MessageBoxIconName.Question:
				CustomMsgBox.Show(text, "", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Question);
				break;
			}
		}

		private void lv_Loaded(object sender, RoutedEventArgs e)
		{
		}

		private void lvSell_Loaded(object sender, RoutedEventArgs e)
		{
		}

		private void _myTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// Closing without the view model's button flag set discards pending edits.
		/// </summary>
		private void wnd1_Closing(object sender, CancelEventArgs e)
		{
			if (!orderSettingVM.isbuttonClick)
			{
				orderSettingVM.CallCancelEdit();
			}
			Pelralix.PridaNia.Global.OrderSetting.OnDisplayMessage -= ShowOrderSettingMessage;
			OrderQtyIncreValue.OnDisplayMessage -= ConfirmOrderSettingMessage;
		}

		/// <summary>
		/// Run on Loaded rather than in the constructor so values set after construction are used.
		/// </summary>
		private void wnd1_Loaded(object sender, RoutedEventArgs e)
		{
			SelectFocusedExchangeTab();
		}

		private void tbDisclaimer_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CustomMsgBox.Show(MessageInfo.OrderSettingDisclaimer, MessageInfo.ApplicationTitle + "" + MessageInfo.OrderSetting, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Question);
			}
			catch (Exception ex)
			{
				// Errors from the message box are reported, not rethrown.
				GeneralEvents.Reference.RaisReportException(this, "" + ex);
			}
		}

		private void CloseWindow()
		{
			Close();
		}
	}
}
