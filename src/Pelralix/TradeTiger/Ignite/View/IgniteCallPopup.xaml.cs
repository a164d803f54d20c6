/*
 * A notification popup that shows Ignite calls one at a time and lets the user step through them.
 * The constructor wraps the shared call list in its default collection view, sorts it in
 * descending order and selects the first entry. Every display property reads the view's current
 * item, so each change of position has to be followed by RaiseCallPropertiesChanged before the
 * bindings show the new call. MovetoParticularItem narrows the view to one module's calls and
 * positions it on a matching call. The Prev and Next handlers walk the view and keep both buttons'
 * enabled state in step with the position.
 */
using System;
using WPFTaskBar_Library;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Ignite.View;

public partial class IgniteCallPopup : WPFTaskBarNotifier
{
	/// <summary>
	/// WPF returns the same default view for the same collection, so the sort, filter and current
	/// position set here also apply to any other binding on that list.
	/// </summary>
	private ICollectionView callsView;

	/// <summary>
	/// Each display getter overwrites this with the view's current item, so it holds no selection
	/// of its own.
	/// </summary>
	private IgniteCall currentCall;

	public event OpenIgniteUserSettings OnOpenIgniteUserSettingsArgs;

	public event OnIgniteShowChart OnIgniteShowChart;

	public ICollectionView IgnitePopupCalls => callsView;

	public IgniteCallPopup(eAccessModule pType)
	{
		try
		{
			InitializeComponent();
			// Binding to the popup itself lets the XAML reach IgnitePopupCalls and the display
			// properties directly.
			DataContext = this;
			ObservableCollectionEx<IgniteCall> source = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallslst();
			callsView = CollectionViewSource.GetDefaultView(source);
			callsView.SortDescriptions.Add(new SortDescription("[str:53397]", ListSortDirection.Descending));
			// Selecting the first item after sorting makes the popup open on the top entry of the
			// descending order.
			callsView.MoveCurrentToFirst();
			lstCalls.Items.SortDescriptions.Add(new SortDescription("[str:58401]", ListSortDirection.Descending));
			// Raised once here so the bindings read the initial current item instead of staying
			// empty.
			RaiseCallPropertiesChanged();
			SetModule(pType);
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	/// <summary>
	/// Only the two listed modules set Tag, which btnChart_MouseDown later casts back. Any other
	/// value leaves Tag as it was.
	/// </summary>
	private void SetModule(eAccessModule pType)
	{
		switch (pType)
		{
		case eAccessModule.MOD_PowerTrader:
			Tag = eAccessModule.MOD_PowerTrader;
			break;
		case eAccessModule.MOD_Scanner:
			Tag = eAccessModule.MOD_Scanner;
			break;
		}
	}

	/// <summary>
	/// The call is looked up by scrip name and exchange when ignId is 0, and by id otherwise.
	/// Returns true only if the view could be positioned on it. It returns false when no call is
	/// found or when an exception is logged.
	/// </summary>
	public bool MovetoParticularItem(string exchange, string scripName, int ignId = 0)
	{
		bool found = false;
		try
		{
			IgniteCall target = null;
			if (ignId == 0)
			{
				target = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallScripNameWise(scripName, exchange, "[str:58122]", "[str:58122]").FirstOrDefault();
			}
			else
			{
				target = IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallbyID(ignId).FirstOrDefault();
			}
			if (target != null)
			{
				callsView.Refresh();
				// The view then shows only calls with the target's ModuleID, so Prev and Next stay
				// within that module until the filter is replaced.
				callsView.Filter = delegate(object item)
				{
					IgniteCall call = item as IgniteCall;
					if (call == null)
					{
						return found;
					}
					return call.ModuleID == target.ModuleID;
				};
				found = callsView.MoveCurrentTo(target);
				if (!found)
				{
					// If the looked-up instance is not in the view, the first call with the same
					// trimmed scrip name and exchange is used instead.
					IgniteCall item = callsView.OfType<IgniteCall>().AsEnumerable()
						.Where(o => o.ScripName.Trim() == target.ScripName.Trim() && o.Exchange.Trim() == target.Exchange.Trim())
						.FirstOrDefault();
					found = callsView.MoveCurrentTo(item);
				}
				RaiseCallPropertiesChanged();
				// WPF controls belong to the thread that created them, so button state is set
				// through the dispatcher when this runs on another thread.
				if (Dispatcher.Thread != Thread.CurrentThread)
				{
					object obj = Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
					{
						btnPrev.IsEnabled = callsView.CurrentPosition != 0;
						// Next stays enabled unless the position is the last index of the filtered
						// view. For example, with 5 calls shown it is disabled at position 4.
						btnNext.IsEnabled = callsView.CurrentPosition != callsView.Cast<object>().Count() - 1;
					}));
				}
				else
				{
					btnPrev.IsEnabled = callsView.CurrentPosition != 0;
					btnNext.IsEnabled = callsView.CurrentPosition != callsView.Cast<object>().Count() - 1;
				}
			}
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
		return found;
	}

	/// <summary>
	/// Raises change notifications for the properties that depend on the current item. Call it
	/// after every move so the bound fields refresh.
	/// </summary>
	private void RaiseCallPropertiesChanged()
	{
		OnPropertyChanged("[str:47400]");
		OnPropertyChanged("[str:54441]");
		OnPropertyChanged("[str:1588]");
		OnPropertyChanged("[str:58127]");
	}

	private void OpenUserSettings(object pContext)
	{
		try
		{
			if (OnOpenIgniteUserSettingsArgs != null)
			{
				OnOpenIgniteUserSettingsArgs();
			}
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	private void ShowChart(object pContext, eAccessModule pModule)
	{
		try
		{
			if (callsView.CurrentItem == null)
			{
				return;
			}
			if (OnIgniteShowChart != null)
			{
				if (callsView.CurrentItem is IgniteCall igniteCall)
				{
					// The handler receives 0, the current call and no hit list, and the module
					// comes from the call's ModuleID rather than from pModule.
					OnIgniteShowChart(Tuple.Create(0, igniteCall, (IgniteHitList)null), (eAccessModule)Enum.Parse(typeof(eAccessModule), igniteCall.ModuleID.ToString()));
				}
				else
				{
					CustomMessageBox.CustomMessageBox.Show("[str:58152]", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
				}
			}
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	private void CloseNotifier(object pContext)
	{
		try
		{
			HidePopUp();
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	public void MoveToFirstItem()
	{
		try
		{
			callsView.MoveCurrentToFirst();
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	public string RecoType
	{
		get
		{
			// Returns the display text for the current call's RecoID, or an empty string when no
			// item is current.
			currentCall = callsView.CurrentItem as IgniteCall;
			if (currentCall == null)
			{
				return string.Empty;
			}
			return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteRecoTypebyID(currentCall.RecoID);
		}
	}

	public string CallStatus
	{
		get
		{
			currentCall = callsView.CurrentItem as IgniteCall;
			if (currentCall == null)
			{
				return string.Empty;
			}
			return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteCallStatusbyID(currentCall.CallStatusID);
		}
	}

	public string TradeType
	{
		get
		{
			currentCall = callsView.CurrentItem as IgniteCall;
			if (currentCall == null)
			{
				return string.Empty;
			}
			return IgniteBusinessObjects.IgcBusinessObjects.GetIgniteTradeTypebyID(currentCall.TradeID);
		}
	}

	public Visibility VisibileExit
	{
		get
		{
			currentCall = callsView.CurrentItem as IgniteCall;
			if (currentCall == null)
			{
				return Visibility.Collapsed;
			}
			// The exit row is visible only for status ids above 2, such as 3. Ids 0 to 2, or no
			// current call, collapse it.
			if (currentCall.CallStatusID > 2)
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}
	}

	private void btnPrev_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			callsView.MoveCurrentToPrevious();
			RaiseCallPropertiesChanged();
			btnPrev.IsEnabled = callsView.CurrentPosition != 0;
			// After a step back a later item always exists, so Next is re-enabled without
			// counting.
			btnNext.IsEnabled = true;
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	private void btnNaxt_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			callsView.MoveCurrentToNext();
			RaiseCallPropertiesChanged();
			// After a step forward an earlier item always exists, so Prev is re-enabled without
			// checking.
			btnPrev.IsEnabled = true;
			btnNext.IsEnabled = callsView.CurrentPosition != callsView.Cast<object>().Count() - 1;
		}
		catch (Exception pException)
		{
			GeneralEvents.Reference.LogException(this, pException.ToString());
		}
	}

	private void btnChart_MouseDown(object sender, MouseButtonEventArgs e)
	{
		// Tag holds the module set by SetModule in the constructor.
		eAccessModule pModule = (eAccessModule)Tag;
		ShowChart(null, pModule);
	}

	private void btnSettings_MouseDown(object sender, MouseButtonEventArgs e)
	{
		OpenUserSettings(null);
	}

	private void btnClose_MouseDown(object sender, MouseButtonEventArgs e)
	{
		CloseNotifier(null);
	}
}
