namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The tags FNOReportWindow writes its diagnostic log lines under (keys used only in the
    /// log; each holds its own name).
    /// </summary>
    internal static class AppLogMessage
    {
        public const string ErrorMessage_KeyWord = "ErrorMessage_KeyWord";
        public const string FNOReportWindow_ClearReportsGrid = "FNOReportWindow_ClearReportsGrid";
        public const string FNOReportWindow_EnableOrDisableMenuItem = "FNOReportWindow_EnableOrDisableMenuItem";
        public const string FNOReportWindow_ExpandDefaultRowOnMCast = "FNOReportWindow_ExpandDefaultRowOnMCast";
        public const string FNOReportWindow_FilterReportByShortCuts = "FNOReportWindow_FilterReportByShortCuts";
        public const string FNOReportWindow_GetRowDetails = "FNOReportWindow_GetRowDetails";
        public const string FNOReportWindow_GetScrollViewer = "FNOReportWindow_GetScrollViewer";
        public const string FNOReportWindow_OpenATCReport = "FNOReportWindow_OpenATCReport";
        public const string FNOReportWindow_SaveColumnCustmization = "FNOReportWindow_SaveColumnCustmization";
        public const string FNOReportWindow_SaveGridColumnCustmization = "FNOReportWindow_SaveGridColumnCustmization";
        public const string FNOReportWindow_ScrollHorizontal = "FNOReportWindow_ScrollHorizontal";
        public const string FNOReportWindow_StartReqTimer = "FNOReportWindow_StartReqTimer";
        public const string FNOReportWindow_StopReqTimer = "FNOReportWindow_StopReqTimer";
        public const string FNOReportWindow_TableView_MouseDoubleClick = "FNOReportWindow_TableView_MouseDoubleClick";
        public const string FNOReportWindow_TableView_MouseDown = "FNOReportWindow_TableView_MouseDown";
        public const string FNOReportWindow_UpdateOnDynamicRptChanged = "FNOReportWindow_UpdateOnDynamicRptChanged";
        public const string FNOReportWindow_getGridView = "FNOReportWindow_getGridView";
        public const string FNOReportWindow_gridOrderReport_MouseRightButtonDown = "FNOReportWindow_gridOrderReport_MouseRightButtonDown";
        public const string FNOReportWindow_gridOtherReports_ColumnsPopulated = "FNOReportWindow_gridOtherReports_ColumnsPopulated";
        public const string FNOReportWindow_gridOtherReports_FilterChanged = "FNOReportWindow_gridOtherReports_FilterChanged";
        public const string FNOReportWindow_gridOtherReports_PreviewKeyDown = "FNOReportWindow_gridOtherReports_PreviewKeyDown";
        public const string FNOReportWindow_gvOrders_MouseDoubleClick = "FNOReportWindow_gvOrders_MouseDoubleClick";
        public const string FNOReportWindow_gvOtherReports_MouseDoubleClick = "FNOReportWindow_gvOtherReports_MouseDoubleClick";
        public const string FNOReportWindow_isCheckDecreaseAndIncrease = "FNOReportWindow_isCheckDecreaseAndIncrease";
        public const string FNOReportWindow_isCheckIncreaseAndDecrease = "FNOReportWindow_isCheckIncreaseAndDecrease";
    }
}
