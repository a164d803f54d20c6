/*
 * Stores incoming relative-strength rows in RSIDatabase.Instance and rebuilds the partial
 * control's grid lists from a fresh batch of rows. ProcessAddUDFToRsDictionary stores the same
 * rows under three kinds of key: each matched index code, each index-and-strategy pair, and each
 * instrument symbol. ProcessAddAllDetailsToRsDictionary stores a whole batch in one call.
 * UpdateRsiDataList picks a branch from the RsiType argument and from
 * Common.FiterViewBasedOnFilter(). Each branch reassigns cr, sometimes merges it with bv, bu or
 * bw, and then calls the summary and top-performer refresh methods in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength : UserControl
    {
        /// <summary>
        /// Works one index at a time. It first stores the rows for the whole index, then the rows
        /// for each strategy that also appear in the index's watch list, then every row for each
        /// symbol found in those strategy lists. Any exception stops the remaining indices and is
        /// only logged.
        /// </summary>
        public void ProcessAddUDFToRsDictionary(List<RSIDataSelective> lstData)
        {
            try
            {
                // Keeps only exchange codes that match an IndexCode in cy, and yields the cy
                // value. For example, rows with ExchangeCode A, A and B, where cy holds only A,
                // give Indices = [A]. Rows whose code matches no entry in cy are never stored by
                // this method.
                string[] Indices = lstData.Join(cy, itm => itm.ExchangeCode, itm => itm.IndexCode, (itm, itm1) => itm1.IndexCode).Distinct().ToArray();

                for (int index = 0; index < Indices.Length; index++)
                {
                    // The local function reads the shared loop variable index. It is only correct
                    // because ToList below runs the filter at once, inside the same pass. A
                    // deferred query evaluated after the loop would see a different index.
                    bool ind1(RSIDataSelective item)
                    {
                        return ((item is object) & item.ExchangeCode != null & item.ExchangeCode == Indices[index]);
                    }

                    string TableName = Indices[index];
                    // Distinct removes repeats using RSIDataSelective's default equality, so rows
                    // that compare equal are stored once.
                    List<RSIDataSelective> listIndex1 = lstData.Where(ind1).Distinct().ToList();
                    // This first store is keyed by the index code alone and receives every row for
                    // that index, whatever its strategy.
                    RSIDatabase.Instance.AddItemToRSIDBAndLiveRSI(TableName, listIndex1);

                    // Collects the distinct strategy codes seen under this index. If there are
                    // none, the inner loop is skipped and oListData stays null.
                    var styleOptions = lstData.Where(a => a.ExchangeCode == TableName).Select(i => i.StrategyCode).Distinct().ToArray();

                    // Fetched once per index and reused by every strategy in the inner loop.
                    var lstStyle1 = Common.GetWatchItemList(TableName, new[] { GlobalVariables.Variant });

                    // This is declared outside the strategy loop and collects the lists built for
                    // every strategy. The per-symbol step further down works on the combined list.
                    List<RSIDataSelective> oListData = null;
                    for (int ist = 0; ist < styleOptions.Length; ist++)
                    {
                        string Style = styleOptions[ist];
                        // This local function captures Style and TableName. Like ind1, it is only
                        // safe because every query that uses it is materialised within the same
                        // iteration.
                        bool ind11(RSIDataSelective item)
                        {
                            return ((item is object) & item.ExchangeCode != null & item.ExchangeCode == TableName & item.StrategyCode == Style);
                        }

                        // The join keeps only rows whose SymbolCode equals the ExchangeToken of
                        // some watch item. A row that matches two watch items is produced twice by
                        // the join, and Distinct then collapses the copies. The Where filter then
                        // narrows the result to this index and strategy.
                        List<RSIDataSelective> lstStyleData = lstData.Join(lstStyle1, itm => itm.SymbolCode, itm => itm.ExchangeToken, (itm, itm1) => new { Item = itm, WatchItem = itm1 }).Where(pair => ind11(pair.Item)).Select(pair => pair.Item).Distinct().ToList();

                        // This overload is keyed by index plus strategy, so each strategy's rows
                        // are stored apart from the whole-index store made above.
                        RSIDatabase.Instance.AddItemToRSIDBAndLiveRSI(TableName, Style, lstStyleData);

                        // This is every row for the index and strategy, whether or not it is in
                        // the watch list. It is passed with lstStyleData to
                        // Common.AddListItem1oFListItem2 only after the store call has run.
                        List<RSIDataSelective> lstArg21 = lstData.Where(ind11).Distinct().ToList();
                        Common.AddListItem1oFListItem2(lstStyleData, lstArg21);
                        // The first strategy's list is taken as is. Later lists are merged with
                        // Union, which drops items already present under default equality.
                        oListData = oListData == null ? lstStyleData : oListData.Union(lstStyleData).ToList();
                    }

                    // oListData is null when no strategy was found, and empty when no row matched
                    // the watch list. In both cases the per-symbol store is skipped.
                    if (oListData is object)
                    {
                        if (oListData.Count() > 0)
                        {
                            var enum1 = oListData.GetEnumerator();
                            while (enum1.MoveNext())
                            {
                                RSIDataSelective Current = enum1.Current;

                                // The match is on TRxInstrumentSymbol against the whole lstData,
                                // not just the combined list. A symbol therefore collects its rows
                                // across every index and strategy in the batch.
                                bool ind12(RSIDataSelective item)
                                {
                                    return ((item is object) & item.TRxInstrumentSymbol != null & item.TRxInstrumentSymbol == Current.TRxInstrumentSymbol);
                                }

                                var list = lstData.Where(ind12).Distinct().ToList();
                                // This store is keyed by the symbol itself. If several rows in
                                // oListData share one symbol, the same key is written once per row
                                // with the same list.
                                RSIDatabase.Instance.AddItemToRSIDBAndLiveRSI(Current.TRxInstrumentSymbol, list);
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // The exception is only written to the event log, and the caller receives no
                // signal that the store stopped partway.
                GeneralEvents.Reference.WriteEvent(this, string.Concat("Add data process has been failed in relative strenght module. RealTime Data: ", ex.Message, " Stack trace: ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Stores the entire batch in one call, paired with the list from Common.GetAllIndxCode1().
        /// </summary>
        public void ProcessAddAllDetailsToRsDictionary(List<RSIDataSelective> lstData)
        {
            try
            {
                // The first row's ExchangeCode is used as the table name for the whole batch, so a
                // mixed batch is filed under that one code. An empty list gives a null name.
                string TableName = lstData.Select(y => y.ExchangeCode).FirstOrDefault();
                RSIDatabase.Instance.AddItemToRSIDBAndLiveRSI(Common.GetAllIndxCode1(), TableName, lstData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteEvent(this, string.Concat("Add data process has been failed in relative strenght module. RealTime Data: ", ex.Message, " Stack trace: ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Always returns the RsiType it was given, even when an exception was logged or when the
        /// value matches none of the cases 1, 2 or 3. A value outside those cases changes nothing.
        /// </summary>
        public int UpdateRsiDataList(List<RSIDataSelective> pRsi, int RsiType)
        {
            try
            {
                switch (RsiType)
                {
                    case 1:
                        {
                            // A ce value of 1 suppresses exactly one type-1 update, because ce is
                            // set back to 0 after the branch whether or not the body ran.
                            if (ce != 1)
                            {
                                string SelectedStrategy = GetSelectedStrategyCode(di.Text.ToString());

                                bool ind1(RSIDataSelective itm1)
                                {
                                    return ((itm1 is object) & itm1.StrategyCode != null & itm1.StrategyCode == SelectedStrategy);
                                }

                                // ind2 compares ExchangeCode, not StrategyCode, with the selected
                                // strategy code, so the EquityIndex view keeps rows whose exchange
                                // code equals that strategy value.
                                bool ind2(RSIDataSelective itm)
                                {
                                    return ((itm is object) & itm.ExchangeCode != null & itm.ExchangeCode == SelectedStrategy);
                                }

                                switch (Common.FiterViewBasedOnFilter())
                                {
                                    case SRNFilterareas.EquityView:
                                        {
                                            // cr is replaced here by the strategy-filtered rows.
                                            // The loop below passes further rows to
                                            // AddListItem1oFListItem2 for each entry of cw,
                                            // matching both the strategy and that entry's
                                            // IndexDescCode.
                                            cr = Common.NullToEmptyList(pRsi.Where(ind1));

                                            var enum1 = cw.GetEnumerator();
                                            while (enum1.MoveNext())
                                            {
                                                string IndexName = enum1.Current.IndexDescCode;

                                                bool ind11(RSIDataSelective itm11)
                                                {
                                                    return (ind1(itm11) & itm11.ExchangeCode != null & itm11.ExchangeCode == IndexName);
                                                }

                                                Common.AddListItem1oFListItem2(cr, Common.NullToEmptyList(pRsi.Where(ind11)).Distinct().ToList());
                                            }

                                            // bv takes the equity-view result, which the
                                            // EquityIndex and default branches later combine with.
                                            bv = Common.NullToEmptyList(cr);
                                            break;
                                        }
                                    case SRNFilterareas.EquityIndex:
                                        {
                                            cr = Common.NullToEmptyList(pRsi.Where(ind2));
                                            // When bv is null or empty, cr is still reassigned
                                            // here but nothing is merged into bv.
                                            if (bv != null)
                                            {
                                                if (Common.Length(bv) > 0)
                                                {
                                                    Common.AddListItem1oFListItem2(bv, cr);
                                                }
                                            }
                                            break;
                                        }
                                    default:
                                        {
                                            // The break inside the nested if leaves the switch.
                                            // When bv already holds rows, cr becomes the full
                                            // batch and is merged with bv. Only when bv is empty
                                            // or null is bv itself replaced, and in that case cr
                                            // keeps its earlier value.
                                            if (bv != null)
                                            {
                                                if (Common.Length(bv) > 0)
                                                {
                                                    cr = Common.NullToEmptyList(pRsi);
                                                    Common.AddListItem1oFListItem2(bv, cr);
                                                    break;
                                                }
                                            }
                                            bv = Common.NullToEmptyList(pRsi);
                                            break;
                                        }
                                }
                                // The summary refresh runs after cr and bv are settled and before
                                // the SRN lists are rebuilt.
                                UpdateRSIDataGridSumary();
                                if (Common.IsUseSumaryGridView())
                                {
                                    if (Common.FiterViewBasedOnFilter() == SRNFilterareas.EquityView)
                                    {
                                        // In EquityView with the summary grid on, this block runs
                                        // both processors. The else branch below then runs
                                        // ProcessIndicesSRNList again, so that view gets two index
                                        // passes.
                                        ProcessEquityDerivativeSRNList(this, pRsi);
                                        ProcessIndicesSRNList(this, pRsi);
                                    }
                                }
                                if (Common.FiterViewBasedOnFilter() == SRNFilterareas.EquityIndex)
                                {
                                    ProcessEquityDerivativeSRNList(this, pRsi);
                                }
                                else
                                {
                                    ProcessIndicesSRNList(this, pRsi);
                                }
                            }

                            ce = 0;
                            break;
                        }
                    case 2:
                        {
                            switch (Common.FiterViewBasedOnFilter())
                            {
                                case SRNFilterareas.All:
                                    {
                                        // This is the same row filter as the BSE200, BSENIFTY,
                                        // Nifty50 and CNXBank group below: only rows whose
                                        // SystemRelativeStrenght equals the TopPerformersV1
                                        // caption. The rows are then combined with bu when bu has
                                        // entries.
                                        cr = Common.NullToEmptyList(pRsi.Where(a => a.SystemRelativeStrenght == Common.GetCaptionStr(Captions.TopPerformersV1)));
                                        if (bu != null)
                                        {
                                            if (Common.Length(bu) > 0)
                                            {
                                                Common.AddListItem1oFListItem2(cr, bu);
                                            }
                                        }
                                        UpdateRSIDataGridSumary();
                                        break;
                                    }
                                case SRNFilterareas.BSE200:
                                case SRNFilterareas.BSENIFTY:
                                case SRNFilterareas.Nifty50:
                                case SRNFilterareas.CNXBank:
                                    {
                                        cr = Common.NullToEmptyList(pRsi.Where(itm => itm.SystemRelativeStrenght == Common.GetCaptionStr(Captions.TopPerformersV1)));
                                        if (bu != null)
                                        {
                                            if (Common.Length(bu) > 0)
                                            {
                                                Common.AddListItem1oFListItem2(cr, bu);
                                            }
                                        }
                                        UpdateRSIDataGridSumary();
                                        break;
                                    }
                                // The two futures views merge with bw instead of bu. Only the
                                // NiftyFut view refreshes the top-performers grid at this point.
                                case SRNFilterareas.NiftyFut:
                                    {
                                        cr = Common.NullToEmptyList(pRsi.Where(IsNiftyFutureItem));
                                        if (bw != null && Common.Length(bw) > 0)
                                        {
                                            Common.AddListItem1oFListItem2(cr, bw);
                                        }
                                        UpdateRSIDataGridSumary();
                                        ProcessTopPerformersGrid(this, pRsi);
                                        break;
                                    }
                                case SRNFilterareas.BankNiftyFut:
                                    {
                                        cr = Common.NullToEmptyList(pRsi.Where(IsBankNiftyFutureItem));
                                        if (bw != null && Common.Length(bw) > 0)
                                        {
                                            Common.AddListItem1oFListItem2(cr, bw);
                                        }
                                        UpdateRSIDataGridSumary();
                                        ProcessEquityDerivativeSRNList(this, pRsi);
                                        break;
                                    }
                                case SRNFilterareas.UserDefined:
                                    {
                                        // The user-defined view takes its list from
                                        // GetUserDefinedList and does no merge with bu or bw.
                                        cr = GetUserDefinedList(pRsi);
                                        UpdateRSIDataGridSumary();
                                        break;
                                    }
                                // Here cr is the full batch, merged with bu. The top-performers
                                // grid is refreshed here, and for Portfolio and MarketWatch it is
                                // refreshed again by the default of the next switch. Holdings is
                                // excluded there, so it gets one call.
                                case SRNFilterareas.Portfolio:
                                case SRNFilterareas.Holdings:
                                case SRNFilterareas.MarketWatch:
                                    {
                                        cr = Common.NullToEmptyList(pRsi);
                                        if (bu != null)
                                        {
                                            if (Common.Length(bu) > 0)
                                            {
                                                Common.AddListItem1oFListItem2(cr, bu);
                                            }
                                        }
                                        UpdateRSIDataGridSumary();
                                        ProcessTopPerformersGrid(this, pRsi);
                                        break;
                                    }
                                default:
                                    {
                                        cr = Common.NullToEmptyList(pRsi);
                                        if (bu != null)
                                        {
                                            if (Common.Length(bu) > 0)
                                            {
                                                Common.AddListItem1oFListItem2(cr, bu);
                                            }
                                        }
                                        UpdateRSIDataGridSumary();
                                        break;
                                    }
                            }

                            // The second switch adds view-specific list processing after the
                            // summary update. The four views listed first do nothing more here.
                            switch (Common.FiterViewBasedOnFilter())
                            {
                                case SRNFilterareas.NiftyFut:
                                case SRNFilterareas.BankNiftyFut:
                                case SRNFilterareas.UserDefined:
                                case SRNFilterareas.Holdings:
                                    break;
                                case SRNFilterareas.All:
                                case SRNFilterareas.Nifty50:
                                case SRNFilterareas.CNXBank:
                                    ProcessEquityDerivativeSRNList(this, pRsi);
                                    break;
                                case SRNFilterareas.BSE200:
                                case SRNFilterareas.BSENIFTY:
                                    {
                                        // The join finds rows whose ExchangeNSEToken matches an
                                        // IndexCode in cy. When none match, only the
                                        // top-performers grid is refreshed. Otherwise the
                                        // equity-derivative list is rebuilt first and then the
                                        // grid.
                                        List<RSIDataSelective> IndexItems = pRsi.Join(cy, itm => itm.ExchangeNSEToken, itm1 => itm1.IndexCode, (itm, itm1) => itm).ToList();
                                        if (IndexItems == null || Common.Length(IndexItems) == 0)
                                        {
                                            ProcessTopPerformersGrid(this, pRsi);
                                            break;
                                        }
                                        ProcessEquityDerivativeSRNList(this, pRsi);
                                        ProcessTopPerformersGrid(this, pRsi);
                                        break;
                                    }
                                default:
                                    ProcessTopPerformersGrid(this, pRsi);
                                    break;
                            }
                            break;
                        }
                    case 3:
                        {
                            switch (Common.FiterViewBasedOnFilter())
                            {
                                case SRNFilterareas.DerivativesView:
                                    {
                                        // The DerivativesView is the only type-3 view that merges
                                        // with bw.
                                        cr = Common.NullToEmptyList(pRsi.Where(IsDerivativeViewItem));
                                        if (bw != null && Common.Length(bw) > 0)
                                        {
                                            Common.AddListItem1oFListItem2(cr, bw);
                                        }
                                        UpdateRSIDataGridSumary();
                                        ProcessTopPerformers(this, pRsi);
                                        break;
                                    }
                                case SRNFilterareas.DerivativesIndex:
                                    {
                                        // When the selected index code is among all index codes,
                                        // cr keeps only derivative-index rows. Both top-performer
                                        // refreshes then receive just the rows whose
                                        // SystemRelativeStrenght equals the TopPerformersV1
                                        // caption.
                                        if (Common.FindInCollectionAndReturn(Common.GetAllIndxCode1(), Common.GetSelectedIndexCode()))
                                        {
                                            cr = Common.NullToEmptyList(pRsi.Where(IsDerivativeIndexItem));
                                            UpdateRSIDataGridSumary();
                                            ProcessTopPerformers(this, pRsi.Where(itm => itm.SystemRelativeStrenght == Common.GetCaptionStr(Captions.TopPerformersV1)).ToList());
                                            ProcessTopPerformersGrid(this, pRsi.Where(itm => itm.SystemRelativeStrenght == Common.GetCaptionStr(Captions.TopPerformersV1)).ToList());
                                            break;
                                        }

                                        // The projection changes the caller's own objects. ToList
                                        // forces it, so each row in pRsi gets TRxInstrumentSymbol
                                        // and StrategyCode set to its TRXETF value. The two
                                        // queries below therefore filter the already changed rows.
                                        cr = Common.NullToEmptyList(pRsi.Select(itm =>
                                        {
                                            itm.TRxInstrumentSymbol = itm.TRXETF;
                                            itm.StrategyCode = itm.TRXETF;
                                            return itm;
                                        }).Distinct().ToList());
                                        UpdateRSIDataGridSumary();
                                        ProcessTopPerformers(this, pRsi.Where(IsSelectedDerivativeItem).Distinct().ToList());
                                        ProcessTopPerformersGrid(this, pRsi.Where(itm => itm.SystemRelativeStrenght == Common.GetCaptionStr(Captions.TopPerformersV1)).Distinct().ToList());
                                        break;
                                    }
                                case SRNFilterareas.UserDefined:
                                    {
                                        // The user-defined derivative view only rebuilds cr and
                                        // the summary. No top-performer refresh runs.
                                        cr = Common.NullToEmptyList(pRsi.Where(IsUserDefinedItem));
                                        UpdateRSIDataGridSumary();
                                        break;
                                    }
                                default:
                                    {
                                        // Any other type-3 view shows the whole batch and passes
                                        // all of it to ProcessTopPerformers.
                                        cr = Common.NullToEmptyList(pRsi);
                                        UpdateRSIDataGridSumary();
                                        ProcessTopPerformers(this, pRsi);
                                        break;
                                    }
                            }

                            break;
                        }
                }
            }

            catch (Exception ex)
            {
                // The error is logged under the method name, and execution falls through to return
                // RsiType as if the update had succeeded.
                GeneralEvents.Reference.WriteEvent("UpdateRsiDataList", ex);
            }
            return RsiType;
        }

    }
}
