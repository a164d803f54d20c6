namespace Pelralix.TradeTiger.Global.Subcription
{
    #region References

    using System;
    using System.Collections.Generic;

    using Pelralix.TradeTiger.Global;

    #endregion

    /// <summary>
    /// This is a structure to hold module wise parameters.
    /// </summary>
    [Serializable]
    public class ModuleParam
    {
        #region Private Fields

        private ModuleID moduleID;

        private int productID;

        private static String versionNo;

        #endregion

        #region Public Fields

        /// <summary>
        /// Gets or sets ProductID.
        /// </summary>
        public int ProductID
        {
            get
            {
                return productID;
            }
            set
            {
                productID = value;
            }
        }

        /// <summary>
        /// Gets or sets ModuleID.
        /// </summary>
        public ModuleID ModuleID
        {
            get
            {
                return moduleID;
            }
            set
            {
                moduleID = value;
            }
        }

        public Dictionary<string, string> parameters;

        /// <summary>
        /// Instrument group these parameters are for; ModuleManager matches it with
        /// SubscriptionManager.InstrumentGroup.
        /// </summary>
        public int instrumentType;

        /// <summary>
        /// Gets or sets versionNo.
        /// </summary>
        public static String VersionNo
        {
            get
            {
                return versionNo;
            }
            set
            {
                versionNo = value;
            }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Public Constructor
        /// </summary>
        public ModuleParam(string[] data)
        {
            parameters = new Dictionary<string, string>();
            foreach (string item in data)
            {
                string[] s = item.Split("=".ToCharArray());
                parameters.Add(s[0], s[1]);
            }
        }

        #endregion
    }
}
