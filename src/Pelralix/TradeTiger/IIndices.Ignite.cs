using System;

namespace Pelralix.TradeTiger
{
    public partial interface IIndices
    {
        /// <summary>
        /// The name of an index in the top bar settings list (TopBarSettingWnd: its Index column binds it;
        /// UpdateDisplayName sets it from the segment's TopBar resource when a slot is replaced).
        /// </summary>
        string DisplayName { get; set; }
    }

    public partial class EquityIndex
    {
        [NonSerialized]
        private string displayName;

        /// <summary>The name shown for the index in the top bar settings list (IIndices.DisplayName); not saved with the bar.</summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }

    public partial class CommodityIndex
    {
        [NonSerialized]
        private string displayName;

        /// <summary>The name shown for the index in the top bar settings list (IIndices.DisplayName); not saved with the bar.</summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }

    public partial class CurrencyIndex
    {
        [NonSerialized]
        private string displayName;

        /// <summary>The name shown for the index in the top bar settings list (IIndices.DisplayName); not saved with the bar.</summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }

    public partial class ScripIndex
    {
        [NonSerialized]
        private string displayName;

        /// <summary>The name shown for the index in the top bar settings list (IIndices.DisplayName); not saved with the bar.</summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }

    public partial class ContractIndex
    {
        [NonSerialized]
        private string displayName;

        /// <summary>The name shown for the index in the top bar settings list (IIndices.DisplayName); not saved with the bar.</summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }
}
