using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Pelralix.TradeTiger.SmartSearch;

namespace A
{
    // The calls the indicator, recent-indicator and to-be-listed IPO search panels
    // (IndicatorModule, RecentIndicatorModule, ToBeListedIpoModule) make through obfuscated proxies, read off their callers.

    // Change notification.
    internal static class GUJ { internal static void A(PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs args) { handler(sender, args); } }
    internal static class HUJ { internal static PropertyChangedEventArgs A(string propertyName) { return new PropertyChangedEventArgs(propertyName); } }

    // "This panel does not work from keywords, so calling this throws."
    internal static class EVJ { internal static Exception A() { return new NotImplementedException(); } }

    // The result list and the search input.
    internal static class CVJ { internal static int A(ObservableCollection<ISearchResult> results) { return results.Count; } }
    internal static class UVJ { internal static void A(ObservableCollection<ISearchResult> results) { results.Clear(); } }
    internal static class GVJ { internal static void A(ObservableCollection<ISearchResult> results, ISearchResult item) { results.Add(item); } }
    internal static class SVJ { internal static int A(List<SearchModule> modules) { return modules.Count; } }
    internal static class GYJ { internal static SS_Modules A(SearchModule module) { return module.ModuleName; } }
    internal static class RVJ { internal static bool A(Dictionary<SS_Params, object> parameters, SS_Params key) { return parameters.ContainsKey(key); } }
    internal static class PVJ { internal static object A(Dictionary<SS_Params, object> parameters, SS_Params key) { return parameters[key]; } }
    internal static class OVJ { internal static int A(List<SS_ChartEnum> chartTypes) { return chartTypes.Count; } }

    // SSUtility.GetSearchData and the enumeration of what it returns.
    internal static class LVJ { internal static IEnumerable<ISearchResult> A(Func<SS_Modules, Dictionary<SS_Params, object>, IEnumerable<ISearchResult>> getSearchData, SS_Modules module, Dictionary<SS_Params, object> parameters) { return getSearchData(module, parameters); } }
    internal static class KVJ { internal static IEnumerator<ISearchResult> A(IEnumerable<ISearchResult> results) { return results.GetEnumerator(); } }
    internal static class FVJ { internal static bool A(IEnumerator<ISearchResult> enumerator) { return enumerator.MoveNext(); } }
    internal static class HVJ { internal static ISearchResult A(IEnumerator<ISearchResult> enumerator) { return enumerator.Current; } }

    // SSUtility's news request and news search, and the list they fill.
    internal static class GZK { internal static void A(Action<SS_Modules, object[]> sendSearchNewsReq, SS_Modules module, object[] args) { sendSearchNewsReq(module, args); } }
    internal static class LZK { internal static List<ISearchResult> A(Func<bool, bool, SS_Modules, object[], List<ISearchResult>> searchInNews, bool isSearchRequested, bool isMoreClick, SS_Modules module, object[] args) { return searchInNews(isSearchRequested, isMoreClick, module, args); } }
    internal static class MZK { internal static List<ISearchResult> A() { return new List<ISearchResult>(); } }
    internal static class KZK { internal static int A(List<ISearchResult> results) { return results.Count; } }
    internal static class JZK { internal static List<ISearchResult>.Enumerator A(List<ISearchResult> results) { return results.GetEnumerator(); } }
    internal static class HZK { internal static bool A(ref List<ISearchResult>.Enumerator enumerator) { return enumerator.MoveNext(); } }
    internal static class IZK { internal static ISearchResult A(ref List<ISearchResult>.Enumerator enumerator) { return enumerator.Current; } }

    // The error log line: text, message, separator, stack, through SSUtility.Log.
    internal static class WVJ { internal static string A(string text, string message, string separator, string stackTrace) { return string.Concat(text, message, separator, stackTrace); } }
    internal static class YVJ { internal static string A(Exception ex) { return ex.Message; } }
    internal static class XVJ { internal static string A(Exception ex) { return ex.StackTrace; } }
    internal static class VVJ { internal static void A(string message, LogType logType) { SSUtility.Log(message, logType); } }

    // IndicatorModule's own members.
    internal static class MYK { internal static ObservableCollection<ISearchResult> A(IndicatorModule module) { return module.Result; } }
    internal static class LYK { internal static bool A(IndicatorModule module) { return module.IsNoRecordsFound; } }
    internal static class PYK { internal static SmartSearchInput A(IndicatorModule module) { return module.InputData; } }
    internal static class SYK { internal static void A(IndicatorModule module, SmartSearchInput data) { module.InputData = data; } }
    internal static class NYK { internal static void A(IndicatorModule module, Visibility visibility) { module.IsMoreTextVisible = visibility; } }
    internal static class OYK { internal static bool A(IndicatorModule module) { return module.IsMoreClick; } }
    internal static class RYK { internal static void A(IndicatorModule module, bool value) { module.IsMoreClick = value; } }
    internal static class QYK { internal static SS_Modules A(IndicatorModule module) { return module.ModuleName; } }

    // RecentIndicatorModule's own members.
    internal static class TYK { internal static ObservableCollection<ISearchResult> A(RecentIndicatorModule module) { return module.Result; } }
    internal static class YYK { internal static SmartSearchInput A(RecentIndicatorModule module) { return module.InputData; } }
    internal static class ZYK { internal static void A(RecentIndicatorModule module, SmartSearchInput data) { module.InputData = data; } }
    internal static class UYK { internal static void A(RecentIndicatorModule module, Visibility visibility) { module.IsMoreTextVisible = visibility; } }
    internal static class VYK { internal static bool A(RecentIndicatorModule module) { return module.IsMoreClick; } }
    internal static class XYK { internal static void A(RecentIndicatorModule module, bool value) { module.IsMoreClick = value; } }
    internal static class WYK { internal static SS_Modules A(RecentIndicatorModule module) { return module.ModuleName; } }

    // ToBeListedIpoModule's own members.
    internal static class AZK { internal static bool A(ToBeListedIpoModule module) { return module.IsNoRecordsFound; } }
    internal static class BZK { internal static ObservableCollection<ISearchResult> A(ToBeListedIpoModule module) { return module.Result; } }
    internal static class NZK { internal static SmartSearchInput A(ToBeListedIpoModule module) { return module.InputData; } }
    internal static class FZK { internal static void A(ToBeListedIpoModule module, SmartSearchInput data) { module.InputData = data; } }
    internal static class EZK { internal static void A(ToBeListedIpoModule module, Visibility visibility) { module.IsMoreTextVisible = visibility; } }
    internal static class DZK { internal static bool A(ToBeListedIpoModule module) { return module.IsMoreClick; } }
    internal static class CZK { internal static void A(ToBeListedIpoModule module, bool value) { module.IsMoreClick = value; } }
}
