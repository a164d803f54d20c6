/*
 * Plain data holders for subscription pricing. Module carries one catalogue entry's identity, a
 * version mask, a float price for each billing period and some integer width and column settings.
 * ViewSubscription carries the text shown to a user: a message, a tooltip and the period prices as
 * ready-made strings. Neither class converts or checks values. The only state shared between
 * instances is Module's static version number.
 */
namespace Pelralix.TradeTiger.Global.Subcription
{
    /// <summary>
    /// Module catalogue entry with its price per billing period and the product version mask used
    /// by IsModuleEnabled.
    /// </summary>
    [System.Serializable]
    public class Module
    {
        /// <summary>
        /// Both ModuleName and Name read and write this field. Setting Name = "Charts" makes
        /// ModuleName return "Charts" too.
        /// </summary>
        private string moduleName;

        private ModuleID moduleID;

        private int versionID;

        /// <summary>
        /// VersionNo is static, so every Module shares one value, and being static it is not
        /// serialized with an instance.
        /// </summary>
        private static string versionNo;

        /// <summary>
        /// The four period prices are independent. None is derived from another, so a yearly price
        /// is not computed from the monthly one here.
        /// </summary>
        private float monthly;

        private float quaterly;

        private float halfYearly;

        private float yearly;

        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        public ModuleID ModuleID
        {
            get { return moduleID; }
            set { moduleID = value; }
        }

        /// <summary>
        /// Bit mask of product types that include this module without a separate subscription.
        /// </summary>
        public int VersionId
        {
            get { return versionID; }
            set { versionID = value; }
        }

        public static string VersionNo
        {
            get { return versionNo; }
            set { versionNo = value; }
        }

        public float Monthly
        {
            get { return monthly; }
            set { monthly = value; }
        }

        public float Quaterly
        {
            get { return quaterly; }
            set { quaterly = value; }
        }

        public float HalfYearly
        {
            get { return halfYearly; }
            set { halfYearly = value; }
        }

        public float Yearly
        {
            get { return yearly; }
            set { yearly = value; }
        }

        /// <summary>
        /// This is an alias of ModuleName, not a separate value, so serialized data holds only one
        /// name.
        /// </summary>
        public string Name
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        /// <summary>
        /// The layout values below are auto-properties with no link to the price or mask fields.
        /// Each stays 0 until set.
        /// </summary>
        public int NoOfColumns { get; set; }

        public int TMinWidth { get; set; }

        public int TStarWidth { get; set; }

        public int TPercentWidth { get; set; }

        public int TMaxWidth { get; set; }

    }

    /// <summary>
    /// Prices here are strings rather than floats, so whoever fills this view must do any
    /// formatting. Annually is the counterpart of Module.Yearly.
    /// </summary>
    public class ViewSubscription
    {
        private string subsMessage;
        public string SubsMessage
        {
            get { return this.subsMessage; }
            set { this.subsMessage = value; }
        }

        private string freemiumToolTip;

        public string FreemiumToolTip
        {
            get { return freemiumToolTip; }
            set { freemiumToolTip = value; }
        }

        private string monthly;

        public string Monthly
        {
            get { return monthly; }
            set { monthly = value; }
        }

        private string annually;

        public string Annually
        {
            get { return annually; }
            set { annually = value; }
        }

        private string quaterly;

        public string Quaterly
        {
            get { return quaterly; }
            set { quaterly = value; }
        }

        private string halfYearly;

        public string HalfYearly
        {
            get { return halfYearly; }
            set { halfYearly = value; }
        }
    }

}
