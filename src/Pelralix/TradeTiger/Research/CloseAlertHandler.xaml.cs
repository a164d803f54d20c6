/*
 * Shows a borderless alert window that slides between a hidden and an opened Top position, and
 * also works out which research-call legs to mark closed when a call is acted on. Every loaded
 * alert joins a shared static list, and each newly loaded alert moves the earlier ones up so they
 * stack. Display changes all pass through the DisplayState setter, which calls UpdateDisplayState
 * to start a Top animation or the stay-open timer. The completion handlers and the timer feed the
 * next state back into that same setter. Nothing animates until the Loaded handler has built the
 * timer and storyboard.
 */
using A;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Research
{
	/// <summary>
	/// One type serves two roles: the sliding alert window, and the stateless CloseCallAsActed
	/// routine, which uses none of the window fields.
	/// </summary>
	public class CloseAlertHandler : Window, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Null until Loaded runs, which is why the StayOpenMilliseconds setter checks it before
		/// updating the interval.
		/// </summary>
		private DispatcherTimer stayOpenTimer;

		private Storyboard storyboard;

		private DoubleAnimation topAnimation;

		/// <summary>
		/// Zero means not yet computed, and PositionWindow fills it in once. Later-loaded alerts
		/// shift it upward so the window keeps its place in the stack.
		/// </summary>
		private double hiddenTop;

		private double openedTop;

		/// <summary>
		/// Stored once so that UpdateDisplayState can detach the same delegate instance before
		/// attaching it again.
		/// </summary>
		private EventHandler arrivedHiddenHandler;

		private EventHandler arrivedOpenedHandler;

		private int leftOffset;

		/// <summary>
		/// Time for a full travel of one window height. Shorter trips are scaled down by
		/// GetAnimationMilliseconds.
		/// </summary>
		private int openingMilliseconds = 1000;

		private int hidingMilliseconds = 4000;

		/// <summary>
		/// Read once at construction from a setting in seconds, so a setting of 5 gives 5000 ms.
		/// </summary>
		private int stayOpenMilliseconds = FSE.A().ResAlertDuration * 1000;

		private AlertDisplayState displayState;

		/// <summary>
		/// Shared by all instances. An alert is added only through PositionWindow with register set
		/// to true, which happens only in Loaded.
		/// </summary>
		private static ObservableCollection<CloseAlertHandler> openAlerts = GSE.A();

		public CloseAlertHandler()
		{
			ESE.A(this, new RoutedEventHandler(CloseAlertHandler_Loaded));
			DSE.A(this, true);
		}

		/// <summary>
		/// Returns a two-element array holding the resolved advanced call and the list of closed
		/// leg ids. Both slots stay null on every early return, so callers get an all-null array
		/// when nothing was closed. The tuple carries the category, the call object, the source and
		/// the act-on-all-legs flag.
		/// </summary>
		public object CloseCallAsActed(Tuple<string, object, string, bool> param)
		{
			string callCategory = JTE.A(param);
			object callObject = ITE.A(param);
			string callSource = HTE.A(param);
			bool actOnAllLegs = GTE.A(param);
			object[] result = new object[2];
			AdvancedResearchCall advancedCall = FTE.A();
			List<string> closedCallIds = ETE.A();
			// Simple calls are handled on their own and never reach the advanced-call logic below.
			if (HSE.A(ATE.A(callCategory), YRE.A(935)))
			{
				SimpleResearchCall simpleCall = (SimpleResearchCall)callObject;
				if (simpleCall != null)
				{
					if (HSE.A(ISE.A(JSE.A(BTE.A(simpleCall))), YRE.A(946)))
					{
						advancedCall = DTE.A(simpleCall);
						MSE.A(closedCallIds, CTE.A(simpleCall));
						result[0] = advancedCall;
						result[1] = closedCallIds;
					}
				}
				return result;
			}
			// Any category matching neither tested value returns the empty result.
			if (!HSE.A(ATE.A(callCategory), YRE.A(966)))
			{
				return result;
			}
			// On this source the object is a single leg, and its parent call has to be found in a
			// global collection by id.
			if (HSE.A(callSource, YRE.A(983)))
			{
				CallIdFilter filter = new CallIdFilter();
				AdvancedResearchCall matchedCall = null;
				ResearchCallBaseData callLeg = (ResearchCallBaseData)callObject;
				filter.CallId = string.Empty;
				if (callLeg != null)
				{
					filter.CallId = NSE.A(callLeg);
					// The leg id is reduced against the YRE.A(996) value, and the result becomes
					// the id that CallIdFilter compares.
					filter.CallId = ISE.A(JSE.A(YSE.A(filter.CallId, 0, ZSE.A(filter.CallId, YRE.A(996)))));
				}
				IEnumerable<AdvancedResearchCall> matches = null;
				// The category chooses which collection to search. All five predicates test the
				// same field against CallId.
				if (HSE.A(callCategory, YRE.A(999)))
				{
					matches = System.Linq.Enumerable.Where((IEnumerable<AdvancedResearchCall>)WSE.A(XSE.A().objResDeliverySeries), new Func<AdvancedResearchCall, bool>(filter.MatchDeliverySeries));
				}
				else if (HSE.A(callCategory, YRE.A(1030)))
				{
					matches = System.Linq.Enumerable.Where((IEnumerable<AdvancedResearchCall>)WSE.A(XSE.A().objResNiftyDerivStrategy), new Func<AdvancedResearchCall, bool>(filter.MatchNiftyDerivStrategy));
				}
				else if (HSE.A(callCategory, YRE.A(1079)))
				{
					matches = System.Linq.Enumerable.Where((IEnumerable<AdvancedResearchCall>)WSE.A(XSE.A().objResNiftyPairTrading), new Func<AdvancedResearchCall, bool>(filter.MatchNiftyPairTrading));
				}
				else if (HSE.A(callCategory, YRE.A(1104)))
				{
					matches = System.Linq.Enumerable.Where((IEnumerable<AdvancedResearchCall>)WSE.A(XSE.A().objOptionStrategy), new Func<AdvancedResearchCall, bool>(filter.MatchOptionStrategy));
				}
				else if (HSE.A(callCategory, YRE.A(1137)))
				{
					matches = System.Linq.Enumerable.Where((IEnumerable<AdvancedResearchCall>)WSE.A(XSE.A().objCrossCurrency), new Func<AdvancedResearchCall, bool>(filter.MatchCrossCurrency));
				}
				// Only the first match is used, so duplicate ids resolve to the earliest entry.
				if (System.Linq.Enumerable.Count(matches) > 0)
				{
					matchedCall = System.Linq.Enumerable.ElementAt(matches, 0);
				}
				if (matchedCall == null)
				{
					return result;
				}
				advancedCall = (AdvancedResearchCall)VSE.A(matchedCall);
				if (HSE.A(ISE.A(JSE.A(KSE.A(advancedCall))), YRE.A(946)))
				{
					// Multi-leg categories close every leg and record every id, whatever the
					// status of each leg.
					if (HSE.A(callCategory, YRE.A(1030)) || (HSE.A(callCategory, YRE.A(1079)) || (HSE.A(callCategory, YRE.A(1137)) || HSE.A(callCategory, YRE.A(1104)))))
					{
						foreach (ResearchCallBaseData stock in USE.A(advancedCall))
						{
							OSE.A(stock, PSE.A(stock));
							MSE.A(closedCallIds, NSE.A(stock));
						}
						result[0] = advancedCall;
						result[1] = closedCallIds;
					}
					else
					{
						// Only the passed leg is considered here. A leg with the YRE.A(955) status
						// aborts with an empty result, while any other status still returns the
						// call with an empty id list.
						ResearchCallBaseData leg = (ResearchCallBaseData)callObject;
						if (leg != null && HSE.A(ISE.A(JSE.A(LSE.A(leg))), YRE.A(946)))
						{
							OSE.A(leg, PSE.A(leg));
							MSE.A(closedCallIds, NSE.A(leg));
						}
						else if (leg != null && HSE.A(ISE.A(JSE.A(LSE.A(leg))), YRE.A(955)))
						{
							return result;
						}
						result[0] = advancedCall;
						result[1] = closedCallIds;
					}
				}
				return result;
			}
			// Direct path: the object passed in is the advanced call itself.
			AdvancedResearchCall callRes = (AdvancedResearchCall)callObject;
			if (callRes != null)
			{
				advancedCall = (AdvancedResearchCall)VSE.A(callRes);
			}
			if (advancedCall != null)
			{
				if (HSE.A(ISE.A(JSE.A(KSE.A(advancedCall))), YRE.A(946)))
				{
					if (HSE.A(callCategory, YRE.A(1030)) || (HSE.A(callCategory, YRE.A(1079)) || (HSE.A(callCategory, YRE.A(1137)) || HSE.A(callCategory, YRE.A(1104)))))
					{
						foreach (ResearchCallBaseData stock in USE.A(advancedCall))
						{
							OSE.A(stock, PSE.A(stock));
							MSE.A(closedCallIds, NSE.A(stock));
						}
						result[0] = advancedCall;
						result[1] = closedCallIds;
						return result;
					}
					// Every leg is passed to OSE.A, but only legs that pass the YRE.A(946) check
					// have their ids recorded.
					if (actOnAllLegs)
					{
						foreach (ResearchCallBaseData stock in USE.A(advancedCall))
						{
							OSE.A(stock, PSE.A(stock));
							if (HSE.A(ISE.A(JSE.A(LSE.A(stock))), YRE.A(946)))
							{
								MSE.A(closedCallIds, NSE.A(stock));
							}
						}
						result[0] = advancedCall;
						result[1] = closedCallIds;
						return result;
					}
					ResearchCallBaseData leg = (ResearchCallBaseData)callObject;
					if (leg != null && HSE.A(ISE.A(JSE.A(LSE.A(leg))), YRE.A(946)))
					{
						OSE.A(leg, PSE.A(leg));
						MSE.A(closedCallIds, NSE.A(leg));
					}
					else if (leg != null && HSE.A(ISE.A(JSE.A(LSE.A(leg))), YRE.A(955)))
					{
						return result;
					}
					result[0] = advancedCall;
					result[1] = closedCallIds;
				}
			}
			return result;
		}

		/// <summary>
		/// Stacks and initialises the alert. If this window is 100 high, each open alert, together
		/// with its stored tops, moves up by 105. Setting Hidden below does nothing visible,
		/// because the storyboard is still null at that point and PositionWindow has already placed
		/// the window.
		/// </summary>
		private void CloseAlertHandler_Loaded(object sender, RoutedEventArgs e)
		{
			foreach (CloseAlertHandler alert in openAlerts)
			{
				alert.hiddenTop -= XTE.A(this) + 5;
				alert.openedTop -= XTE.A(this) + 5;
				WTE.A(alert, YTE.A(alert) - (XTE.A(this) + 5));
			}
			PositionWindow(false, true);
			DisplayState = AlertDisplayState.Hidden;
			stayOpenTimer = UTE.A();
			STE.A(stayOpenTimer, TTE.A(stayOpenMilliseconds));
			RTE.A(stayOpenTimer, new EventHandler(stayOpenTimer_Elapsed));
			topAnimation = QTE.A();
			OTE.A(topAnimation, PTE.A(TopProperty));
			storyboard = NTE.A();
			LTE.A(MTE.A(storyboard), topAnimation);
			// Stop releases the animated Top when the animation ends. The arrival handlers restore
			// the final position through PositionWindow.
			KTE.A(storyboard, FillBehavior.Stop);
			arrivedHiddenHandler = Storyboard_ArrivedHidden;
			arrivedOpenedHandler = Storyboard_ArrivedOpened;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			BUE.A(this, e);
		}

		protected override void OnInitialized(EventArgs e)
		{
			FUE.A(this, WindowStyle.None);
			EUE.A(this, ResizeMode.NoResize);
			DUE.A(this, false);
			CUE.A(this, e);
		}

		public int OpeningMilliseconds
		{
			get
			{
				return openingMilliseconds;
			}
			set
			{
				openingMilliseconds = value;
				GUE.A(this, YRE.A(1166));
			}
		}

		public int HidingMilliseconds
		{
			get
			{
				return hidingMilliseconds;
			}
			set
			{
				hidingMilliseconds = value;
				GUE.A(this, YRE.A(1205));
			}
		}

		/// <summary>
		/// Also updates the live timer, so the next countdown uses the new interval.
		/// </summary>
		public int StayOpenMilliseconds
		{
			get
			{
				return stayOpenMilliseconds;
			}
			set
			{
				stayOpenMilliseconds = value;
				if (stayOpenTimer != null)
				{
					STE.A(stayOpenTimer, TTE.A(stayOpenMilliseconds));
				}
				GUE.A(this, YRE.A(1242));
			}
		}

		public int LeftOffset
		{
			get
			{
				return leftOffset;
			}
			set
			{
				leftOffset = value;
				GUE.A(this, YRE.A(1283));
			}
		}

		/// <summary>
		/// Repeating the current state is ignored, so it does not restart an animation.
		/// </summary>
		private AlertDisplayState DisplayState
		{
			get
			{
				return displayState;
			}
			set
			{
				if (value != displayState)
				{
					displayState = value;
					UpdateDisplayState();
				}
			}
		}

		/// <summary>
		/// Computes Left from a work-area value minus the window width and leftOffset. If JUE.A
		/// returns 800 and the height is 100, hiddenTop is 800 and openedTop is 700.
		/// </summary>
		private void PositionWindow(bool opened, bool register)
		{
			Rectangle workArea = default(Rectangle);
			OUE.A(ref workArea, (int)PUE.A(this), (int)YTE.B(this), (int)LUE.A(this), (int)IUE.A(this));
			workArea = NUE.A(workArea);
			KUE.A(this, MUE.A(ref workArea) - LUE.A(this) - leftOffset);
			if (hiddenTop == 0)
			{
				hiddenTop = JUE.A(ref workArea);
			}
			if (openedTop == 0)
			{
				openedTop = JUE.A(ref workArea) - IUE.A(this);
			}
			if (opened)
			{
				WTE.B(this, openedTop);
			}
			else
			{
				WTE.B(this, hiddenTop);
			}
			if (register)
			{
				HUE.A(openAlerts, this);
			}
		}

		/// <summary>
		/// The running storyboard is stopped and both handlers are detached first, so an earlier
		/// animation's completion cannot push a stale state.
		/// </summary>
		private void UpdateDisplayState()
		{
			if (storyboard == null)
			{
				return;
			}
			ZUE.A(storyboard, this);
			YUE.A(storyboard, arrivedHiddenHandler);
			YUE.A(storyboard, arrivedOpenedHandler);
			if (displayState == AlertDisplayState.Opened)
			{
				PositionWindow(true, false);
				// Stopping and then starting the timer restarts the full countdown. This is
				// skipped when XUE.A(this) is true.
				if (!XUE.A(this))
				{
					WUE.A(stayOpenTimer);
					VUE.A(stayOpenTimer);
					return;
				}
			}
			else
			{
				if (displayState == AlertDisplayState.Opening)
				{
					QUE.A(this, Visibility.Visible);
					int milliseconds = GetAnimationMilliseconds(openingMilliseconds, openedTop);
					// Already at the target, or too close to it, so the state jumps straight on
					// without animating.
					if (milliseconds < 1)
					{
						DisplayState = AlertDisplayState.Opened;
						return;
					}
					UUE.A(topAnimation, new double?(openedTop));
					TUE.A(topAnimation, new Duration(new TimeSpan(0, 0, 0, 0, milliseconds)));
					SUE.A(storyboard, arrivedOpenedHandler);
					RUE.A(storyboard, this, true);
					return;
				}
				if (displayState == AlertDisplayState.Hiding)
				{
					int milliseconds = GetAnimationMilliseconds(hidingMilliseconds, hiddenTop);
					if (milliseconds < 1)
					{
						DisplayState = AlertDisplayState.Hidden;
						return;
					}
					UUE.A(topAnimation, new double?(hiddenTop));
					TUE.A(topAnimation, new Duration(new TimeSpan(0, 0, 0, 0, milliseconds)));
					SUE.A(storyboard, arrivedHiddenHandler);
					RUE.A(storyboard, this, true);
					return;
				}
				// This reduces to the Hidden case.
				if (displayState != AlertDisplayState.Hiding && displayState == AlertDisplayState.Hidden)
				{
					PositionWindow(false, false);
					QUE.A(this, Visibility.Hidden);
				}
			}
		}

		/// <summary>
		/// Scales the full duration by the share of window height still to travel. Hiding with 4000
		/// ms from Top 750 to 800 with a height of 100 gives 4000 × 0.5 = 2000 ms.
		/// </summary>
		private int GetAnimationMilliseconds(int totalMilliseconds, double targetTop)
		{
			if (YTE.B(this) == targetTop)
			{
				return 0;
			}
			double fraction = AVE.A(YTE.B(this) - targetTop) / IUE.A(this);
			return (int)(totalMilliseconds * fraction);
		}

		protected virtual void Storyboard_ArrivedHidden(object sender, EventArgs e)
		{
			DisplayState = AlertDisplayState.Hidden;
		}

		protected virtual void Storyboard_ArrivedOpened(object sender, EventArgs e)
		{
			DisplayState = AlertDisplayState.Opened;
		}

		/// <summary>
		/// Acts as a one-shot, because the timer is stopped on its first tick. Hiding starts unless
		/// XUE.A(this) is true.
		/// </summary>
		private void stayOpenTimer_Elapsed(object sender, EventArgs args)
		{
			WUE.A(stayOpenTimer);
			if (!XUE.A(this))
			{
				DisplayState = AlertDisplayState.Hiding;
			}
		}

		/// <summary>
		/// Hovering over an opened alert stops the countdown so it stays open. Hovering while
		/// hidden or hiding reopens it.
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			if (DisplayState == AlertDisplayState.Opened)
			{
				WUE.A(stayOpenTimer);
			}
			else if (DisplayState == AlertDisplayState.Hidden || DisplayState == AlertDisplayState.Hiding)
			{
				DisplayState = AlertDisplayState.Opening;
			}
			BVE.A(this, e);
		}

		/// <summary>
		/// Leaving the window restarts the countdown from the full stay-open time.
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			if (DisplayState == AlertDisplayState.Opened)
			{
				WUE.A(stayOpenTimer);
				VUE.A(stayOpenTimer);
			}
			BVE.A(this, e);
		}

		/// <summary>
		/// An alert that is already open only has its countdown restarted. Otherwise it slides
		/// open.
		/// </summary>
		public void Notify()
		{
			QUE.A(this, Visibility.Visible);
			if (DisplayState == AlertDisplayState.Opened)
			{
				WUE.A(stayOpenTimer);
				VUE.A(stayOpenTimer);
				return;
			}
			DisplayState = AlertDisplayState.Opening;
		}

		/// <summary>
		/// Skips the hide animation, because the Hidden branch repositions the window immediately.
		/// </summary>
		public void ForceHidden()
		{
			DisplayState = AlertDisplayState.Hidden;
		}

		/// <summary>
		/// Works from the last index to the first under a lock on the shared list.
		/// </summary>
		public static void CloseAll()
		{
			lock (openAlerts)
			{
				for (int i = GVE.A(openAlerts) - 1; i >= 0; i--)
				{
					EVE.A(FVE.A(openAlerts, i));
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with the property name given by each public setter.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				KVE.A(handler, this, LVE.A(propertyName));
			}
		}

		public void Dispose()
		{
			MVE.A(this);
		}

		/// <summary>
		/// Opening is the default value, so a new alert starts out in Opening until Loaded sets it
		/// to Hidden.
		/// </summary>
		private enum AlertDisplayState
		{
			Opening,
			Opened,
			Hiding,
			Hidden
		}

		/// <summary>
		/// Holds the id that is compared. Each predicate tests the id from KAF.A of a call against
		/// it in the same way.
		/// </summary>
		private sealed class CallIdFilter
		{
			public string CallId;

			internal bool MatchDeliverySeries(AdvancedResearchCall call)
			{
				return HSE.A(ISE.A(JSE.A(KAF.A(call))), CallId);
			}

			internal bool MatchNiftyDerivStrategy(AdvancedResearchCall call)
			{
				return HSE.A(ISE.A(JSE.A(KAF.A(call))), CallId);
			}

			internal bool MatchNiftyPairTrading(AdvancedResearchCall call)
			{
				return HSE.A(ISE.A(JSE.A(KAF.A(call))), CallId);
			}

			internal bool MatchOptionStrategy(AdvancedResearchCall call)
			{
				return HSE.A(ISE.A(JSE.A(KAF.A(call))), CallId);
			}

			internal bool MatchCrossCurrency(AdvancedResearchCall call)
			{
				return HSE.A(ISE.A(JSE.A(KAF.A(call))), CallId);
			}
		}
	}
}
