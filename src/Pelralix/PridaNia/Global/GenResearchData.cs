/*
 * Holds one research record as a mutable set of auto-properties with no logic or validation, so
 * callers fill and read every value directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global
{
    #region datastructure for storing data for GenResearch and related methods

    /// <summary>
    /// Marked serializable so runtime serializers can persist the backing field behind each
    /// auto-property.
    /// </summary>
    [Serializable]
    public class GenResearchData
    {
        /// <summary>
        /// Sets nothing, so the strings start null, the flags start false and UpdatedDateTime
        /// starts at DateTime.MinValue until assigned.
        /// </summary>
        public GenResearchData()
        {

        }

        public string MasterResearchID
        {
            get;
            set;
        }

        public string ResearchUniqueID
        {
            get;
            set;
        }

        public string ProdustType
        {
            get;
            set;
        }

        public string CallName
        {
            get;
            set;
        }

        public string ScripCode
        {
            get;
            set;
        }

        public string ScripName
        {
            get;
            set;
        }

        public string Exchange
        {
            get;
            set;
        }

        /// <summary>
        /// The three flags are independent; nothing here keeps them consistent with one another.
        /// </summary>
        public bool IsOpen
        {
            get;
            set;
        }

        public bool HasActed
        {
            get;
            set;
        }

        public bool IsUpdated
        {
            get;
            set;
        }

        public string Instrument
        {
            get;
            set;
        }

        public DateTime UpdatedDateTime
        {
            get;
            set;
        }
    }
    #endregion
}
