using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.OrderServices;
using System.Linq;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        /// <summary>
        /// Stores square-off data per research master ID. Any exception is logged and swallowed, so
        /// callers get no signal that the add failed.
        /// </summary>
        public static void AddSqrOffData(string researchMasterID, List<ResSqOffData> value)
        {
            try
            {
                // All access to DicSqOffData goes through this lock because the dictionary is
                // static and shared by every caller; a plain Dictionary is not safe for concurrent
                // writers.
                lock (DicSqOffData)
                {
                    // Keys are normalised with KillNull before lookup and insert, so the check
                    // and the write always use the same key form.
                    if (DicSqOffData.ContainsKey(Utility.KillNull(researchMasterID)))
                    {
                        // A repeat ID appends to the existing list instead of replacing it, so
                        // square-off rows from several calls for one research item accumulate, and
                        // duplicates are kept.
                        DicSqOffData[Utility.KillNull(researchMasterID)].AddRange(value);
                    }
                    else
                    {
                        // The first list for an ID is stored by reference, not copied, so a later
                        // append for the same ID also grows the caller's original list.
                        DicSqOffData.Add(Utility.KillNull(researchMasterID), value);
                    }
                }
            }
            catch (Exception e)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, null, ".AddSqrOffData ERROR: " + e.StackTrace + " : " + e.Message);
            }
        }

        /// <summary>
        /// Static, unlike the per-instance holders, so square-off data is shared by the whole
        /// process and reached through the static AddSqrOffData.
        /// </summary>
        private static Dictionary<string, List<ResSqOffData>> DicSqOffData = new Dictionary<string, List<ResSqOffData>>();
    }
}
