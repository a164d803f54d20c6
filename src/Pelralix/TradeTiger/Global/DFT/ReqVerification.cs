using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Recognises the transaction codes of one order flow and keeps pending requests keyed by
    /// request id. All state is static and lives for the whole process.
    /// </summary>
    public static class ReqVerification
    {
        /// <summary>
        /// Keyed by transaction code. The stored value is never read here: only key membership
        /// matters to IsvalidDFTTransCode.
        /// </summary>
        private static Dictionary<int, int> _translist;
        private static Dictionary<String, TrackerParams> _reqids;

        /// <summary>
        /// Both dictionaries are created before the list is filled. If filling fails, the exception
        /// is only logged, and lookups then see an empty or partial list instead of a null
        /// reference.
        /// </summary>
        static ReqVerification()
        {
            _translist = new Dictionary<int, int>();
            _reqids = new Dictionary<string, TrackerParams>();
            try
            {
                CreateTransCodeList();
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, "Exception Occurred -ReqVerification", ex);
            }
        }
        private static void CreateTransCodeList()
        {
            try
            {
                // A code added here becomes valid for IsvalidDFTTransCode. Its value is not
                // consulted anywhere in this class.
                _translist.TryAdd(3064, 3006);
                _translist.TryAdd(3012, 3006);
                _translist.TryAdd(3013, 3006);
                _translist.TryAdd(3021, 3006);
                _translist.TryAdd(3025, 3006);
                _translist.TryAdd(3069, 3006);
                _translist.TryAdd(3074, 3006);
                _translist.TryAdd(3024, 3006);
                _translist.TryAdd(3022, 3006);
                _translist.TryAdd(3044, 3006);
                _translist.TryAdd(3023, 3006);
                _translist.TryAdd(3062, 3006);
                _translist.TryAdd(3041, 3006);
                _translist.TryAdd(3004, 3005);
                _translist.TryAdd(3006, 3005);
                _translist.TryAdd(3050, 3005);
                _translist.TryAdd(3052, 3005);
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(GeneralEvents.Reference, "Exception Occurred -ReqVerification", ex);
            }
        }
        /// <summary>
        /// Returns false for any code not added in CreateTransCodeList, including every code when
        /// filling the list failed.
        /// </summary>
        public static bool IsvalidDFTTransCode(int transcode)
        {
            return _translist.ContainsKey(transcode);
        }
        /// <summary>
        /// A null value is never stored, so Getvalue returning null always means the id was not
        /// found.
        /// </summary>
        public static void AddReqId(string reqId, TrackerParams value)
        {
            if (value != null)
                _reqids.TryAdd(reqId, value);
        }
        /// <summary>
        /// Returns null when the id is not tracked. Callers cannot tell this apart from an id that
        /// was already removed.
        /// </summary>
        public static TrackerParams Getvalue(string reqId)
        {
            if (_reqids.ContainsKey(reqId))
                return _reqids[reqId];
            else
                return null;
        }
        public static TrackerParams RemoveReqId(string reqId)
        {
            TrackerParams value = null;
            if (_reqids.TryGetValue(reqId, out value))
            {
                bool status = _reqids.Remove(reqId);
            }
            return value;               
        }
        
    }
}
