/*
 * Keeps the alert delivery choices for SMS, email and popup on one shared instance from Reference.
 * Each flag is nullable but starts as true.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class AlertSettings
    {
        public AlertSettings()
        {

        }
        private static AlertSettings alertRef = new AlertSettings();
        public static AlertSettings Reference
        {
            get
            {
                return alertRef;
            }
        }

        #region Member Variables

        public bool? AlertSms = true;
        public bool? AlertEmail = true;
        public bool? AlertShowPopup = true;

        #endregion
    }
}
