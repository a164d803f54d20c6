namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The states of the watch tree buttons of the main window's toolbar that a saved-layout load (MainWindow.LoadLayout1_Click)
    /// hands to every watch control. This main window's toolbar holds none of those buttons, so none is
    /// clicked.
    /// </summary>
    internal static class ButterFly
    {
        /// <summary>Whether the default tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsDefaultTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the group tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsGroupTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the alert tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsAlertTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the index (wix) tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsWixTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the sectoral tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsSectoralTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the board tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsBoardTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the indices tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsIndicesTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the industry tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsIndustryTreeBtnClicked(MainWindow window) { return false; }

        /// <summary>Whether the listed-scheme tree button is clicked: the toolbar holds no such button.</summary>
        internal static bool IsListedSchemeTreeBtnClicked(MainWindow window) { return false; }
    }

    /// <summary>
    /// A watch control's tree-button states (which tree its watch shows), as a saved-layout load sets them from the
    /// toolbar (ButterFly).
    /// </summary>
    internal sealed class WtWatchProps
    {
        /// <summary>The default tree is shown.</summary>
        public bool IsDefaultTree { get; set; }
        /// <summary>The group tree is shown.</summary>
        public bool IsGroupTree { get; set; }
        /// <summary>The alert tree is shown.</summary>
        public bool IsAlertTree { get; set; }
        /// <summary>The index (wix) tree is shown.</summary>
        public bool IsWixTree { get; set; }
        /// <summary>The sectoral tree is shown.</summary>
        public bool IsSectoralTree { get; set; }
        /// <summary>The board tree is shown.</summary>
        public bool IsBoardTree { get; set; }
        /// <summary>The indices tree is shown.</summary>
        public bool IsIndicesTree { get; set; }
        /// <summary>The industry tree is shown.</summary>
        public bool IsIndustryTree { get; set; }
        /// <summary>The listed-scheme tree is shown.</summary>
        public bool IsListedSchemeTree { get; set; }
    }
}
