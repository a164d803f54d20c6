/*
 * Declares eight events of the chart container whose add and remove accessors swap the stored
 * handler list without taking a lock, and plain properties that keep the container's key, ids and
 * settings in backing fields. Setting GraphKey always stores the key. When the container is not
 * loading and the key has a scrip code, ApplyGraphKey then records the key at the front of the
 * last-viewed chart list, after moving to the UI thread. The Ichimoku dummy count list is guarded
 * by a lock on the list itself, so clear, remove and count calls from different threads run one at
 * a time.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
        // Backing fields of the properties below, under the names their accessors read.
        private Dictionary<string, ChartBuffer> atj; // CompareScripIndex
        private Dictionary<string, ChartBuffer> atk; // CompareScrip
        private string atn; // SubGraphName
        private string avc; // ActionToPerform
        private string avf; // TrendingOIDataUniqueID
        private string avg; // TrendingOISubUniqueID
        private int avi; // DayCount
        private string avj; // MWToolWindowKey
        private long avk; // CurrentXLTCallId
        private long avl; // CurrentTradeHunterCallId
        private bool avm; // IsTrendingOIScripChange
        // The Ichimoku dummy counts that AddIchimukoDummyCount, ClearIchimukoDummyCount, RemoveIchimukoDummyCount and
        // GetIchimukoDummyCount lock on and read.
        private List<int> aub = new List<int>();


		/// <summary>
		/// Each field holds the combined invocation list of one event below. Null means there are
		/// no subscribers, and Delegate.Combine and Delegate.Remove both accept null on either
		/// side.
		/// </summary>
		private OnAddToMWandSaveScripListHandler atp;
		private OnGenerateCallHandler atq;
		private OnGenerateHLHandler atr;
		private OnOddEnhancerCallHandler ats;
		private OnDetailOpenHandler att;
		private OnATCOrderWindowOpenHandler aty;
		private OnATCOrderWindowOpenHandlerNew atz;
		private OnADDCurrentTickDataHandler aua;

		public event OnAddToMWandSaveScripListHandler OnAddToMWandSaveScripList
		{
			// The accessor takes a snapshot of atp and builds the combined list from it.
			// CompareExchange stores the new list only if atp still holds that snapshot. If
			// another thread changed atp in between, the loop retries from the newer value, so
			// neither subscription is lost.
			add
			{
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler = atp;
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler2;
				do
				{
					oAddToMWandSaveScripListHandler2 = oAddToMWandSaveScripListHandler;
					// Delegates are immutable, so Combine returns a new list and leaves the
					// snapshot unchanged for the comparison.
					OnAddToMWandSaveScripListHandler value2 = (OnAddToMWandSaveScripListHandler)Delegate.Combine(oAddToMWandSaveScripListHandler2, value);
					oAddToMWandSaveScripListHandler = Interlocked.CompareExchange(ref atp, value2, oAddToMWandSaveScripListHandler2);
				}
				while ((object)oAddToMWandSaveScripListHandler != oAddToMWandSaveScripListHandler2);
			}
			// Delegate.Remove takes out the last occurrence of value. If value was never
			// subscribed, the list comes back unchanged and the exchange still succeeds on the
			// first pass.
			remove
			{
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler = atp;
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler2;
				do
				{
					oAddToMWandSaveScripListHandler2 = oAddToMWandSaveScripListHandler;
					OnAddToMWandSaveScripListHandler value2 = (OnAddToMWandSaveScripListHandler)Delegate.Remove(oAddToMWandSaveScripListHandler2, value);
					oAddToMWandSaveScripListHandler = Interlocked.CompareExchange(ref atp, value2, oAddToMWandSaveScripListHandler2);
				}
				while ((object)oAddToMWandSaveScripListHandler != oAddToMWandSaveScripListHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop as OnAddToMWandSaveScripList, on atq.
		/// </summary>
		public event OnGenerateCallHandler OnGenerateCall
		{
			add
			{
				OnGenerateCallHandler oGenerateCallHandler = atq;
				OnGenerateCallHandler oGenerateCallHandler2;
				do
				{
					oGenerateCallHandler2 = oGenerateCallHandler;
					OnGenerateCallHandler value2 = (OnGenerateCallHandler)Delegate.Combine(oGenerateCallHandler2, value);
					oGenerateCallHandler = Interlocked.CompareExchange(ref atq, value2, oGenerateCallHandler2);
				}
				while ((object)oGenerateCallHandler != oGenerateCallHandler2);
			}
			remove
			{
				OnGenerateCallHandler oGenerateCallHandler = atq;
				OnGenerateCallHandler oGenerateCallHandler2;
				do
				{
					oGenerateCallHandler2 = oGenerateCallHandler;
					OnGenerateCallHandler value2 = (OnGenerateCallHandler)Delegate.Remove(oGenerateCallHandler2, value);
					oGenerateCallHandler = Interlocked.CompareExchange(ref atq, value2, oGenerateCallHandler2);
				}
				while ((object)oGenerateCallHandler != oGenerateCallHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop, on atr.
		/// </summary>
		public event OnGenerateHLHandler OnGenerateHL
		{
			add
			{
				OnGenerateHLHandler oGenerateHLHandler = atr;
				OnGenerateHLHandler oGenerateHLHandler2;
				do
				{
					oGenerateHLHandler2 = oGenerateHLHandler;
					OnGenerateHLHandler value2 = (OnGenerateHLHandler)Delegate.Combine(oGenerateHLHandler2, value);
					oGenerateHLHandler = Interlocked.CompareExchange(ref atr, value2, oGenerateHLHandler2);
				}
				while ((object)oGenerateHLHandler != oGenerateHLHandler2);
			}
			remove
			{
				OnGenerateHLHandler oGenerateHLHandler = atr;
				OnGenerateHLHandler oGenerateHLHandler2;
				do
				{
					oGenerateHLHandler2 = oGenerateHLHandler;
					OnGenerateHLHandler value2 = (OnGenerateHLHandler)Delegate.Remove(oGenerateHLHandler2, value);
					oGenerateHLHandler = Interlocked.CompareExchange(ref atr, value2, oGenerateHLHandler2);
				}
				while ((object)oGenerateHLHandler != oGenerateHLHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop, on ats.
		/// </summary>
		public event OnOddEnhancerCallHandler OnOddEnhancerCall
		{
			add
			{
				OnOddEnhancerCallHandler oOddEnhancerCallHandler = ats;
				OnOddEnhancerCallHandler oOddEnhancerCallHandler2;
				do
				{
					oOddEnhancerCallHandler2 = oOddEnhancerCallHandler;
					OnOddEnhancerCallHandler value2 = (OnOddEnhancerCallHandler)Delegate.Combine(oOddEnhancerCallHandler2, value);
					oOddEnhancerCallHandler = Interlocked.CompareExchange(ref ats, value2, oOddEnhancerCallHandler2);
				}
				while ((object)oOddEnhancerCallHandler != oOddEnhancerCallHandler2);
			}
			remove
			{
				OnOddEnhancerCallHandler oOddEnhancerCallHandler = ats;
				OnOddEnhancerCallHandler oOddEnhancerCallHandler2;
				do
				{
					oOddEnhancerCallHandler2 = oOddEnhancerCallHandler;
					OnOddEnhancerCallHandler value2 = (OnOddEnhancerCallHandler)Delegate.Remove(oOddEnhancerCallHandler2, value);
					oOddEnhancerCallHandler = Interlocked.CompareExchange(ref ats, value2, oOddEnhancerCallHandler2);
				}
				while ((object)oOddEnhancerCallHandler != oOddEnhancerCallHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop, on att.
		/// </summary>
		public event OnDetailOpenHandler OnDetailOpen
		{
			add
			{
				OnDetailOpenHandler oDetailOpenHandler = att;
				OnDetailOpenHandler oDetailOpenHandler2;
				do
				{
					oDetailOpenHandler2 = oDetailOpenHandler;
					OnDetailOpenHandler value2 = (OnDetailOpenHandler)Delegate.Combine(oDetailOpenHandler2, value);
					oDetailOpenHandler = Interlocked.CompareExchange(ref att, value2, oDetailOpenHandler2);
				}
				while ((object)oDetailOpenHandler != oDetailOpenHandler2);
			}
			remove
			{
				OnDetailOpenHandler oDetailOpenHandler = att;
				OnDetailOpenHandler oDetailOpenHandler2;
				do
				{
					oDetailOpenHandler2 = oDetailOpenHandler;
					OnDetailOpenHandler value2 = (OnDetailOpenHandler)Delegate.Remove(oDetailOpenHandler2, value);
					oDetailOpenHandler = Interlocked.CompareExchange(ref att, value2, oDetailOpenHandler2);
				}
				while ((object)oDetailOpenHandler != oDetailOpenHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop, on aty.
		/// </summary>
		public event OnATCOrderWindowOpenHandler OnATCOrderWindowOpen
		{
			add
			{
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler = aty;
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler2;
				do
				{
					oATCOrderWindowOpenHandler2 = oATCOrderWindowOpenHandler;
					OnATCOrderWindowOpenHandler value2 = (OnATCOrderWindowOpenHandler)Delegate.Combine(oATCOrderWindowOpenHandler2, value);
					oATCOrderWindowOpenHandler = Interlocked.CompareExchange(ref aty, value2, oATCOrderWindowOpenHandler2);
				}
				while ((object)oATCOrderWindowOpenHandler != oATCOrderWindowOpenHandler2);
			}
			remove
			{
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler = aty;
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler2;
				do
				{
					oATCOrderWindowOpenHandler2 = oATCOrderWindowOpenHandler;
					OnATCOrderWindowOpenHandler value2 = (OnATCOrderWindowOpenHandler)Delegate.Remove(oATCOrderWindowOpenHandler2, value);
					oATCOrderWindowOpenHandler = Interlocked.CompareExchange(ref aty, value2, oATCOrderWindowOpenHandler2);
				}
				while ((object)oATCOrderWindowOpenHandler != oATCOrderWindowOpenHandler2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop, on atz, separate from OnATCOrderWindowOpen's list.
		/// </summary>
		public event OnATCOrderWindowOpenHandlerNew OnATCOrderWindowOpenNew
		{
			add
			{
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew = atz;
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew2;
				do
				{
					oATCOrderWindowOpenHandlerNew2 = oATCOrderWindowOpenHandlerNew;
					OnATCOrderWindowOpenHandlerNew value2 = (OnATCOrderWindowOpenHandlerNew)Delegate.Combine(oATCOrderWindowOpenHandlerNew2, value);
					oATCOrderWindowOpenHandlerNew = Interlocked.CompareExchange(ref atz, value2, oATCOrderWindowOpenHandlerNew2);
				}
				while ((object)oATCOrderWindowOpenHandlerNew != oATCOrderWindowOpenHandlerNew2);
			}
			remove
			{
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew = atz;
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew2;
				do
				{
					oATCOrderWindowOpenHandlerNew2 = oATCOrderWindowOpenHandlerNew;
					OnATCOrderWindowOpenHandlerNew value2 = (OnATCOrderWindowOpenHandlerNew)Delegate.Remove(oATCOrderWindowOpenHandlerNew2, value);
					oATCOrderWindowOpenHandlerNew = Interlocked.CompareExchange(ref atz, value2, oATCOrderWindowOpenHandlerNew2);
				}
				while ((object)oATCOrderWindowOpenHandlerNew != oATCOrderWindowOpenHandlerNew2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap loop, on aua.
		/// </summary>
		public event OnADDCurrentTickDataHandler OnADDCurrentTickData
		{
			add
			{
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler = aua;
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler2;
				do
				{
					oADDCurrentTickDataHandler2 = oADDCurrentTickDataHandler;
					OnADDCurrentTickDataHandler value2 = (OnADDCurrentTickDataHandler)Delegate.Combine(oADDCurrentTickDataHandler2, value);
					oADDCurrentTickDataHandler = Interlocked.CompareExchange(ref aua, value2, oADDCurrentTickDataHandler2);
				}
				while ((object)oADDCurrentTickDataHandler != oADDCurrentTickDataHandler2);
			}
			remove
			{
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler = aua;
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler2;
				do
				{
					oADDCurrentTickDataHandler2 = oADDCurrentTickDataHandler;
					OnADDCurrentTickDataHandler value2 = (OnADDCurrentTickDataHandler)Delegate.Remove(oADDCurrentTickDataHandler2, value);
					oADDCurrentTickDataHandler = Interlocked.CompareExchange(ref aua, value2, oADDCurrentTickDataHandler2);
				}
				while ((object)oADDCurrentTickDataHandler != oADDCurrentTickDataHandler2);
			}
		}

		/// <summary>
		/// The setter is private, so outside code can read the dictionary but cannot swap in a
		/// different one.
		/// </summary>
		public Dictionary<string, ChartBuffer> CompareScripIndex
		{
			get
			{
				return atj;
			}
			private set
			{
				atj = value;
			}
		}

		public Dictionary<string, ChartBuffer> CompareScrip
		{
			get
			{
				return atk;
			}
			private set
			{
				atk = value;
			}
		}

		public string SubGraphName
		{
			get
			{
				return atn;
			}
			set
			{
				atn = value;
			}
		}

		public string ActionToPerform
		{
			get
			{
				return avc;
			}
			set
			{
				avc = value;
			}
		}

		public string TrendingOIDataUniqueID
		{
			get
			{
				return avf;
			}
			set
			{
				avf = value;
			}
		}

		public string TrendingOISubUniqueID
		{
			get
			{
				return avg;
			}
			set
			{
				avg = value;
			}
		}

		/// <summary>
		/// The property is read-only and returns avh, which other members of the class set.
		/// </summary>
		internal GraphDesigner GraphDesign
		{
			get
			{
				return avh;
			}
		}

		// The chart's exchange, as its key holds it (the chart's members read it as Exchange).
		public string Exchange { get { return GraphKey.Exchange; } }

		public GraphKey GraphKey
		{
			get
			{
				return _graphKey;
			}
			// _graphKey is assigned before any check. While the container is loading, or when the
			// scrip code is null or empty, the key is still stored; only the last-viewed recording
			// is skipped.
			set
			{
				_graphKey = value;
				if (!IsLoadChartContainer)
				{
					if (!string.IsNullOrEmpty(value.ScripCode))
					{
						ApplyGraphKey(value);
					}
				}
			}
		}

		/// <summary>
		/// Records the chart's key in the saved last-viewed chart list (ChartSettings.lstLastViewd10Charts, which
		/// TradeTigerClient saves at logoff), as GraphContainer.AddToLastViewed10Charts (not compiled) does for another
		/// version's ChartPage list: on the UI thread, newest first, at most 10 entries, a key already listed
		/// keeps its place; the key is stored as its text (GraphKey.ToString, which GraphKey(string) reads back).
		/// </summary>
		private void ApplyGraphKey(GraphKey value)
		{
			try
			{
				// BeginInvoke queues the lambda and returns at once, so the setter can finish
				// before the list is updated. The lambda captures value and reruns this method on
				// the UI thread, where InvokeRequired is false.
				if (this.InvokeRequired)
				{
					base.BeginInvoke(new MethodInvoker(() => this.ApplyGraphKey(value)));
					return;
				}
				List<string> lastViewed = ChartSettings.Current.lstLastViewd10Charts;
				// Trimming makes keys that differ only in surrounding whitespace count as the same
				// entry. Contains then compares strings ordinally and case-sensitively.
				string key = value.ToString().Trim();
				// A key that is already listed returns here without moving. For example, with list
				// [B, A], viewing A again leaves [B, A] rather than [A, B].
				if (lastViewed.Contains(key))
				{
					return;
				}
				// With 10 entries, the last one at index 9 is dropped before the insert, so the
				// count stays at 10. With 9 entries, nothing is dropped and the count becomes 10.
				if (lastViewed.Count >= 10)
				{
					lastViewed.RemoveAt(lastViewed.Count - 1);
				}
				lastViewed.Insert(0, key);
			}
			catch (Exception ex)
			{
				// Any failure, including one from BeginInvoke, is logged with the SymbolLoad
				// prefix rather than rethrown, so the GraphKey setter does not throw from this
				// method. A queued rerun catches its own failures in the same way.
				GeneralEvents.Reference.Add(this, "SymbolLoad: " + ex.ToString());
			}
		}

		/// <summary>
		/// There is no range check, so zero or a negative number is stored as given.
		/// </summary>
		public int DayCount
		{
			get
			{
				return avi;
			}
			set
			{
				avi = value;
			}
		}

		public string MWToolWindowKey
		{
			get
			{
				return avj;
			}
			set
			{
				avj = value;
			}
		}

		/// <summary>
		/// clear the list that contains the dummy count of ichimuko  candle.
		/// </summary>
		public void ClearIchimukoDummyCount()
		{
			// All Ichimoku count methods lock the same list object, so a clear cannot interleave
			// with a remove or a count.
			lock (aub)
			{
				aub.Clear();
			}
		}

		/// <summary>
		/// remove the dummy count from list that contains the dummy count of ichimuko  candle.
		/// </summary>
		/// <param name="val">dummy count</param>
		public void RemoveIchimukoDummyCount(int val)
		{
			lock (aub)
			{
				// List.Remove drops only the first matching value and does nothing if there is no
				// match. For example, [3, 3] with Remove(3) becomes [3].
				aub.Remove(val);
			}
		}

		/// <summary>
		/// get count of dummy ichimuko candle.
		/// </summary>
		public int GetIchimukoDummyCount()
		{
			lock (aub)
			{
				// Returns the number of entries, not their sum. For example, [2, 5] gives 2.
				return aub.Count;
			}
		}

		public long CurrentXLTCallId
		{
			get
			{
				return avk;
			}
			set
			{
				avk = value;
			}
		}

		public long CurrentTradeHunterCallId
		{
			get
			{
				return avl;
			}
			set
			{
				avl = value;
			}
		}

		public bool IsTrendingOIScripChange
		{
			get
			{
				return avm;
			}
			set
			{
				avm = value;
			}
		}
	}
}
