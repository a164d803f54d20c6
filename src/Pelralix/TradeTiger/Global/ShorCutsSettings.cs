/*
 * Keeps a list of ShortCuts entries and three numbered sets of order key, cash quantity and
 * derivative lot fields on one shared instance from Reference.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ShorCutsSettings
    {
        #region Constructor

        public ShorCutsSettings()
        {

        }
        private static ShorCutsSettings shorCutsRef = new ShorCutsSettings();
        public static ShorCutsSettings Reference
        {
            get
            {
                return shorCutsRef;
            }
        } 

        #endregion

        #region Members Vaiables

        /// <summary>
        /// A new instance starts with an empty list rather than null.
        /// </summary>
        public List<ShortCuts> ShortCutsColleciton = new List<ShortCuts>();
        /// <summary>
        /// The key strings start null, and the quantity and lot integers below start at 0.
        /// </summary>
        public string OrderKey1;
        public string OrderKey2;
        public string OrderKey3;
        public int OrderCashQty1;
        public int OrderCashQty2;
        public int OrderCashQty3;
        public int OrderDerLot1;
        public int OrderDerLot2;
        public int OrderDerLot3;

        #endregion
    }
}
