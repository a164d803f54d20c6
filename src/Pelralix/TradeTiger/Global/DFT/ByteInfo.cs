/*
 * Counts request and response bytes and reports running totals to subscribers. Callers add byte
 * counts per ReqResType through AddInfo, which only collects them in a dictionary of pending
 * amounts. Every five seconds a timer callback moves the pending Request and Response amounts into
 * the cumulative sent and received totals and raises OnUpdateCount with the new total and the
 * current active flag. One lock object is shared by AddInfo, the timer callback and Dispose, so
 * the pending dictionary and totals are never touched by two threads at once.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Pelralix.TradeTiger.Global.DFT
{
    public static class ByteInfo
    {
        /// <summary>
        /// Cumulative totals, changed only inside the lock by the timer callback and reset to zero
        /// by Dispose.
        /// </summary>
        private static long _sent = 0;
        private static long _recv = 0;
        private static readonly object _byteInfoLock;
        /// <summary>
        /// Holding the timer in a static field keeps it referenced for the life of the type; an
        /// unreferenced System.Threading.Timer can be collected and stop firing.
        /// </summary>
        private static Timer _timer;
        private static Action<ReqResType, long, bool> _action;
        /// <summary>
        /// Bytes added since the last timer tick, keyed by type; each tick removes the keys it has
        /// folded into the totals.
        /// </summary>
        private static Dictionary<ReqResType, long> _infoDictionary;
        /// <summary>
        /// Indexed by the number of times FormatSize divided by 1024, so index 0 is plain bytes and
        /// index 1 is KB.
        /// </summary>
        private static readonly string[] _unit;
        /// <summary>
        /// Volatile so the timer thread reads the latest value set by SetActive without taking the
        /// lock.
        /// </summary>
        private static volatile bool _isActive;

        static ByteInfo()
        {
            _byteInfoLock = new object();
            _infoDictionary = new Dictionary<ReqResType, long>();
            _unit = new string[] { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

            // The first tick comes five seconds after the type is initialised and then every five
            // seconds on a thread-pool thread; the lock in the callback serialises ticks that
            // overlap.
            _timer = new Timer(OnTimerElapsed, null, new TimeSpan(0, 0, 0, 0, 5000), new TimeSpan(0, 0, 0, 0, 5000));
        }

        public static event Action<ReqResType, long, bool> OnUpdateCount
        {
            add
            {
                Action<ReqResType, long, bool> current = _action;
                Action<ReqResType, long, bool> original;
                do
                {
                    original = current;
                    // CompareExchange stores the combined delegate only if _action still equals
                    // original; if another thread changed it first, the newer value comes back and
                    // the loop retries, so no concurrent subscription is lost.
                    current = Interlocked.CompareExchange<Action<ReqResType, long, bool>>(ref _action, (Action<ReqResType, long, bool>)Delegate.Combine(original, value), original);
                }
                while (current != original);
            }
            remove
            {
                Action<ReqResType, long, bool> current = _action;
                Action<ReqResType, long, bool> original;
                do
                {
                    original = current;
                    // Same retry loop as add, so a concurrent add or remove is not overwritten by
                    // this removal.
                    current = Interlocked.CompareExchange<Action<ReqResType, long, bool>>(ref _action, (Action<ReqResType, long, bool>)Delegate.Remove(original, value), original);
                }
                while (current != original);
            }
        }

        internal static void AddInfo(ReqResType type, long size)
        {
            try
            {
                lock (_byteInfoLock)
                {
                    if (_infoDictionary.ContainsKey(type))
                    {
                        // Amounts add up until the next tick, e.g. Request 100 then Request 250
                        // before a tick leaves 350 pending.
                        _infoDictionary[type] = _infoDictionary[type] + size;
                    }
                    else
                        _infoDictionary[type] = size;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire("AddInfo", ex);
            }
        }

        /// <summary>
        /// Runs on the timer thread with the lock held for the whole pass, including the event
        /// handlers it raises.
        /// </summary>
        private static void OnTimerElapsed(object state)
        {
            try
            {
                lock (_byteInfoLock)
                {
                    // Keys are collected and removed after the foreach, since removing from a
                    // Dictionary while enumerating it throws.
                    List<ReqResType> list = new List<ReqResType>();
                    foreach (var kvp in _infoDictionary)
                    {
                        switch (kvp.Key)
                        {
                            case ReqResType.Request:
                                _sent += kvp.Value;
                                list.Add(kvp.Key);
                                // Handlers get the cumulative total, not the delta: with 1000
                                // already sent and 350 pending, they receive 1350.
                                RaiseUpdateCount(kvp.Key, _sent);
                                break;
                            case ReqResType.Response:
                                _recv += kvp.Value;
                                list.Add(kvp.Key);
                                RaiseUpdateCount(kvp.Key, _recv);
                                break;
                            // Any other ReqResType value is not removed and keeps accumulating in
                            // the dictionary.
                            default:
                                break;
                        }
                    }

                    for (int i = 0; i < list.Count; i++)
                    {
                        _infoDictionary.Remove(list[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire("ByteInfo list_TimerElapsed", ex);
            }
        }

        private static void RaiseUpdateCount(ReqResType type, long size)
        {
            // Reading the field once means the null check and the call use the same delegate even
            // if a handler is removed meanwhile.
            Action<ReqResType, long, bool> handler = _action;
            if (handler != null)
            {
                handler(type, size, _isActive);
            }
        }

        public static string FormatSize(long bytes)
        {
            int counter = 0;
            decimal number = (decimal)bytes;
            try
            {
                // Divides while one more step still gives at least 1, e.g. 1536 becomes 1.5 and
                // counter 1, giving "1.5 KB"; 1023 stays "1023 bytes", and zero or negative values
                // never loop.
                while (number / 1024 >= 1.0m)
                {
                    number = number / 1024;
                    counter++;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire("ByteInfo FormatSize", ex);
            }
            return string.Format("{0} {1}", number, _unit[counter]);
        }

        public static void SetActive(bool isActive)
        {
            _isActive = isActive;
        }

        /// <summary>
        /// Only resets the counts and totals; the timer keeps running, so later AddInfo calls start
        /// counting again from zero.
        /// </summary>
        public static void Dispose()
        {
            try
            {
                lock (_byteInfoLock)
                {
                    _infoDictionary.Clear();
                    _sent = 0;
                    _recv = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire("ByteInfo Dispose", ex);
            }
        }
    }
}
