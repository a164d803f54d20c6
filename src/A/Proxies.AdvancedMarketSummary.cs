using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.AdvancedMarketSummary;

namespace A
{
    // The calls the advanced market summary's column-building proxies stand for, read off their
    // caller AdvanceMarketSummary.B (which builds a scan's XColumn list).
    internal static class SWC { internal static List<XColumn> A(ConditionItem item) { return item.ColumnList; } }
    internal static class MSC { internal static int A(ConditionItem item) { return item.ConditionID; } }
    // The one list of a condition that ConditionItem leaves null until assigned.
    internal static class FTC { internal static List<string> A(ConditionItem item) { return item.DiffPercentage; } }
    // Name, caption and display format, in XColumn's constructor order.
    internal static class WYC { internal static XColumn A(string name, string caption, string displayFormat) { return new XColumn(name, caption, displayFormat); } }
    internal static class UYC { internal static void A(List<XColumn> columns, XColumn column) { columns.Add(column); } }
    internal static class VYC { internal static void A(XColumn column, Type dataType) { column.DataType = dataType; } }
    internal static class LUC { internal static Type A(RuntimeTypeHandle handle) { return Type.GetTypeFromHandle(handle); } }
    internal static class YYC { internal static XColumn A(List<XColumn> columns, int index) { return columns[index]; } }
    // The two texts each re-labelled column gets, name then caption as WYC takes them.
    internal static class ZYC { internal static void A(XColumn column, string name) { column.Name = name; } }
    internal static class XYC { internal static void A(XColumn column, string caption) { column.Caption = caption; } }
}
