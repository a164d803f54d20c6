/*
 * Keeps settings and delimiter markers in static members, so one copy is shared and every reader
 * sees the last value any caller assigned. The property slots are plain get and set wrappers with
 * no checks. Strings start null, UserDefinedType starts at 0, the three type codes start at 1 and
 * AllPeriod starts true. ColorPicker pairs a period name with a value and compares by name alone,
 * which decides how the shared LstColorPicker list finds entries.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public class SAConstants
    {
        /// <summary>
        /// These are static readonly, so they are fixed at type load and cannot be reassigned,
        /// unlike the property-backed slots below.
        /// </summary>
        public static readonly string EndDeliMetter = "___~END~__$___";
        public static readonly string RecordSeperator = "__$$~~$$__";
        public static readonly string Seperator = "__~~__";
        public static readonly char CharSeperator = '|';
        public static readonly string Header = "HEADER";
        private static int uDefinedType;
        public static int UserDefinedType
        {
            get { return SAConstants.uDefinedType; }
            set { SAConstants.uDefinedType = value; }
        }
        private static string allIndexName;
        public static string AllIndexName
        {
            get { return SAConstants.allIndexName; }
            set { SAConstants.allIndexName = value; }
        }
        private static string selectiveIndexName;
        public static string SelectiveIndexName
        {
            get { return SAConstants.selectiveIndexName; }
            set { SAConstants.selectiveIndexName = value; }
        }


        private static bool bothUdfPdfFrmServer = false;
        public static bool BothUdfPdfFrmServer
        {
            get { return SAConstants.bothUdfPdfFrmServer; }
            set { SAConstants.bothUdfPdfFrmServer = value; }
        }
        private static string allIndexCode;
        public static string AllIndexCode
        {
            get { return SAConstants.allIndexCode; }
            set { SAConstants.allIndexCode = value; }
        }

        /// <summary>
        /// This field backs SelectedExchange, not a scrip property.
        /// </summary>
        private static string selectedScrip;
        public static string SelectedExchange
        {
            get { return SAConstants.selectedScrip; }
            set { SAConstants.selectedScrip = value; }
        }
        private static string indexCodeAll;
        public static string IndexCodeAll
        {
            get { return SAConstants.indexCodeAll; }
            set { SAConstants.indexCodeAll = value; }
        }
        private static string indexCodeSelective;
        public static string IndexCodeSelective
        {
            get { return SAConstants.indexCodeSelective; }
            set { SAConstants.indexCodeSelective = value; }
        }
        private static bool allPeriod = true;
        public static bool AllPeriod
        {
            get { return SAConstants.allPeriod; }
            set { SAConstants.allPeriod = value; }
        }
        private static string timePeriod;
        public static string TimePeriod
        {
            get { return SAConstants.timePeriod; }
            set { SAConstants.timePeriod = value; }
        }
        /// <summary>
        /// PrevCType, CType and ReqCType are independent; nothing here keeps them in step, so
        /// callers must set each one.
        /// </summary>
        private static int prevCType = 1;
        public static int PrevCType
        {
            get { return SAConstants.prevCType; }
            set { SAConstants.prevCType = value; }
        }
        private static int cType = 1;
        public static int CType
        {
            get { return SAConstants.cType; }
            set { SAConstants.cType = value; }
        }
        private static int reqCType = 1;
        public static int ReqCType
        {
            get { return SAConstants.reqCType; }
            set { SAConstants.reqCType = value; }
        }
        /// <summary>
        /// Only the reference is fixed: callers can still add and remove entries, and every reader
        /// sees the change. Contains and Remove match by name, so asking for ("D", 70.0) finds
        /// ("D", 40.0).
        /// </summary>
        private static List<ColorPicker> lstColorPicker = new List<ColorPicker>();
        public static List<ColorPicker> LstColorPicker { get { return SAConstants.lstColorPicker; } }

        public enum DrawColor
        {
            Bearish = 1,
            Selected = 2,
            Bullish = 3
        }
        /// <summary>
        /// Later members count up from 1, so RSIStockData is 2 and RSIUserDefinedData is 4.
        /// </summary>
        public enum FeedData
        {
            RSIAllIndex = 1,
            RSIStockData,
            RSIScripData,
            RSIUserDefinedData
        }


        /// <summary>
        /// Counts from 10, so ScripName is 11 and PeriodId is 12.
        /// </summary>
        public enum RsiInData
        {
            PeriodName = 10,
            ScripName,
            PeriodId
        }

    }
    public struct ColorPicker
    {
        public string PeriodName { get; set; }
        public double RSValue { get; set; }

        /// <summary>
        /// Only a boxed ColorPicker with the same PeriodName is equal; RSValue is ignored, and two
        /// null names match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj.GetType() != GetType())
                return false;
            ColorPicker other = (ColorPicker)obj;
            return string.Equals(other.PeriodName, PeriodName);
        }

        /// <summary>
        /// Hashes the name only, matching Equals; a null PeriodName throws NullReferenceException
        /// here, so set it before any hashed use.
        /// </summary>
        public override int GetHashCode()
        {
            return PeriodName.GetHashCode();
        }

        /// <summary>
        /// String == compares text, so this agrees with Equals.
        /// </summary>
        public static bool operator ==(ColorPicker x, ColorPicker y)
        {
            return x.PeriodName == y.PeriodName;
        }

        public static bool operator !=(ColorPicker x, ColorPicker y)
        {
            return !(x == y);
        }
    }
}
