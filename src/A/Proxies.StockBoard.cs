using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StockBoard;

namespace A
{
    // The call each proxy of the stock board stands for, read off its callers.
    internal static class GRN { internal static FundamentalView A(StockViewCoreData data, int scripCode) { return data.GetFundamentalView(scripCode); } }
    internal static class HRN { internal static List<string> A(StockViewCoreData data) { return data.SetCmbScripName(); } }
    internal static class GZN { internal static int A(MarketView view) { return view.ScripCode; } }
    internal static class ZZN { internal static int A(FundamentalView view) { return view.ScripCode; } }
    internal static class DZN { internal static int A(TechnicalView view) { return view.ScripCode; } }
}

namespace A
{
    // The file clearing of StockViewCoreData: a switch on the hash of the file name, each case checking the full name.
    internal static class VBN
    {
        internal static uint A(string text)
        {
            uint hash = 2166136261u;
            foreach (char c in text)
                hash = (c ^ hash) * 16777619u;
            return hash;
        }
    }
    internal static class HEN { internal static bool A(string left, string right) { return left == right; } }
    internal static class RPO { internal static void A(FundamentalViews views) { views.Clear(); } }
    internal static class SPO { internal static void A(MarketViews views) { views.Clear(); } }
    internal static class VPO { internal static void A(TechnicalViews views) { views.Clear(); } }
    internal static class MPO { internal static void A(StockViewScripDetails details) { details.Clear(); } }
    internal static class JPO { internal static void A(List<int> codes) { codes.Clear(); } }
}

namespace A
{
    // The other lists the file clearing empties.
    internal static class PPO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class NPO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class TPO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class QPO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class UPO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class QQO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class ITN { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class LTN { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class FTN { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class PQO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class RQO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class WPO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class KPO { internal static void A(System.Data.DataTable table) { table.Clear(); } }
    internal static class SQO { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class OSN { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class RSN { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
    internal static class USN { internal static void A<T>(ICollection<T> items) { items.Clear(); } }
}
