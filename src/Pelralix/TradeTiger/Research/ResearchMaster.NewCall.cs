/*
 * Turns a batch of research responses into research calls and hands each one to the right store
 * and display. The rows are first reduced to distinct (type name, asset type, call ID) entries.
 * Each entry is routed by its research type name, and for Intraday, Momentum and Positional also
 * by its instrument type. Each case builds either a single-row call
 * (CommonApplication.GetSimpleResearchCall) or a multi-leg call (GetAdvanceResearchListOnly),
 * records it in ResearchCallCollection and in a per-type holder, and shows it in the dedicated
 * view, the market watch or the report, as the GlobalSettings.ResearchCalls flags decide. An error
 * inside one entry is logged and that entry is skipped; once the last entry succeeds, a single
 * bulk step runs for the whole batch.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        /// <summary>
        /// A null list makes the Select below throw ArgumentNullException, which the outer catch
        /// logs, and the finally block still runs. An empty list runs the loop zero times, so
        /// nothing is registered or shown and no bulk step runs.
        /// </summary>
        public void AddResearchNewCall(ObservableCollection<ResearchResponse> objResearchList)
        {
            List<IResearchCallBaseData> newcalls = new List<IResearchCallBaseData>();
            try
            {
                // Shared across loop iterations. Only the StockFutures case assigns it, and it
                // does so on every pass through that case, even when the result is null. The
                // last-entry check near the end of the loop reads it only when the final entry is
                // a StockFutures one, so the value it sees is always the one built for that same
                // entry. The other multi-leg cases use their own local objAdvResearch and never
                // touch this variable.
                AdvancedResearchCall advancedResearchCall = null;
                // Anonymous types compare by value over all three properties, so Distinct merges
                // rows that agree on type name, asset type and call ID. For example, three rows
                // for call ID 7 with the same type and asset type become one entry; the multi-leg
                // cases then gather all three rows back with Where. Two rows for the same call ID
                // with different asset types stay as two entries, and that call is processed
                // twice. The query is deferred: it runs in the foreach and runs again each time
                // Count() is called below. A row whose ResearchType is null throws while the
                // foreach enumerates, which is outside the inner try, so the outer catch ends the
                // whole batch.
                var researchItems = objResearchList.Select(a =>
                    new
                    {
                        ResearchTypeName = a.ResearchType.Name,
                        AssetType = a.AssetType,
                        CallID = a.ResearchCallID
                    }).Distinct();
                // Holds the 1-based position of the current distinct entry. The check after the
                // inner try compares it with the entry count to find the last entry, which is the
                // trigger for the single bulk step.
                int count = 0;
                foreach (var item in researchItems)
                {
                    string researchTypeName = Convert.ToString(item.ResearchTypeName);

                    try
                    {
                        // The counter goes up before any work is done. An entry that throws, hits
                        // a null result or matches no case still advances the position, so the
                        // last-entry test stays aligned with the distinct sequence.
                        count++;
                        if (string.IsNullOrEmpty(researchTypeName))
                            researchTypeName = item.ResearchTypeName;

                        // The type name is matched against the ConstantApplication response
                        // constants. There is no default branch, so an unknown name produces no
                        // call, but the entry still counts toward the last-entry check. Any break
                        // inside a case leaves only this switch, not the foreach, so control
                        // always reaches that check unless an exception is thrown.
                        switch (researchTypeName)
                        {
                            // Intraday is split three ways by the row's instrument type:
                            // commodity, then currency, and equity for everything else. Each
                            // branch has its own segment, holder object and display flag.
                            case ConstantApplication.ResponseResearchIntraday:
                                {
                                    // Single-row cases use only the first row that carries the
                                    // entry's call ID; any later rows with the same ID are ignored
                                    // here. If no row matches, break leaves the switch, and
                                    // nothing is registered, stored or shown for this entry.
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;

                                    // Both sides are upper-cased, so "Commodity" and "COMMODITY"
                                    // both match. A null InstrumentType throws a
                                    // NullReferenceException here, which the inner catch logs, and
                                    // then the entry is skipped.
                                    if (objSpecificResearchCall.InstrumentType.ToUpper() == Constants.InstrumentType.COMMODITY.ToString().ToUpper())
                                    {
                                        // The segment is recorded only when the researchCallTypes
                                        // map exists. Here it is added after the row lookup
                                        // succeeds but before the call is built, so the segment is
                                        // still recorded when GetSimpleResearchCall then returns
                                        // null.
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentCommodity);
                                        // A null result from the conversion ends the case before
                                        // any store is touched, so a row that cannot be converted
                                        // leaves no partial state in the collection or the holder.
                                        var objResInComm = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInComm == null) break;
                                        // The same three steps repeat in every single-row branch,
                                        // in this order: register the call in
                                        // ResearchCallCollection under this instance and the type
                                        // name, add it to the type's holder, then route it to a
                                        // display.
                                        ResearchCallCollection.Add(this, researchTypeName, objResInComm);
                                        // Commodity intraday calls go into objResIntradayComm,
                                        // which is a different holder from the equity intraday one
                                        // used further down.
                                        CommonApplication.AddResearch(objResIntradayComm, objResInComm);
                                        // As in the other branches, the panel check is chained to
                                        // the market-watch check, so only one display receives the
                                        // call.
                                        if (GlobalSettings.ResearchCalls.CommIntraday)
                                            AddResearchCall(objResInComm);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInComm);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInComm);
                                        // This break is needed. Without it, control would carry on
                                        // to the currency test and then into the unconditional
                                        // equity block below, so the same row would be converted
                                        // and stored a second time as an equity call.
                                        break;
                                    }

                                    // Same upper-cased comparison as the commodity test. It is
                                    // reached only when the instrument type is not commodity.
                                    if (objSpecificResearchCall.InstrumentType.ToUpper() == Constants.InstrumentType.CURRENCY.ToString().ToUpper())
                                    {
                                        // Currency intraday calls are tagged with the currency
                                        // segment constant. Some later currency-related cases use
                                        // the forex segment constant instead.
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentCurrency);
                                        var objResInCurr = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInCurr == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInCurr);
                                        // Currency intraday calls are stored in objCurrIntraday,
                                        // and their dedicated view is gated by the CurrIntraday
                                        // flag.
                                        CommonApplication.AddResearch(objCurrIntraday, objResInCurr);
                                        if (GlobalSettings.ResearchCalls.CurrIntraday)
                                            AddResearchCall(objResInCurr);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInCurr);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInCurr);
                                        // Like the commodity break above, this one keeps a
                                        // currency row from also running the equity fallback
                                        // block.
                                        break;
                                    }

                                    {
                                        // This bare block is the fallback for any instrument type
                                        // that is neither commodity nor currency. For example,
                                        // "EQUITY", "FUTURES" or an empty string all land here and
                                        // are tagged with the equity segment.
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentEquity);
                                        var objResIn = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResIn == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResIn);
                                        // Equity intraday calls go into objResIntraday, and their
                                        // dedicated view is gated by CallIntraday.
                                        CommonApplication.AddResearch(objResIntraday, objResIn);
                                        if (GlobalSettings.ResearchCalls.CallIntraday)
                                            AddResearchCall(objResIn);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResIn);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResIn);
                                    }
                                }
                                // This break closes the Intraday section after the equity block.
                                // The commodity and currency branches leave the switch earlier,
                                // through their own breaks.
                                break;

                            // BTST is handled as a single-row equity call with no instrument-type
                            // split. The segment is recorded only after the row lookup succeeds.
                            case ConstantApplication.ResponseResearchBTST:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    // The converted call is stored in objResBTST, and the CallBTST
                                    // flag decides whether it gets the dedicated view.
                                    SimpleResearchCall objResBuyAndTrade = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objResBuyAndTrade == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objResBuyAndTrade);
                                    CommonApplication.AddResearch(objResBTST, objResBuyAndTrade);

                                    // If CallBTST is off, the call falls back to the market watch
                                    // when MWScrip is set, and to the report when only ReportScrip
                                    // is set. With all three flags off, the call is only stored
                                    // and not shown.
                                    if (GlobalSettings.ResearchCalls.CallBTST)
                                        AddResearchCall(objResBuyAndTrade);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objResBuyAndTrade);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objResBuyAndTrade);
                                    break;
                                }

                            // MID records its equity segment before the row lookup. Unlike BTST, a
                            // MID entry whose call ID has no matching row still leaves its segment
                            // in researchCallTypes.
                            case ConstantApplication.ResponseResearchMID:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    // The MID call is stored in objResMID, and its display is
                                    // gated by CallMID.
                                    SimpleResearchCall objMidCall = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objMidCall == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objMidCall);
                                    CommonApplication.AddResearch(objResMID, objMidCall);

                                    if (GlobalSettings.ResearchCalls.CallMID)
                                        AddResearchCall(objMidCall);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objMidCall);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objMidCall);
                                    break;
                                }

                            // Momentum uses the same three-way instrument split as Intraday.
                            // Commodity goes to objResMomentumComm under CommMomentum, currency
                            // goes to objCurrMomentum under CurrMomentum, and everything else goes
                            // to objResMomentum under CallMomentum.
                            case ConstantApplication.ResponseResearchMomentum:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;

                                    // Upper-cased comparison, as in Intraday. A null instrument
                                    // type is caught by the inner catch and the entry is skipped.
                                    if (objSpecificResearchCall.InstrumentType.ToUpper() == Constants.InstrumentType.COMMODITY.ToString().ToUpper())
                                    {
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentCommodity);
                                        var objResInEquity = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInEquity == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInEquity);
                                        CommonApplication.AddResearch(objResMomentumComm, objResInEquity);
                                        if (GlobalSettings.ResearchCalls.CommMomentum)
                                            AddResearchCall(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInEquity);
                                        // Ends the section so the commodity row does not also run
                                        // the currency test or the equity fallback.
                                        break;
                                    }

                                    if (objSpecificResearchCall.InstrumentType.ToUpper() == Constants.InstrumentType.CURRENCY.ToString().ToUpper())
                                    {
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentCurrency);
                                        var objResInEquity = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInEquity == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInEquity);
                                        CommonApplication.AddResearch(objCurrMomentum, objResInEquity);
                                        if (GlobalSettings.ResearchCalls.CurrMomentum)
                                            AddResearchCall(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInEquity);
                                        // Ends the section so the currency row does not also run
                                        // the equity fallback.
                                        break;
                                    }

                                    {
                                        // Equity fallback for Momentum. It is reached for any
                                        // instrument type other than commodity and currency.
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentEquity);
                                        var objResInEquity = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInEquity == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInEquity);
                                        CommonApplication.AddResearch(objResMomentum, objResInEquity);
                                        if (GlobalSettings.ResearchCalls.CallMomentum)
                                            AddResearchCall(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInEquity);
                                    }
                                }
                                // Closes the Momentum section after the equity block.
                                break;

                            // Positional also splits by instrument type. Commodity goes to
                            // objResPositionalComm, currency goes to objCurrSmartChart, and the
                            // equity fallback goes to objResPositional.
                            case ConstantApplication.ResponseResearchPositional:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;

                                    // Same case-insensitive commodity test as the other split
                                    // cases.
                                    if (objSpecificResearchCall.InstrumentType.ToUpper() == Constants.InstrumentType.COMMODITY.ToString().ToUpper())
                                    {
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentCommodity);
                                        var objResInEquity = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInEquity == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInEquity);
                                        CommonApplication.AddResearch(objResPositionalComm, objResInEquity);
                                        if (GlobalSettings.ResearchCalls.CommPositional)
                                            AddResearchCall(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInEquity);
                                        // Keeps a commodity positional row from reaching the
                                        // currency and equity branches.
                                        break;
                                    }

                                    // Reached only for instrument types other than commodity.
                                    if (objSpecificResearchCall.InstrumentType.ToUpper() == Constants.InstrumentType.CURRENCY.ToString().ToUpper())
                                    {
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentCurrency);
                                        var objResInEquity = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInEquity == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInEquity);
                                        CommonApplication.AddResearch(objCurrSmartChart, objResInEquity);
                                        if (GlobalSettings.ResearchCalls.CurrMomentum)
                                            AddResearchCall(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInEquity);
                                        // Keeps a currency positional row from reaching the equity
                                        // fallback.
                                        break;
                                    }

                                    {
                                        // Equity fallback for Positional. It covers every
                                        // instrument type not matched above.
                                        if (researchCallTypes != null)
                                            researchCallTypes.Add(researchTypeName,
                                                ConstantApplication.ResearchSegmentEquity);
                                        var objResInEquity = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                        if (objResInEquity == null) break;
                                        ResearchCallCollection.Add(this, researchTypeName, objResInEquity);
                                        CommonApplication.AddResearch(objResPositional, objResInEquity);
                                        if (GlobalSettings.ResearchCalls.CallPositional)
                                            AddResearchCall(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.MWScrip)
                                            AddResearchCallMW(objResInEquity);
                                        else if (GlobalSettings.ResearchCalls.ReportScrip)
                                            AddResearchCallReport(objResInEquity);
                                        // This section has no break after its closing brace. Every
                                        // path through it, including the null checks, already ends
                                        // in a break, so C# does not treat it as falling through
                                        // into the AlphaDelivery case.
                                        break;
                                    }
                                }

                            // AlphaDelivery is a single-row equity call stored in
                            // objResAlphaDelivery. Its dedicated view is gated by
                            // CallAlphaDelivery, with the usual market-watch and report fallbacks.
                            case ConstantApplication.ResponseResearchAlphaDelivery:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    SimpleResearchCall objRes3X = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objRes3X == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objRes3X);
                                    CommonApplication.AddResearch(objResAlphaDelivery, objRes3X);
                                    if (GlobalSettings.ResearchCalls.CallAlphaDelivery)
                                        AddResearchCall(objRes3X);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objRes3X);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objRes3X);
                                    break;
                                }

                            // PremiumTechnicalView is a single-row equity call. It is stored in
                            // objResPremiumTechnicalView and gated by CallPremiumTechnicalView.
                            case ConstantApplication.ResponseResearchPremiumTechnicalView:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    SimpleResearchCall objPTV = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objPTV == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objPTV);
                                    CommonApplication.AddResearch(objResPremiumTechnicalView, objPTV);

                                    if (GlobalSettings.ResearchCalls.CallPremiumTechnicalView)
                                        AddResearchCall(objPTV);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objPTV);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objPTV);
                                    break;
                                }

                            // HotChocolates records its segment before the lookup. Like MID, a
                            // missing row still leaves the equity segment registered.
                            case ConstantApplication.ResponseResearchHotChocolates:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objHotChoc = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objHotChoc == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objHotChoc);
                                    CommonApplication.AddResearch(objResHotChocolates, objHotChoc);

                                    // No settings flag is checked here. A HotChocolates call is
                                    // always sent to AddResearchCall and never to the market watch
                                    // or the report.
                                    AddResearchCall(objHotChoc);
                                    break;
                                }

                            // The four SmartTradeIdeas cases share one shape. Each registers the
                            // equity segment before the lookup and converts a single row. Each
                            // then stores the call in its own holder: objResSmartTradeIdeas,
                            // objResSmartTrade250, objResSmartTrade500 or objResSmartTradeMega.
                            case ConstantApplication.ResponseResearchSmartTradeIdeas:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objSwing = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objSwing == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objSwing);
                                    CommonApplication.AddResearch(objResSmartTradeIdeas, objSwing);
                                    // The dedicated view for plain SmartTradeIdeas is gated by
                                    // CallSmartTrade, with the usual market-watch and report
                                    // fallbacks.
                                    if (GlobalSettings.ResearchCalls.CallSmartTrade)
                                        AddResearchCall(objSwing);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objSwing);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objSwing);
                                    break;
                                }

                            // The 250 variant uses objResSmartTrade250 and the CallSmartTrade250
                            // flag. Otherwise it behaves exactly like the plain SmartTradeIdeas
                            // case.
                            case ConstantApplication.ResponseResearchSmartTradeIdeas250:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objSwing250 = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objSwing250 == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objSwing250);
                                    CommonApplication.AddResearch(objResSmartTrade250, objSwing250);
                                    if (GlobalSettings.ResearchCalls.CallSmartTrade250)
                                        AddResearchCall(objSwing250);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objSwing250);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objSwing250);
                                    break;
                                }

                            // The 500 variant uses objResSmartTrade500 and the CallSmartTrade500
                            // flag.
                            case ConstantApplication.ResponseResearchSmartTradeIdeas500:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objSwing500 = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objSwing500 == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objSwing500);
                                    CommonApplication.AddResearch(objResSmartTrade500, objSwing500);
                                    if (GlobalSettings.ResearchCalls.CallSmartTrade500)
                                        AddResearchCall(objSwing500);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objSwing500);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objSwing500);
                                    break;
                                }

                            // The Mega variant uses objResSmartTradeMega and the
                            // CallSmartTradeMega flag.
                            case ConstantApplication.ResponseResearchSmartTradeIdeasMega:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objSwingMega = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objSwingMega == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objSwingMega);
                                    CommonApplication.AddResearch(objResSmartTradeMega, objSwingMega);
                                    if (GlobalSettings.ResearchCalls.CallSmartTradeMega)
                                        AddResearchCall(objSwingMega);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objSwingMega);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objSwingMega);
                                    break;
                                }

                            // StockIdeas is a single-row equity call stored in objResStockIdeas.
                            case ConstantApplication.ResponseResearchStockIdeas:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objStockIdeas = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objStockIdeas == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objStockIdeas);
                                    CommonApplication.AddResearch(objResStockIdeas, objStockIdeas);
                                    // As with HotChocolates, no flag is checked, so StockIdeas
                                    // calls always go to AddResearchCall.
                                    AddResearchCall(objStockIdeas);
                                    break;
                                }

                            // StockFutures is a multi-leg call. Its result is kept in the
                            // method-level advancedResearchCall so that the final bulk step can
                            // use it.
                            case ConstantApplication.ResponseResearchStockFutures:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    // Where collects every row with this call ID, so all the legs
                                    // that Distinct merged into one entry are passed together to
                                    // GetAdvanceResearchListOnly.
                                    List<ResearchResponse> objListResearch =
                                        objResearchList.Where(a => a.ResearchCallID == item.CallID).ToList();
                                    // The variable is overwritten even when the builder returns
                                    // null. This stops a StockFutures result from an earlier entry
                                    // from reaching the bulk step for a later StockFutures entry.
                                    advancedResearchCall =
                                        CommonApplication.GetAdvanceResearchListOnly(objListResearch);
                                    if (advancedResearchCall == null) break;
                                    // Each leg is registered separately under the same type name.
                                    // For example, a call with three legs produces three
                                    // ResearchCallCollection.Add calls before the combined object
                                    // is stored.
                                    foreach (var ka in advancedResearchCall.ResearchCallsListData)
                                    {
                                        ResearchCallCollection.Add(this, researchTypeName, ka);
                                    }

                                    // The whole multi-leg object, not its individual legs, goes
                                    // into objResDeliverySeries through AddAdvanceResearch.
                                    CommonApplication.AddAdvanceResearch(objResDeliverySeries, advancedResearchCall);
                                    // No flag is checked here, so the combined StockFutures call
                                    // is always shown through AddResearchCall.
                                    AddResearchCall(advancedResearchCall);
                                    break;
                                }

                            // NiftyDerivative is a single-row call tagged with the equity segment.
                            // It is stored in objResNiftyDerivatives, and its dedicated view is
                            // gated by CallDerivativeCall.
                            case ConstantApplication.ResponseNiftyDerivative:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentEquity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    var objNiftyDerivative = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objNiftyDerivative == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objNiftyDerivative);
                                    CommonApplication.AddResearch(objResNiftyDerivatives, objNiftyDerivative);
                                    if (GlobalSettings.ResearchCalls.CallDerivativeCall)
                                        AddResearchCall(objNiftyDerivative);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objNiftyDerivative);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objNiftyDerivative);
                                    break;
                                }

                            // NiftyDerivativeStrategy is a multi-leg call tagged with the
                            // derivative segment. It uses a local objAdvResearch, so it never
                            // feeds the final DerivativeBulkCalls step.
                            case ConstantApplication.ResponseNiftyDerivativeStrategy:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentDerivative);
                                    List<ResearchResponse> objListResearch =
                                        objResearchList.Where(a => a.ResearchCallID == item.CallID).ToList();
                                    AdvancedResearchCall objAdvResearch =
                                        CommonApplication.GetAdvanceResearchListOnly(objListResearch);
                                    if (objAdvResearch == null) break;
                                    // Each leg is registered under the same type name before the
                                    // combined call is stored in objResNiftyDerivStrategy.
                                    foreach (var ka in objAdvResearch.ResearchCallsListData)
                                    {
                                        ResearchCallCollection.Add(this, researchTypeName, ka);
                                    }

                                    CommonApplication.AddAdvanceResearch(objResNiftyDerivStrategy, objAdvResearch);
                                    // The combined object is routed as one unit: to the dedicated
                                    // view when DerWatDerIdea is set, otherwise to the market
                                    // watch or the report.
                                    if (GlobalSettings.ResearchCalls.DerWatDerIdea)
                                        AddResearchCall(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objAdvResearch);
                                    break;
                                }

                            // The inter-commodity spread is a multi-leg call tagged with the
                            // commodity segment. It is stored in objResInterCommSpread and gated
                            // by CommInterCommSpread.
                            case ConstantApplication.ResponseNiftyDerivativeInterCommSpreadStrategy:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentCommodity);
                                    List<ResearchResponse> objListResearch =
                                        objResearchList.Where(a => a.ResearchCallID == item.CallID).ToList();
                                    AdvancedResearchCall objAdvResearch =
                                        CommonApplication.GetAdvanceResearchListOnly(objListResearch);
                                    if (objAdvResearch == null) break;
                                    foreach (var ka in objAdvResearch.ResearchCallsListData)
                                    {
                                        ResearchCallCollection.Add(this, researchTypeName, ka);
                                    }

                                    CommonApplication.AddAdvanceResearch(objResInterCommSpread, objAdvResearch);
                                    if (GlobalSettings.ResearchCalls.CommInterCommSpread)
                                        AddResearchCall(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objAdvResearch);
                                    break;
                                }

                            // Pair trading is a multi-leg call tagged with the derivative segment.
                            // It is stored in objResNiftyPairTrading and gated by DerWatPairTrade.
                            case ConstantApplication.ResponseNiftyDerivativePairTradingStrategy:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentDerivative);
                                    List<ResearchResponse> objListResearch =
                                        objResearchList.Where(a => a.ResearchCallID == item.CallID).ToList();
                                    AdvancedResearchCall objAdvResearch =
                                        CommonApplication.GetAdvanceResearchListOnly(objListResearch);
                                    if (objAdvResearch == null) break;
                                    foreach (var ka in objAdvResearch.ResearchCallsListData)
                                    {
                                        ResearchCallCollection.Add(this, researchTypeName, ka);
                                    }

                                    CommonApplication.AddAdvanceResearch(objResNiftyPairTrading, objAdvResearch);
                                    if (GlobalSettings.ResearchCalls.DerWatPairTrade)
                                        AddResearchCall(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objAdvResearch);
                                    break;
                                }

                            // Although it is tagged with the derivative segment, the linear
                            // strategy is built from a single row with GetSimpleResearchCall. It
                            // is stored in objResDerivativeIdea and gated by DerWatDerIdeaLinear.
                            case ConstantApplication.ResponseNiftyDerivativeIdeaLinearStrategy:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentDerivative);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objLinearCall = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objLinearCall == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objLinearCall);
                                    CommonApplication.AddResearch(objResDerivativeIdea, objLinearCall);
                                    if (GlobalSettings.ResearchCalls.DerWatDerIdeaLinear)
                                        AddResearchCall(objLinearCall);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objLinearCall);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objLinearCall);
                                    break;
                                }

                            // The commodity directional call is single-row with the commodity
                            // segment recorded before the lookup. It is stored in objResCommDTC
                            // and gated by CommDTC.
                            case ConstantApplication.ResponseCommodityDirectionalCommodoty:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentCommodity);
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    SimpleResearchCall objDirectIdea = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objDirectIdea == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objDirectIdea);
                                    CommonApplication.AddResearch(objResCommDTC, objDirectIdea);
                                    if (GlobalSettings.ResearchCalls.CommDTC)
                                        AddResearchCall(objDirectIdea);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objDirectIdea);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objDirectIdea);
                                    break;
                                }

                            // The currency positional call is tagged with the forex segment rather
                            // than the currency segment that Intraday and Momentum use for
                            // currency rows. It is stored in objCurrPositional and gated by
                            // CurrPositional.
                            case ConstantApplication.ResponseResearchCurrencyPositional:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentForex);
                                    SimpleResearchCall objCurrPositionalCall = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objCurrPositionalCall == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objCurrPositionalCall);
                                    CommonApplication.AddResearch(objCurrPositional, objCurrPositionalCall);
                                    if (GlobalSettings.ResearchCalls.CurrPositional)
                                        AddResearchCall(objCurrPositionalCall);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objCurrPositionalCall);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objCurrPositionalCall);
                                    break;
                                }

                            // FX3X is a single-row forex call. It is stored in objDirectional, and
                            // its dedicated view is gated by CurrDirectional.
                            case ConstantApplication.ResponseResearchFX3X:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentForex);
                                    SimpleResearchCall objCurrFX = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objCurrFX == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objCurrFX);
                                    CommonApplication.AddResearch(objDirectional, objCurrFX);
                                    if (GlobalSettings.ResearchCalls.CurrDirectional)
                                        AddResearchCall(objCurrFX);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objCurrFX);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objCurrFX);
                                    break;
                                }

                            // FXMagic9 is a single-row forex call. It is stored in
                            // objSpecialResearch and gated by CurrSpecialResearch.
                            case ConstantApplication.ResponseResearchFXMagic9:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentForex);
                                    SimpleResearchCall objCurrMagic9 = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objCurrMagic9 == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objCurrMagic9);
                                    CommonApplication.AddResearch(objSpecialResearch, objCurrMagic9);
                                    if (GlobalSettings.ResearchCalls.CurrSpecialResearch)
                                        AddResearchCall(objCurrMagic9);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objCurrMagic9);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objCurrMagic9);
                                    break;
                                }

                            // CurrencyOptions is a single-row forex call. It is stored in
                            // objOptions and gated by CurrOptions.
                            case ConstantApplication.ResponseResearchCurrencyOptions:
                                {
                                    var objSpecificResearchCall =
                                        objResearchList.FirstOrDefault(a => a.ResearchCallID == item.CallID);
                                    if (objSpecificResearchCall == null) break;
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentForex);
                                    SimpleResearchCall objCurrOption = CommonApplication.GetSimpleResearchCall(objSpecificResearchCall);
                                    if (objCurrOption == null) break;
                                    ResearchCallCollection.Add(this, researchTypeName, objCurrOption);
                                    CommonApplication.AddResearch(objOptions, objCurrOption);
                                    if (GlobalSettings.ResearchCalls.CurrOptions)
                                        AddResearchCall(objCurrOption);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objCurrOption);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objCurrOption);
                                    break;
                                }

                            // The currency option strategy is a multi-leg forex call. Each leg is
                            // registered, and the combined object is stored in objCrossCurrency
                            // and gated by CurrCrossCurrency.
                            case ConstantApplication.ResponseCurrencyOptionStrategy:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentForex);
                                    List<ResearchResponse> objListResearch =
                                        objResearchList.Where(a => a.ResearchCallID == item.CallID).ToList();
                                    AdvancedResearchCall objAdvResearch =
                                        CommonApplication.GetAdvanceResearchListOnly(objListResearch);
                                    if (objAdvResearch == null) break;
                                    foreach (var ka in objAdvResearch.ResearchCallsListData)
                                    {
                                        ResearchCallCollection.Add(this, researchTypeName, ka);
                                    }

                                    CommonApplication.AddAdvanceResearch(objCrossCurrency, objAdvResearch);
                                    if (GlobalSettings.ResearchCalls.CurrCrossCurrency)
                                        AddResearchCall(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objAdvResearch);
                                    break;
                                }

                            // CurrencyOption is also multi-leg. Its combined object goes to
                            // objOptionStrategy, and its dedicated view is gated by
                            // CurrOptionsStrategy.
                            case ConstantApplication.ResponseCurrencyOption:
                                {
                                    if (researchCallTypes != null)
                                        researchCallTypes.Add(researchTypeName,
                                            ConstantApplication.ResearchSegmentForex);
                                    List<ResearchResponse> objListResearch =
                                        objResearchList.Where(a => a.ResearchCallID == item.CallID).ToList();
                                    AdvancedResearchCall objAdvResearch =
                                        CommonApplication.GetAdvanceResearchListOnly(objListResearch);
                                    if (objAdvResearch == null) break;
                                    foreach (var ka in objAdvResearch.ResearchCallsListData)
                                    {
                                        ResearchCallCollection.Add(this, researchTypeName, ka);
                                    }

                                    CommonApplication.AddAdvanceResearch(objOptionStrategy, objAdvResearch);
                                    if (GlobalSettings.ResearchCalls.CurrOptionsStrategy)
                                        AddResearchCall(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.MWScrip)
                                        AddResearchCallMW(objAdvResearch);
                                    else if (GlobalSettings.ResearchCalls.ReportScrip)
                                        AddResearchCallReport(objAdvResearch);
                                    break;
                                }
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception argument is passed as null. The message, stack-trace
                        // separator and stack trace are folded into one string behind the
                        // ResearchMasterRef prefix, so one bad entry is logged without ending the
                        // batch.
                        LogTrace.Tracer.WriteEvent(GeneralEvents.Reference, exception: null, message: ConstantApplication.ResearchMasterRef + e.Message + ConstantApplication.StackTraceSeparator + e.StackTrace);
                        // continue skips the last-entry check. If the final entry throws, neither
                        // DerivativeBulkCalls nor ResearchBulkCallsDataPost runs for this batch,
                        // even if earlier entries succeeded.
                        continue;
                    }

                    // The bulk step runs once, after the last distinct entry. For example, with
                    // four distinct entries, count reaches 4 only on the fourth, and only then is
                    // its type inspected below.
                    if (count == researchItems.Count())
                    {
                        // This compares the raw type name of the last entry, so the choice between
                        // the two bulk paths depends only on that entry and not on the rest of the
                        // batch.
                        if (item.ResearchTypeName == ConstantApplication.ResponseResearchStockFutures)
                        {
                            // This is null when that entry's multi-leg call could not be built. In
                            // that case no bulk call is made.
                            if (advancedResearchCall != null)
                                DerivativeBulkCalls(advancedResearchCall);
                        }
                        else
                        {
                            // Only the asset type and call ID of the last entry are passed,
                            // however many entries the batch held and whatever their types were.
                            ResearchBulkCallsDataPost(item.AssetType, item.CallID);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Reached for failures outside the inner try: a null list, an enumeration error in
                // the Distinct query, or an exception from either bulk call. Any entries not yet
                // processed are dropped, and the failure is logged under a different message
                // prefix.
                LogTrace.Tracer.WriteEvent(GeneralEvents.Reference, exception: null, message: ConstantApplication.ResourceEwrMessageAddResearchCall + e.Message + ConstantApplication.StackTraceSeparator + e.StackTrace);
            }
            finally
            {
                // Runs after normal completion and after a logged failure alike, so this
                // ResearchCallCollection call happens on every exit from the method.
                ResearchCallCollection.Clear(newcalls);
            }
        }
    }
}
