/*
 * Holds the shared Ignite data: lists, observable collections and lookup sets of asset types,
 * statuses, trade types and colours. It also holds the events that pass download completions,
 * updates, popup requests and call-log data to subscribers. One instance is created lazily on the
 * first read of IgcBusinessObjects, under a lock on syncRoot, which the static constructor creates
 * before any static member is used. Construction copies the user hierarchy from IgniteSettings and
 * then calls InitializeBasicValues. Every event except OnScripReq keeps its handlers in a static
 * field, and all add and remove accessors swap the handler list with a compare-and-exchange loop
 * instead of taking a lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;

namespace Pelralix.TradeTiger.Ignite.Model
{
	public sealed partial class IgniteBusinessObjects : IDisposable
	{

		/// <summary>
		/// Set once, inside the lock in the IgcBusinessObjects getter. It is volatile so that a
		/// thread which sees it non-null on the unlocked first check also sees every write the
		/// constructor made.
		/// </summary>
		private static volatile IgniteBusinessObjects instance;

		/// <summary>
		/// Lock object for creating the singleton. It is assigned in the static constructor, which
		/// the runtime runs before the getter can read it, so Monitor.Enter never receives null
		/// here.
		/// </summary>
		private static object syncRoot;

		private List<IgniteDSZoneDetail> dsZoneDetails = new List<IgniteDSZoneDetail>();

		private List<IgniteTradeLog> tradeLogs = new List<IgniteTradeLog>();

		private List<IgniteHitListDetail> hitListDetails = new List<IgniteHitListDetail>();

		/// <summary>
		/// Copy of IgniteSettings.Reference.UserHierarchy taken once in the constructor. Because
		/// strings are immutable, a later reassignment of the setting does not reach this field.
		/// </summary>
		private string userHierarchy;

		/// <summary>
		/// Public and static, so there is one value for the whole process rather than one per
		/// instance; with no initializer it starts at 0.
		/// </summary>
		public static int CallRequestId;

		private ObservableCollectionEx<IgniteCall> igniteCalls = new ObservableCollectionEx<IgniteCall>();

		/// <summary>
		/// The lookup sets are HashSets, so adding an equal value twice keeps a single entry,
		/// judged by the element type's equality. The readonly sets can be refilled but never
		/// replaced, while callTradeTypes and hitListTradeTypes can be reassigned as a whole.
		/// </summary>
		private readonly HashSet<IgniteAssetType> assetTypes = new HashSet<IgniteAssetType>();

		private readonly HashSet<IgniteDetailCallStatus> detailCallStatuses = new HashSet<IgniteDetailCallStatus>();

		private readonly HashSet<IgniteCallStatus> callStatuses = new HashSet<IgniteCallStatus>();

		private HashSet<IgniteCallTradeType> callTradeTypes = new HashSet<IgniteCallTradeType>();

		private HashSet<IgniteHitListTradeType> hitListTradeTypes = new HashSet<IgniteHitListTradeType>();

		private readonly HashSet<IgniteRecoType> recoTypes = new HashSet<IgniteRecoType>();

		private readonly HashSet<XltTradeStatus> xltTradeStatuses = new HashSet<XltTradeStatus>();

		private List<IgniteOddEnhancer> oddEnhancers = new List<IgniteOddEnhancer>();

		private List<IgniteOddEnhancer> otherOddEnhancers = new List<IgniteOddEnhancer>();

		private List<CIgniteCallAlert> callAlerts = new List<CIgniteCallAlert>();

		private ObservableCollectionEx<IgniteCallPerformanceVM> callPerformances = new ObservableCollectionEx<IgniteCallPerformanceVM>();

		private ObservableCollectionEx<IgniteCallPerformanceVM> otherCallPerformances = new ObservableCollectionEx<IgniteCallPerformanceVM>();

		/// <summary>
		/// This is the plain ObservableCollection rather than the ObservableCollectionEx used by
		/// its neighbours, so its change notifications follow the standard CollectionChanged
		/// behaviour: one event per Add, Remove or Clear.
		/// </summary>
		private ObservableCollection<IgPerCallSmmry> callSummaries = new ObservableCollection<IgPerCallSmmry>();

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, and the indexer throws KeyNotFoundException
		/// when reading a missing key, so lookups of keys that may be absent need TryGetValue or
		/// ContainsKey.
		/// </summary>
		private Dictionary<string, int> keyIndexMap = new Dictionary<string, int>();

		private readonly HashSet<IgniteHLColorType> hlColorTypes = new HashSet<IgniteHLColorType>();

		private ObservableCollectionEx<IgniteHitList> hitList = new ObservableCollectionEx<IgniteHitList>();

		private List<CIgniteHLAlert> hlAlerts = new List<CIgniteHLAlert>();

		/// <summary>
		/// Static backing fields for the static events below. A null field means no subscribers,
		/// which is why the Raise methods test for null before invoking.
		/// </summary>
		private static IgniteBusinessObjects.CallWatchDownloadCompletedargs callWatchDownloadCompleted;

		private static IgniteBusinessObjects.CallPerformanceDownloadCompletedargs callPerformanceDownloadCompleted;

		private static IgniteBusinessObjects.CallHitListDownloadCompletedargs hitListDownloadCompleted;

		private static IgniteBusinessObjects.IgniteCallUpdate igniteCallUpdate;

		private static IgniteBusinessObjects.IgniteLevelUpdate igniteLevelUpdate;

		private static IgniteBusinessObjects.IgniteCallPopupInitiateArgs igniteCallPopUpInitiate;

		private static IgniteBusinessObjects.IgniteHLPopupInitiateArgs igniteHLPopupInitiate;

		private static IgniteBusinessObjects.IgniteRemoveHLItemArgs igniteRemoveHLItem;

		/// <summary>
		/// Instance backing field for OnScripReq. It is the only delegate field here tied to the
		/// singleton object rather than to the type.
		/// </summary>
		private IgniteBusinessObjects.OnScripReqHandler scripReq;

		private static IgniteBusinessObjects.OnXltCallWatchHandler xltCallWatch;

		private static IgniteBusinessObjects.OnXltCallWatchPopUpHandler xltCallWatchPopUp;

		private static IgniteBusinessObjects.OnCallLogHandler xltCallLog;

		private static IgniteBusinessObjects.OnProcessCallLogRequest processCallLogRequest;

		/// <summary>
		/// Internal, so other classes in the assembly read and set these keys directly; both start
		/// as null.
		/// </summary>
		internal string firstPerformanceKey;

		internal string secondPerformanceKey;

		/// <summary>
		/// Seeded with keys 1 and 2, both true, so reading either key through the indexer works
		/// from the start. Any other key throws until it has been added.
		/// </summary>
		private Dictionary<int, bool> enabledStates = new Dictionary<int, bool> { { 1, true }, { 2, true } };

		/// <summary>
		/// Each int key owns a whole List&lt;MarketWatchItem&gt;, so a new key needs its list
		/// created and stored before items can be added to it.
		/// </summary>
		private Dictionary<int, List<MarketWatchItem>> marketWatchItemsById = new Dictionary<int, List<MarketWatchItem>>();

		/// <summary>
		/// Three ints that start at 0, with valid indices 0 to 2; index 3 or a negative index
		/// throws IndexOutOfRangeException.
		/// </summary>
		internal int[] slotValues = new int[3];

		/// <summary>
		/// Each string key maps to a list of eIgnitetabs values, so one key can carry several tabs.
		/// </summary>
		private Dictionary<string, List<eIgnitetabs>> igniteTabsByKey = new Dictionary<string, List<eIgnitetabs>>();

		/// <summary>
		/// Lazily builds the singleton with double-checked locking. The unlocked check keeps every
		/// read after creation down to one volatile read. The locked check stops two threads that
		/// both saw null from constructing two instances.
		/// </summary>
		public static IgniteBusinessObjects IgcBusinessObjects
		{
			get
			{
				if (IgniteBusinessObjects.instance == null)
				{
					object obj = IgniteBusinessObjects.syncRoot;
					// Monitor.Enter sets this to true only once the lock is held, so the finally
					// block releases the lock only if it was actually taken, even when Enter
					// itself is cut short by an exception.
					bool flag = false;
					try
					{
						Monitor.Enter(obj, ref flag);
						// Second check under the lock: a thread that waited here while another
						// finished construction now sees the instance and skips creating a second
						// one.
						if (IgniteBusinessObjects.instance == null)
						{
							// The object is built into a local and published afterwards, so the
							// volatile field is written only after the constructor has finished.
							// If the constructor throws, instance stays null, the lock is still
							// released, and the next read tries again.
							IgniteBusinessObjects igniteBusinessObjects = new IgniteBusinessObjects();
							IgniteBusinessObjects.instance = igniteBusinessObjects;
						}
					}
					finally
					{
						if (flag)
						{
							Monitor.Exit(obj);
						}
					}
				}
				// Once created, the same object is returned to every caller on every thread.
				return IgniteBusinessObjects.instance;
			}
		}

		/// <summary>
		/// Custom accessors replace the compiler's default event handling with a lock-free
		/// compare-and-exchange loop on scripReq.
		/// </summary>
		public event IgniteBusinessObjects.OnScripReqHandler OnScripReq
		{
			add
			{
				// Snapshot of the current handler list. Delegates are immutable, so Combine and
				// Remove build a new list rather than changing this one.
				IgniteBusinessObjects.OnScripReqHandler onScripReqHandler = this.scripReq;
				IgniteBusinessObjects.OnScripReqHandler onScripReqHandler2;
				do
				{
					onScripReqHandler2 = onScripReqHandler;
					// Combining with a null snapshot returns value itself, so the first subscriber
					// becomes the whole list.
					IgniteBusinessObjects.OnScripReqHandler value2 = (IgniteBusinessObjects.OnScripReqHandler)Delegate.Combine(onScripReqHandler2, value);
					// CompareExchange stores value2 only if scripReq still holds the snapshot, and
					// returns whatever it found. The while test compares that result with the
					// snapshot; if another thread changed the field in the meantime, the loop runs
					// again with the newer list.
					onScripReqHandler = Interlocked.CompareExchange(ref this.scripReq, value2, onScripReqHandler2);
				}
				while (onScripReqHandler != onScripReqHandler2);
			}
			remove
			{
				IgniteBusinessObjects.OnScripReqHandler onScripReqHandler = this.scripReq;
				IgniteBusinessObjects.OnScripReqHandler onScripReqHandler2;
				do
				{
					onScripReqHandler2 = onScripReqHandler;
					// Delegate.Remove drops the last occurrence of value's invocation list. If
					// value is not subscribed it returns the list unchanged, and removing the only
					// handler yields null.
					IgniteBusinessObjects.OnScripReqHandler value2 = (IgniteBusinessObjects.OnScripReqHandler)Delegate.Remove(onScripReqHandler2, value);
					onScripReqHandler = Interlocked.CompareExchange(ref this.scripReq, value2, onScripReqHandler2);
				}
				while (onScripReqHandler != onScripReqHandler2);
			}
		}

		/// <summary>
		/// Static event: subscribers attach to the type, so a handler that is never removed stays
		/// referenced by the static field for the life of the process.
		/// </summary>
		public static event IgniteBusinessObjects.CallWatchDownloadCompletedargs OnCallWatchDownloadCompleted
		{
			add
			{
				IgniteBusinessObjects.CallWatchDownloadCompletedargs callWatchDownloadCompletedargs = IgniteBusinessObjects.callWatchDownloadCompleted;
				IgniteBusinessObjects.CallWatchDownloadCompletedargs callWatchDownloadCompletedargs2;
				do
				{
					callWatchDownloadCompletedargs2 = callWatchDownloadCompletedargs;
					IgniteBusinessObjects.CallWatchDownloadCompletedargs value2 = (IgniteBusinessObjects.CallWatchDownloadCompletedargs)Delegate.Combine(callWatchDownloadCompletedargs2, value);
					// Example: threads A and B both take a null snapshot. A's exchange stores
					// handlerA and returns null, so A stops. B's exchange finds handlerA instead
					// of null and returns it, so B loops once more and stores handlerA+handlerB.
					// The (object) casts make the test a reference comparison, which matches
					// exactly what CompareExchange checked.
					callWatchDownloadCompletedargs = Interlocked.CompareExchange<IgniteBusinessObjects.CallWatchDownloadCompletedargs>(ref IgniteBusinessObjects.callWatchDownloadCompleted, value2, callWatchDownloadCompletedargs2);
				}
				while ((object)callWatchDownloadCompletedargs != callWatchDownloadCompletedargs2);
			}
			remove
			{
				IgniteBusinessObjects.CallWatchDownloadCompletedargs callWatchDownloadCompletedargs = IgniteBusinessObjects.callWatchDownloadCompleted;
				IgniteBusinessObjects.CallWatchDownloadCompletedargs callWatchDownloadCompletedargs2;
				do
				{
					callWatchDownloadCompletedargs2 = callWatchDownloadCompletedargs;
					// Removing a handler that was never added produces the same list, so the
					// exchange succeeds on the first pass unless another thread changes the field
					// in between.
					IgniteBusinessObjects.CallWatchDownloadCompletedargs value2 = (IgniteBusinessObjects.CallWatchDownloadCompletedargs)Delegate.Remove(callWatchDownloadCompletedargs2, value);
					callWatchDownloadCompletedargs = Interlocked.CompareExchange<IgniteBusinessObjects.CallWatchDownloadCompletedargs>(ref IgniteBusinessObjects.callWatchDownloadCompleted, value2, callWatchDownloadCompletedargs2);
				}
				while ((object)callWatchDownloadCompletedargs != callWatchDownloadCompletedargs2);
			}
		}

		/// <summary>
		/// Same compare-and-exchange add and remove as OnCallWatchDownloadCompleted, over the
		/// static callPerformanceDownloadCompleted field.
		/// </summary>
		public static event IgniteBusinessObjects.CallPerformanceDownloadCompletedargs OnCallPerformanceDownloadCompleted
		{
			add
			{
				IgniteBusinessObjects.CallPerformanceDownloadCompletedargs callPerformanceDownloadCompletedargs = IgniteBusinessObjects.callPerformanceDownloadCompleted;
				IgniteBusinessObjects.CallPerformanceDownloadCompletedargs callPerformanceDownloadCompletedargs2;
				do
				{
					callPerformanceDownloadCompletedargs2 = callPerformanceDownloadCompletedargs;
					IgniteBusinessObjects.CallPerformanceDownloadCompletedargs value2 = (IgniteBusinessObjects.CallPerformanceDownloadCompletedargs)Delegate.Combine(callPerformanceDownloadCompletedargs2, value);
					callPerformanceDownloadCompletedargs = Interlocked.CompareExchange<IgniteBusinessObjects.CallPerformanceDownloadCompletedargs>(ref IgniteBusinessObjects.callPerformanceDownloadCompleted, value2, callPerformanceDownloadCompletedargs2);
				}
				while ((object)callPerformanceDownloadCompletedargs != callPerformanceDownloadCompletedargs2);
			}
			remove
			{
				IgniteBusinessObjects.CallPerformanceDownloadCompletedargs callPerformanceDownloadCompletedargs = IgniteBusinessObjects.callPerformanceDownloadCompleted;
				IgniteBusinessObjects.CallPerformanceDownloadCompletedargs callPerformanceDownloadCompletedargs2;
				do
				{
					callPerformanceDownloadCompletedargs2 = callPerformanceDownloadCompletedargs;
					IgniteBusinessObjects.CallPerformanceDownloadCompletedargs value2 = (IgniteBusinessObjects.CallPerformanceDownloadCompletedargs)Delegate.Remove(callPerformanceDownloadCompletedargs2, value);
					callPerformanceDownloadCompletedargs = Interlocked.CompareExchange<IgniteBusinessObjects.CallPerformanceDownloadCompletedargs>(ref IgniteBusinessObjects.callPerformanceDownloadCompleted, value2, callPerformanceDownloadCompletedargs2);
				}
				while ((object)callPerformanceDownloadCompletedargs != callPerformanceDownloadCompletedargs2);
			}
		}

		/// <summary>
		/// Same loop again, over the static hitListDownloadCompleted field.
		/// </summary>
		public static event IgniteBusinessObjects.CallHitListDownloadCompletedargs OnHitListDownloadCompleted
		{
			add
			{
				IgniteBusinessObjects.CallHitListDownloadCompletedargs callHitListDownloadCompletedargs = IgniteBusinessObjects.hitListDownloadCompleted;
				IgniteBusinessObjects.CallHitListDownloadCompletedargs callHitListDownloadCompletedargs2;
				do
				{
					callHitListDownloadCompletedargs2 = callHitListDownloadCompletedargs;
					IgniteBusinessObjects.CallHitListDownloadCompletedargs value2 = (IgniteBusinessObjects.CallHitListDownloadCompletedargs)Delegate.Combine(callHitListDownloadCompletedargs2, value);
					callHitListDownloadCompletedargs = Interlocked.CompareExchange<IgniteBusinessObjects.CallHitListDownloadCompletedargs>(ref IgniteBusinessObjects.hitListDownloadCompleted, value2, callHitListDownloadCompletedargs2);
				}
				while ((object)callHitListDownloadCompletedargs != callHitListDownloadCompletedargs2);
			}
			remove
			{
				IgniteBusinessObjects.CallHitListDownloadCompletedargs callHitListDownloadCompletedargs = IgniteBusinessObjects.hitListDownloadCompleted;
				IgniteBusinessObjects.CallHitListDownloadCompletedargs callHitListDownloadCompletedargs2;
				do
				{
					callHitListDownloadCompletedargs2 = callHitListDownloadCompletedargs;
					IgniteBusinessObjects.CallHitListDownloadCompletedargs value2 = (IgniteBusinessObjects.CallHitListDownloadCompletedargs)Delegate.Remove(callHitListDownloadCompletedargs2, value);
					callHitListDownloadCompletedargs = Interlocked.CompareExchange<IgniteBusinessObjects.CallHitListDownloadCompletedargs>(ref IgniteBusinessObjects.hitListDownloadCompleted, value2, callHitListDownloadCompletedargs2);
				}
				while ((object)callHitListDownloadCompletedargs != callHitListDownloadCompletedargs2);
			}
		}

		/// <summary>
		/// From here on the events differ only in delegate type and backing field; each accessor
		/// repeats the loop traced above.
		/// </summary>
		public static event IgniteBusinessObjects.IgniteCallUpdate OnIgniteCallUpdate
		{
			add
			{
				IgniteBusinessObjects.IgniteCallUpdate igniteCallUpdate = IgniteBusinessObjects.igniteCallUpdate;
				IgniteBusinessObjects.IgniteCallUpdate igniteCallUpdate2;
				do
				{
					igniteCallUpdate2 = igniteCallUpdate;
					IgniteBusinessObjects.IgniteCallUpdate value2 = (IgniteBusinessObjects.IgniteCallUpdate)Delegate.Combine(igniteCallUpdate2, value);
					igniteCallUpdate = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteCallUpdate>(ref IgniteBusinessObjects.igniteCallUpdate, value2, igniteCallUpdate2);
				}
				while ((object)igniteCallUpdate != igniteCallUpdate2);
			}
			remove
			{
				IgniteBusinessObjects.IgniteCallUpdate igniteCallUpdate = IgniteBusinessObjects.igniteCallUpdate;
				IgniteBusinessObjects.IgniteCallUpdate igniteCallUpdate2;
				do
				{
					igniteCallUpdate2 = igniteCallUpdate;
					IgniteBusinessObjects.IgniteCallUpdate value2 = (IgniteBusinessObjects.IgniteCallUpdate)Delegate.Remove(igniteCallUpdate2, value);
					igniteCallUpdate = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteCallUpdate>(ref IgniteBusinessObjects.igniteCallUpdate, value2, igniteCallUpdate2);
				}
				while ((object)igniteCallUpdate != igniteCallUpdate2);
			}
		}

		public static event IgniteBusinessObjects.IgniteLevelUpdate OnIgniteLevelUpdate
		{
			add
			{
				IgniteBusinessObjects.IgniteLevelUpdate igniteLevelUpdate = IgniteBusinessObjects.igniteLevelUpdate;
				IgniteBusinessObjects.IgniteLevelUpdate igniteLevelUpdate2;
				do
				{
					igniteLevelUpdate2 = igniteLevelUpdate;
					IgniteBusinessObjects.IgniteLevelUpdate value2 = (IgniteBusinessObjects.IgniteLevelUpdate)Delegate.Combine(igniteLevelUpdate2, value);
					igniteLevelUpdate = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteLevelUpdate>(ref IgniteBusinessObjects.igniteLevelUpdate, value2, igniteLevelUpdate2);
				}
				while ((object)igniteLevelUpdate != igniteLevelUpdate2);
			}
			remove
			{
				IgniteBusinessObjects.IgniteLevelUpdate igniteLevelUpdate = IgniteBusinessObjects.igniteLevelUpdate;
				IgniteBusinessObjects.IgniteLevelUpdate igniteLevelUpdate2;
				do
				{
					igniteLevelUpdate2 = igniteLevelUpdate;
					IgniteBusinessObjects.IgniteLevelUpdate value2 = (IgniteBusinessObjects.IgniteLevelUpdate)Delegate.Remove(igniteLevelUpdate2, value);
					igniteLevelUpdate = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteLevelUpdate>(ref IgniteBusinessObjects.igniteLevelUpdate, value2, igniteLevelUpdate2);
				}
				while ((object)igniteLevelUpdate != igniteLevelUpdate2);
			}
		}

		public static event IgniteBusinessObjects.IgniteCallPopupInitiateArgs OnIgniteCallPopUpInitiateArgs
		{
			add
			{
				IgniteBusinessObjects.IgniteCallPopupInitiateArgs igniteCallPopupInitiateArgs = IgniteBusinessObjects.igniteCallPopUpInitiate;
				IgniteBusinessObjects.IgniteCallPopupInitiateArgs igniteCallPopupInitiateArgs2;
				do
				{
					igniteCallPopupInitiateArgs2 = igniteCallPopupInitiateArgs;
					IgniteBusinessObjects.IgniteCallPopupInitiateArgs value2 = (IgniteBusinessObjects.IgniteCallPopupInitiateArgs)Delegate.Combine(igniteCallPopupInitiateArgs2, value);
					igniteCallPopupInitiateArgs = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteCallPopupInitiateArgs>(ref IgniteBusinessObjects.igniteCallPopUpInitiate, value2, igniteCallPopupInitiateArgs2);
				}
				while ((object)igniteCallPopupInitiateArgs != igniteCallPopupInitiateArgs2);
			}
			remove
			{
				IgniteBusinessObjects.IgniteCallPopupInitiateArgs igniteCallPopupInitiateArgs = IgniteBusinessObjects.igniteCallPopUpInitiate;
				IgniteBusinessObjects.IgniteCallPopupInitiateArgs igniteCallPopupInitiateArgs2;
				do
				{
					igniteCallPopupInitiateArgs2 = igniteCallPopupInitiateArgs;
					IgniteBusinessObjects.IgniteCallPopupInitiateArgs value2 = (IgniteBusinessObjects.IgniteCallPopupInitiateArgs)Delegate.Remove(igniteCallPopupInitiateArgs2, value);
					igniteCallPopupInitiateArgs = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteCallPopupInitiateArgs>(ref IgniteBusinessObjects.igniteCallPopUpInitiate, value2, igniteCallPopupInitiateArgs2);
				}
				while ((object)igniteCallPopupInitiateArgs != igniteCallPopupInitiateArgs2);
			}
		}

		public static event IgniteBusinessObjects.IgniteHLPopupInitiateArgs OnIgniteHLPopupInitiateArgs
		{
			add
			{
				IgniteBusinessObjects.IgniteHLPopupInitiateArgs igniteHLPopupInitiateArgs = IgniteBusinessObjects.igniteHLPopupInitiate;
				IgniteBusinessObjects.IgniteHLPopupInitiateArgs igniteHLPopupInitiateArgs2;
				do
				{
					igniteHLPopupInitiateArgs2 = igniteHLPopupInitiateArgs;
					IgniteBusinessObjects.IgniteHLPopupInitiateArgs value2 = (IgniteBusinessObjects.IgniteHLPopupInitiateArgs)Delegate.Combine(igniteHLPopupInitiateArgs2, value);
					igniteHLPopupInitiateArgs = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteHLPopupInitiateArgs>(ref IgniteBusinessObjects.igniteHLPopupInitiate, value2, igniteHLPopupInitiateArgs2);
				}
				while ((object)igniteHLPopupInitiateArgs != igniteHLPopupInitiateArgs2);
			}
			remove
			{
				IgniteBusinessObjects.IgniteHLPopupInitiateArgs igniteHLPopupInitiateArgs = IgniteBusinessObjects.igniteHLPopupInitiate;
				IgniteBusinessObjects.IgniteHLPopupInitiateArgs igniteHLPopupInitiateArgs2;
				do
				{
					igniteHLPopupInitiateArgs2 = igniteHLPopupInitiateArgs;
					IgniteBusinessObjects.IgniteHLPopupInitiateArgs value2 = (IgniteBusinessObjects.IgniteHLPopupInitiateArgs)Delegate.Remove(igniteHLPopupInitiateArgs2, value);
					igniteHLPopupInitiateArgs = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteHLPopupInitiateArgs>(ref IgniteBusinessObjects.igniteHLPopupInitiate, value2, igniteHLPopupInitiateArgs2);
				}
				while ((object)igniteHLPopupInitiateArgs != igniteHLPopupInitiateArgs2);
			}
		}

		public static event IgniteBusinessObjects.IgniteRemoveHLItemArgs OnIgniteRemoveHLItemArgs
		{
			add
			{
				IgniteBusinessObjects.IgniteRemoveHLItemArgs igniteRemoveHLItemArgs = IgniteBusinessObjects.igniteRemoveHLItem;
				IgniteBusinessObjects.IgniteRemoveHLItemArgs igniteRemoveHLItemArgs2;
				do
				{
					igniteRemoveHLItemArgs2 = igniteRemoveHLItemArgs;
					IgniteBusinessObjects.IgniteRemoveHLItemArgs value2 = (IgniteBusinessObjects.IgniteRemoveHLItemArgs)Delegate.Combine(igniteRemoveHLItemArgs2, value);
					igniteRemoveHLItemArgs = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteRemoveHLItemArgs>(ref IgniteBusinessObjects.igniteRemoveHLItem, value2, igniteRemoveHLItemArgs2);
				}
				while ((object)igniteRemoveHLItemArgs != igniteRemoveHLItemArgs2);
			}
			remove
			{
				IgniteBusinessObjects.IgniteRemoveHLItemArgs igniteRemoveHLItemArgs = IgniteBusinessObjects.igniteRemoveHLItem;
				IgniteBusinessObjects.IgniteRemoveHLItemArgs igniteRemoveHLItemArgs2;
				do
				{
					igniteRemoveHLItemArgs2 = igniteRemoveHLItemArgs;
					IgniteBusinessObjects.IgniteRemoveHLItemArgs value2 = (IgniteBusinessObjects.IgniteRemoveHLItemArgs)Delegate.Remove(igniteRemoveHLItemArgs2, value);
					igniteRemoveHLItemArgs = Interlocked.CompareExchange<IgniteBusinessObjects.IgniteRemoveHLItemArgs>(ref IgniteBusinessObjects.igniteRemoveHLItem, value2, igniteRemoveHLItemArgs2);
				}
				while ((object)igniteRemoveHLItemArgs != igniteRemoveHLItemArgs2);
			}
		}

		/// <summary>
		/// Handlers take no arguments; RaiseOnXltCallWatch is the method that fires this event.
		/// </summary>
		public static event IgniteBusinessObjects.OnXltCallWatchHandler OnXltCallWatch
		{
			add
			{
				IgniteBusinessObjects.OnXltCallWatchHandler onXltCallWatchHandler = IgniteBusinessObjects.xltCallWatch;
				IgniteBusinessObjects.OnXltCallWatchHandler onXltCallWatchHandler2;
				do
				{
					onXltCallWatchHandler2 = onXltCallWatchHandler;
					IgniteBusinessObjects.OnXltCallWatchHandler value2 = (IgniteBusinessObjects.OnXltCallWatchHandler)Delegate.Combine(onXltCallWatchHandler2, value);
					onXltCallWatchHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnXltCallWatchHandler>(ref IgniteBusinessObjects.xltCallWatch, value2, onXltCallWatchHandler2);
				}
				while ((object)onXltCallWatchHandler != onXltCallWatchHandler2);
			}
			remove
			{
				IgniteBusinessObjects.OnXltCallWatchHandler onXltCallWatchHandler = IgniteBusinessObjects.xltCallWatch;
				IgniteBusinessObjects.OnXltCallWatchHandler onXltCallWatchHandler2;
				do
				{
					onXltCallWatchHandler2 = onXltCallWatchHandler;
					IgniteBusinessObjects.OnXltCallWatchHandler value2 = (IgniteBusinessObjects.OnXltCallWatchHandler)Delegate.Remove(onXltCallWatchHandler2, value);
					onXltCallWatchHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnXltCallWatchHandler>(ref IgniteBusinessObjects.xltCallWatch, value2, onXltCallWatchHandler2);
				}
				while ((object)onXltCallWatchHandler != onXltCallWatchHandler2);
			}
		}

		/// <summary>
		/// Calls every OnXltCallWatch handler synchronously on the caller's thread, in the order
		/// they subscribed. An exception from a handler stops the rest and propagates to the
		/// caller, unlike RaiseOnXltCallLog, which catches it.
		/// </summary>
		public void RaiseOnXltCallWatch()
		{
			// The field is null when nobody has subscribed, so this test prevents a
			// NullReferenceException on the call below.
			if (IgniteBusinessObjects.xltCallWatch != null)
			{
				IgniteBusinessObjects.xltCallWatch();
			}
		}

		public static event IgniteBusinessObjects.OnXltCallWatchPopUpHandler OnXltCallWatchPopUp
		{
			add
			{
				IgniteBusinessObjects.OnXltCallWatchPopUpHandler onXltCallWatchPopUpHandler = IgniteBusinessObjects.xltCallWatchPopUp;
				IgniteBusinessObjects.OnXltCallWatchPopUpHandler onXltCallWatchPopUpHandler2;
				do
				{
					onXltCallWatchPopUpHandler2 = onXltCallWatchPopUpHandler;
					IgniteBusinessObjects.OnXltCallWatchPopUpHandler value2 = (IgniteBusinessObjects.OnXltCallWatchPopUpHandler)Delegate.Combine(onXltCallWatchPopUpHandler2, value);
					onXltCallWatchPopUpHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnXltCallWatchPopUpHandler>(ref IgniteBusinessObjects.xltCallWatchPopUp, value2, onXltCallWatchPopUpHandler2);
				}
				while ((object)onXltCallWatchPopUpHandler != onXltCallWatchPopUpHandler2);
			}
			remove
			{
				IgniteBusinessObjects.OnXltCallWatchPopUpHandler onXltCallWatchPopUpHandler = IgniteBusinessObjects.xltCallWatchPopUp;
				IgniteBusinessObjects.OnXltCallWatchPopUpHandler onXltCallWatchPopUpHandler2;
				do
				{
					onXltCallWatchPopUpHandler2 = onXltCallWatchPopUpHandler;
					IgniteBusinessObjects.OnXltCallWatchPopUpHandler value2 = (IgniteBusinessObjects.OnXltCallWatchPopUpHandler)Delegate.Remove(onXltCallWatchPopUpHandler2, value);
					onXltCallWatchPopUpHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnXltCallWatchPopUpHandler>(ref IgniteBusinessObjects.xltCallWatchPopUp, value2, onXltCallWatchPopUpHandler2);
				}
				while ((object)onXltCallWatchPopUpHandler != onXltCallWatchPopUpHandler2);
			}
		}

		/// <summary>
		/// Passes the eAccessModule value unchanged to each handler. Like RaiseOnXltCallWatch it
		/// has no try/catch, so handler exceptions reach the caller.
		/// </summary>
		public void RaiseOnXltCallWatchPopUp(eAccessModule type)
		{
			if (IgniteBusinessObjects.xltCallWatchPopUp != null)
			{
				IgniteBusinessObjects.xltCallWatchPopUp(type);
			}
		}

		/// <summary>
		/// Handlers receive a List&lt;XltCallLogs&gt;; RaiseOnXltCallLog fires this event.
		/// </summary>
		public static event IgniteBusinessObjects.OnCallLogHandler OnXltCallLog
		{
			add
			{
				IgniteBusinessObjects.OnCallLogHandler onCallLogHandler = IgniteBusinessObjects.xltCallLog;
				IgniteBusinessObjects.OnCallLogHandler onCallLogHandler2;
				do
				{
					onCallLogHandler2 = onCallLogHandler;
					IgniteBusinessObjects.OnCallLogHandler value2 = (IgniteBusinessObjects.OnCallLogHandler)Delegate.Combine(onCallLogHandler2, value);
					onCallLogHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnCallLogHandler>(ref IgniteBusinessObjects.xltCallLog, value2, onCallLogHandler2);
				}
				while ((object)onCallLogHandler != onCallLogHandler2);
			}
			remove
			{
				IgniteBusinessObjects.OnCallLogHandler onCallLogHandler = IgniteBusinessObjects.xltCallLog;
				IgniteBusinessObjects.OnCallLogHandler onCallLogHandler2;
				do
				{
					onCallLogHandler2 = onCallLogHandler;
					IgniteBusinessObjects.OnCallLogHandler value2 = (IgniteBusinessObjects.OnCallLogHandler)Delegate.Remove(onCallLogHandler2, value);
					onCallLogHandler = Interlocked.CompareExchange<IgniteBusinessObjects.OnCallLogHandler>(ref IgniteBusinessObjects.xltCallLog, value2, onCallLogHandler2);
				}
				while ((object)onCallLogHandler != onCallLogHandler2);
			}
		}

		/// <summary>
		/// The list is passed by reference, so a handler that adds to or removes from it changes
		/// what the caller and any later handlers see.
		/// </summary>
		public void RaiseOnXltCallLog(List<XltCallLogs> lstCallLog)
		{
			try
			{
				if (IgniteBusinessObjects.xltCallLog != null)
				{
					IgniteBusinessObjects.xltCallLog(lstCallLog);
				}
			}
			catch (Exception e)
			{
				// A handler's exception is written to the log through GeneralEvents with its full
				// ToString text and then swallowed. Handlers after the failing one in the
				// invocation list do not run.
				GeneralEvents.Reference.WriteLog(null, e.ToString());
			}
		}

		/// <summary>
		/// Handlers receive a single IgniteCallPerformanceVM; RaiseOnCallLogRequest fires this
		/// event.
		/// </summary>
		public static event IgniteBusinessObjects.OnProcessCallLogRequest OnProcessCallLogReq
		{
			add
			{
				IgniteBusinessObjects.OnProcessCallLogRequest onProcessCallLogRequest = IgniteBusinessObjects.processCallLogRequest;
				IgniteBusinessObjects.OnProcessCallLogRequest onProcessCallLogRequest2;
				do
				{
					onProcessCallLogRequest2 = onProcessCallLogRequest;
					IgniteBusinessObjects.OnProcessCallLogRequest value2 = (IgniteBusinessObjects.OnProcessCallLogRequest)Delegate.Combine(onProcessCallLogRequest2, value);
					onProcessCallLogRequest = Interlocked.CompareExchange<IgniteBusinessObjects.OnProcessCallLogRequest>(ref IgniteBusinessObjects.processCallLogRequest, value2, onProcessCallLogRequest2);
				}
				while ((object)onProcessCallLogRequest != onProcessCallLogRequest2);
			}
			remove
			{
				IgniteBusinessObjects.OnProcessCallLogRequest onProcessCallLogRequest = IgniteBusinessObjects.processCallLogRequest;
				IgniteBusinessObjects.OnProcessCallLogRequest onProcessCallLogRequest2;
				do
				{
					onProcessCallLogRequest2 = onProcessCallLogRequest;
					IgniteBusinessObjects.OnProcessCallLogRequest value2 = (IgniteBusinessObjects.OnProcessCallLogRequest)Delegate.Remove(onProcessCallLogRequest2, value);
					onProcessCallLogRequest = Interlocked.CompareExchange<IgniteBusinessObjects.OnProcessCallLogRequest>(ref IgniteBusinessObjects.processCallLogRequest, value2, onProcessCallLogRequest2);
				}
				while ((object)onProcessCallLogRequest != onProcessCallLogRequest2);
			}
		}

		/// <summary>
		/// Same log-and-swallow wrapper as RaiseOnXltCallLog, handing one call view model to the
		/// OnProcessCallLogReq subscribers.
		/// </summary>
		public void RaiseOnCallLogRequest(IgniteCallPerformanceVM call)
		{
			try
			{
				if (IgniteBusinessObjects.processCallLogRequest != null)
				{
					IgniteBusinessObjects.processCallLogRequest(call);
				}
			}
			catch (Exception e)
			{
				GeneralEvents.Reference.WriteLog(null, e.ToString());
			}
		}

		/// <summary>
		/// Private, so the only way to obtain an instance is the IgcBusinessObjects getter, which
		/// runs this constructor while holding its lock.
		/// </summary>
		private IgniteBusinessObjects()
		{
			// IgniteSettings.Reference must be available when the singleton is first requested. If
			// reading it throws, the exception leaves the getter and instance stays null.
			this.userHierarchy = IgniteSettings.Reference.UserHierarchy;
			// The asset types, colours and statuses the Ignite screens offer (nothing else sets them up; the TradeHunter
			// business objects' constructor sets up its own the same way).
			this.InitializeBasicValues();
		}

		/// <summary>
		/// Runs once, before the first access to any static member, so syncRoot exists before the
		/// getter can lock on it.
		/// </summary>
		static IgniteBusinessObjects()
		{
			IgniteBusinessObjects.syncRoot = new object();
		}
	}
}
