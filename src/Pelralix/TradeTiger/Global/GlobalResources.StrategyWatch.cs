namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The texts, resource keys and grid filters the strategy watch reads: menu headers and icons, messages, the
    /// report file names and the filters of its status combo box over the calls' CallStatus.
    /// </summary>
    public static partial class GlobalResources
    {
        /// <summary>The context-menu headers of the research grids.</summary>
        public const string Research_GRID_MENUITEM_CONTEXTMENU_UPDATE_CALL = "Update Call";
        public const string Research_GRID_MENUITEM_CONTEXTMENU_ACTION_ON_CALL = "Act On Call";
        public const string Research_GRID_MENUITEM_CONTEXTMENU_EDIT_ACTION = "Edit Action";
        public const string Research_GRID_MENUITEM_CONTEXTMENU_PLACE_ORDER = "Place Order";

        /// <summary>The menu icons, the image the research menus already show for acting on a call.</summary>
        public const string Research_GRID_MENUITEM_CONTEXTMENU_OBJACTIONONCALL = "/Pelralix.TradeTiger.MenuContainer;component/Images/ActOnCall.png";
        public const string Research_GRID_MENUITEM_CONTEXTMENU_OBJEDIT = "/Pelralix.TradeTiger.MenuContainer;component/Images/ActOnCall.png";

        /// <summary>The first entry of the status combo box, and the status that leaves the grid unfiltered.</summary>
        public const string Selection_Research_547 = "ALL";
        public const string Research_STATUS_ALL = "ALL";

        /// <summary>The grid filters of open and closed calls, over the calls' CallStatus.</summary>
        public static readonly string Research_FILTER_OPENCALLS = "[CallStatus] = '" + Constants.EXEC_STATUS_R + "'";
        public static readonly string Research_FILTER_CLOSEDCALLS = "[CallStatus] = '" + Constants.EXEC_STATUS_N + "'";

        /// <summary>The two ends of the status filter built around the lower-cased status of the combo box.</summary>
        public const string Research_FILTER_STATUS_PREFIX = "Contains(Lower([CallStatus]), '";
        public const string Research_FILTER_STATUS_SUFFIX = "')";

        /// <summary>The message shown when an action is asked of a call that is closed already.</summary>
        public const string Research_CLOSEDCALL_DUMMY_MESSAGE = "Selected call is already closed.";

        /// <summary>The report export: file name start, the text file extension and separator, the log lines and the message.</summary>
        public const string Research_File_NameInReport = "Research_";
        public const string Research_TEXT_FILE_EXT = ".txt";
        public const string Research_TEXT_SEPARATOR = "\t";
        public const string Research_CM_RETURNING_FILE_NAME = "UCStrategyWatch:mnuItemSaveReport_Click file name chosen";
        public const string Research_CM_STOP_FILE_NAME = "UCStrategyWatch:mnuItemSaveReport_Click";
        public const string FileExport_SaveSuccessfull_Text = "File saved successfully.";

        /// <summary>The resource keys of the research grids' cell templates and styles.</summary>
        public const string Research_KEY_PLACEORDER_TEMPLATE = "PlaceOrderTemplate";
        public const string Research_KEY_CALLSTATUS_STYLE = "CallStatusStyle";
        public const string Research_KEY_DETAIL_TEMPLATE = "DetailTemplate";
        public const string Research_KEY_REASON_TEMPLATE = "ReasonTemplate";

        /// <summary>The source named in the order events the research grids raise.</summary>
        public const string Research_ORDER_SOURCE = "Research Call";
    }
}
