// Part of a plain stand-in for DevExpress WPF 18.1: the data-layer enums, the custom-summary arguments and a real-time source that holds its data source.
using System;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public enum CustomSummaryProcess { Start, Calculate, Finalize }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);

    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs(object item, CustomSummaryProcess summaryProcess) { Item = item; SummaryProcess = summaryProcess; }
        public object Item { get; }
        public object ItemThatCalculatedSummary => Item;
        public CustomSummaryProcess SummaryProcess { get; }
        public object TotalValue { get; set; }
    }

    public class BaseGridController
    {
        public bool ImmediateUpdateRowPosition { get; set; } = true;
    }

    public class RealTimeSource
    {
        public object DataSource { get; set; }
    }
}
