/*
 * Holds administrator feature switches as public fields on one shared instance. The class is
 * serializable, so the whole object can be written and read back as a unit.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class AdminSettings
    {
        public AdminSettings()
        {

        }

        /// <summary>
        /// Reference always returns this object, created when the type is first used, because
        /// nothing reassigns it. A deserialized copy is a separate object.
        /// </summary>
        private static AdminSettings adminRef = new AdminSettings();
        public static AdminSettings Reference
        {
            get
            {
                return adminRef;
            }
        }

        #region Member Variables
        public string Version;

        public bool IsAdvanceOrderEnabled = false;
        public bool IsPreOrderEnabled = false;
        public bool IsAdminOrderEnabled = false;
        public bool ShowAllTrades = false;
        public bool S2kID = false;
        public bool CustID = true;
        
        public bool? ShowFOTurnOverSummary;
        public bool? IsDynCashRptEnablePB;

        #endregion
    }
}
