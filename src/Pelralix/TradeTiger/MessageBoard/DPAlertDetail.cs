/*
 * Holds corporate-action alert records as plain string properties and keeps one shared store of
 * them. CAData carries each record's values with no parsing or validation. DPAlertDetail has a
 * single process-wide instance, reached through Refferance, whose public list collects CAData
 * items and whose getData array holds the last array passed to GetData. Every caller of Refferance
 * shares that same list and array.
 */
using System;
using System.Collections.Generic;
namespace Pelralix.TradeTiger.MessageBoard
{
    public class CAData
    {
        /// <summary>
        /// These back the explicit properties below, while the lowercase auto-properties keep their
        /// own hidden storage.
        /// </summary>
        private string _Exchange;
        private string _ScripName;
        private string _Alert;
        private string _CADate;
        private string _NewQty;
        private string _OldQty;
        private string _Premium;
        private string _Factor;
        private string _Description;
        /// <summary>
        /// Every property starts as null until a caller sets it.
        /// </summary>
        public CAData( )
        {

        }
        // The fields of a DP alert record as the message board fills them, and its description.
        public string scriptname { get; set; }
        /// <summary>
        /// exchange and Exchange differ only by case and are separate properties with separate
        /// storage, so setting one leaves the other unchanged, and the same holds for scriptname
        /// and ScripName.
        /// </summary>
        public string exchange { get; set; }
        public string Type { get; set; }
        public string date { get; set; }
        public string strike { get; set; }
        public string trgprice { get; set; }
        public string premiumtype { get; set; }
        public string quantity { get; set; }
        public string Value { get; set; }
        public string Exchange
        {
            get
            {
                return _Exchange;
            }
            set
            {
                _Exchange = value;
            }
        }
        public string ScripName
        {
            get
            {
                return _ScripName;
            }
            set
            {
                _ScripName = value;
            }

        }
        public string Alert
        {
            get
            {
                return _Alert;
            }
            set
            {
                _Alert = value;
            }

        }
        public string CADate
        {
            get
            {
                return _CADate;
            }
            set
            {
                _CADate = value;
            }

        }
        public string NewQty
        {
            get
            {
                return _NewQty;
            }
            set
            {
                _NewQty = value;
            }

        }
        public string OldQty
        {
            get
            {
                return _OldQty;
            }
            set
            {
                _OldQty = value;
            }

        }
        public string Premium
        {
            get
            {
                return _Premium;
            }
            set
            {
                _Premium = value;
            }

        }
        public string Factor
        {
            get
            {
                return _Factor;
            }
            set
            {
                _Factor = value;
            }

        }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }

        }
    }

    /// <summary>
    /// Store all corporate alert terms in List<CAData>.
    /// </summary>
    public class DPAlertDetail
    {
        /// <summary>
        /// This stays null until GetData is first called.
        /// </summary>
        public String[] getData;
        private DPAlertDetail( ) { }
        /// <summary>
        /// It is created once, when the class is initialized, and the private constructor blocks
        /// any other instance, so Refferance always returns this object.
        /// </summary>
        private static DPAlertDetail instance = new DPAlertDetail( );
        public static DPAlertDetail Refferance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// The list starts empty and nothing here clears it, so callers add and remove items
        /// directly.
        /// </summary>
        public List<CAData> lisData = new List<CAData>( );
        public void GetData(string []sdata)
        {
            // This stores the caller's array reference, not a copy, so later changes to that array
            // show through getData, and a null argument sets getData to null.
            getData = sdata;
        }
    }


}
