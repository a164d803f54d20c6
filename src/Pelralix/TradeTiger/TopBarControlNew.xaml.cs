/*
 * A draggable top-bar window that shows the shared market index collection from TopBarData and
 * lets the user pin the parent window on top, open the index editor, or reset the indices. The
 * window is its own DataContext, so bindings read LstIndices straight from the shared static
 * collection. Reset asks for confirmation, may rebuild the list in a per-app order, then recreates
 * scrips in the background, writes the indices and refreshes the market summary. Double-clicking
 * an index raises OnMouseDoubleClickIndices, and handler exceptions are logged rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	/// <summary>
	/// Interaction logic for TopBarControl.xaml
	/// </summary>
	public partial class TopBarControlNew : Window, INotifyPropertyChanged
	{
		public int TimeCounter = 0;

		bool isFirstTime = false;

		/// <summary>
		/// Plain stored values; nothing here copies them to the window's Left or Top.
		/// </summary>
		double _LeftPosition, _TopPosition;

		public double LeftPosition
		{
			get { return _LeftPosition; }
			set { _LeftPosition = value; }
		}

		public double TopPosition
		{
			get { return _TopPosition; }
			set { _TopPosition = value; }
		}

		PropertyChangedEventHandler onPropertyChanged;
		/// <summary>
		/// Lock-free accessors: each pass combines or removes against the last value read, and
		/// CompareExchange stores the result only if the field still holds that value; otherwise
		/// the loop retries, so concurrent subscribers are not lost.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler handler = onPropertyChanged;
				PropertyChangedEventHandler assumed;
				do
				{
					assumed = handler;
					PropertyChangedEventHandler handler2 = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
					handler = System.Threading.Interlocked.CompareExchange(ref onPropertyChanged, handler2, assumed);
				} while ((object)handler != (object)assumed);
			}
			remove
			{
				PropertyChangedEventHandler handler = onPropertyChanged;
				PropertyChangedEventHandler assumed;
				do
				{
					assumed = handler;
					PropertyChangedEventHandler handler2 = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
					handler = System.Threading.Interlocked.CompareExchange(ref onPropertyChanged, handler2, assumed);
				} while ((object)handler != (object)assumed);
			}
		}

		/// <summary>
		/// Raises the event with this window as sender; does nothing when no handler is attached.
		/// </summary>
		public void OnPropertyChanged(string PName)
		{
			if (onPropertyChanged != null)
			{
				onPropertyChanged((object)this, new PropertyChangedEventArgs(PName));
			}
		}


		/// <summary>
		/// isNew is true only when the double-click was made with Ctrl held.
		/// </summary>
		public delegate void OnMouseDoubleClickIndicesHandler(string exchange, string scripCode, bool isNew);
		public event OnMouseDoubleClickIndicesHandler OnMouseDoubleClickIndices;

		/// <summary>
		/// Exposes the shared static collection, so edits made by reset or elsewhere reach bindings
		/// through collection notifications without PropertyChanged.
		/// </summary>
		public ObservableCollection<IIndices> LstIndices
		{
			get
			{
				return TopBarData.lstMarketIndex;
			}
		}

		public TopBarControlNew()
		{
			this.InitializeComponent();
			this.DataContext = this;
		}


		private void btnAlwaysOnTop_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// A missing Tag is treated as "Top". The handler only reads Tag and never toggles
				// it.
				if (btnAlwaysOnTop.Tag == null)
				{
					btnAlwaysOnTop.Tag = "Top";
				}

				// "Top" switches always-on-top off for the parent window and "Always" switches it
				// on; any other tag does nothing.
				if (btnAlwaysOnTop.Tag.Equals("Top"))
				{
					Constants.SetAlwaysOnTop(this.GetDefferedParentWindow(), false);
				}
				else if (btnAlwaysOnTop.Tag.Equals("Always"))
				{
					Constants.SetAlwaysOnTop(this.GetDefferedParentWindow(), true);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}


		private void btnReset_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.INDICESMASSAGE, Constants.CUSTOMBOXCAPTION, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

				if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
				{
					if (CheckNewIndices())
					{
						// A true result means the list already matches the defaults slot by slot,
						// so the reset stops here.
						if (IsChangeInLst())
							return;

						// Copies the items first because Clear would otherwise drop the only
						// references to them.
						ObservableCollection<IIndices> currentIndices = new ObservableCollection<IIndices>();
						foreach (IIndices index in TopBarData.lstMarketIndex)
							currentIndices.Add(index);

						TopBarData.lstMarketIndex.Clear();

						if (Constants.AppID == Constants.AppIDs.MTrader)
						{
							// FirstOrDefault inserts null into a slot whose scrip code is not in
							// the copy.
							TopBarData.lstMarketIndex.Insert(0, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.NSE_INDEX_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(1, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.BSE_INDEX_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(2, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.CD_FIRST_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(3, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.MCX_INDEX_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(4, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.NCDEX_INDEX_SCRIPCODE));
							// For MTrader the method returns after reordering, so the background
							// recreation, index write and summary refresh below do not run.
							return;
						}

						// For an app id other than the three handled, the list stays empty before
						// the steps below.
						if (Constants.AppID == Constants.AppIDs.EliteWeb)
						{
							TopBarData.lstMarketIndex.Insert(0, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.NSE_INDEX_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(1, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.BSE_INDEX_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(2, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.CD_FIRST_SCRIPCODE));
						}
						else if (Constants.AppID == Constants.AppIDs.Elite)
						{
							TopBarData.lstMarketIndex.Insert(0, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.MCX_INDEX_SCRIPCODE));
							TopBarData.lstMarketIndex.Insert(1, currentIndices.FirstOrDefault(x => x.ScripCode == Constants.NCDEX_INDEX_SCRIPCODE));
						}
					}
					// Runs with the third argument false, then updates the user's top-bar setting,
					// then runs again with it true; the calls keep this order.
					GenericOperations.CreateScripInBackGround(this.GetDefferedParentWindow(), TopBarData.lstMarketIndex, false, true);
					TopBarUserSetting.Reference.UpdateTopBarIndices();
					GenericOperations.CreateScripInBackGround(this.GetDefferedParentWindow(), TopBarData.lstMarketIndex, true, true);

					AppGlobal.WriteScripMasterIndices();
					AppGlobal._tsEquityView.GetMarketSummary(false);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Returns true when every shown scrip code exists in the default list, including when the
		/// list is empty; an exception is logged and also yields true.
		/// </summary>
		private bool CheckNewIndices()
		{
			try
			{
				foreach (IIndices lstMarketScrip in TopBarData.lstMarketIndex)
				{
					IIndices existingScrip = TopBarData.DefualtIndicesList.FirstOrDefault(x => x.ScripCode == lstMarketScrip.ScripCode);

					if (existingScrip == null)
					{
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}

			return true;
		}

		/// <summary>
		/// Returns true when each position matches the default at the same index; default entries
		/// past the current count are ignored, and a longer current list throws, which the caller's
		/// catch logs.
		/// </summary>
		private bool IsChangeInLst()
		{
			for (int i = 0; i < TopBarData.lstMarketIndex.Count; i++)
			{
				if (TopBarData.lstMarketIndex[i].ScripCode != TopBarData.DefualtIndicesList[i].ScripCode)
				{
					return false;
				}
			}
			return true;
		}

		private void btnEdit_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				//Edit Indices
				new IndicesSetting(this.GetDefferedParentWindow());
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}


		private void ItemsControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			OnMouseDoubleClickOfIndices(e);
		}

		private void OnMouseDoubleClickOfIndices(System.Windows.Input.MouseButtonEventArgs e)
		{
			try
			{
				//Double click on Indices else CTRL + Double click on indices
				FrameworkElement source = e.Source as FrameworkElement;
				if (source != null)
				{
					// The clicked element's Tag must hold the IIndices; another type or a null tag
					// throws here or on the next access, and the catch logs it.
					IIndices indices = (IIndices)source.Tag;
					// An exact match, so Ctrl combined with Shift or Alt is treated as a plain
					// double-click.
					if (Keyboard.Modifiers == ModifierKeys.Control)
					{
						OnMouseDoubleClickIndices(indices.ExchShortName, indices.ScripCode, true);
					}
					else
					{
						OnMouseDoubleClickIndices(indices.ExchShortName, indices.ScripCode, false);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}



		private void TopBarWindow_Loaded(object sender, RoutedEventArgs e)
		{
			if (Constants.AppID == Constants.AppIDs.Elite)
			{
				// Example with a 1920-pixel screen: 1920 − 960 − 100 gives 860 for Elite, and the
				// other branch gives 1920 − 960 − 450 = 510.
				this.Left = (SystemParameters.PrimaryScreenWidth) - (SystemParameters.PrimaryScreenWidth) / 2 - 100;
			}
			else
			{
				this.Left = (SystemParameters.PrimaryScreenWidth) - (SystemParameters.PrimaryScreenWidth) / 2 - 450;
			}
		}

		private void TopBarWindow_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			try
			{
				// DragMove throws unless the left button is down, so it is called only while that
				// button is pressed.
				if (e.LeftButton == MouseButtonState.Pressed)
				{
					this.DragMove();
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}

	}
}
