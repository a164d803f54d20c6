/*
 * Turns a batch of research responses into research call objects and files each one into the
 * collection that belongs to its service name. AddResearch walks the distinct entries of the batch
 * and, for each one, raises ResearchNotificationReceived with a category label. It then converts
 * the matching row, or all rows sharing the id, into a simple or advanced call, adds it to a
 * collection held by the class, and acts on the VolumeConnectProperties flags: it adds a TOP3 row,
 * or calls MWSendRequest or ReportSendRequest. After the last entry it calls AddResearchT2Data or
 * AddResearchT3Data. On a delta download it sends the research save sync request once, guarded by
 * IsSyncRequestSend. An error in one entry is logged and the batch goes on; an error outside the
 * per-entry handler is logged and ends the call.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using static Pelralix.TradeTiger.Global.Constants;
using InstrumentType = Pelralix.TradeTiger.Global.InstrumentType;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        /// <summary>
        /// Processes one batch of responses. A null objResearchList makes the first LINQ call throw
        /// inside the outer try, so the call is only logged and nothing is filed. isDeltaDownload
        /// has no effect on how entries are filed or routed; it only decides whether the sync
        /// request after the loop may be sent. The list is read many times (by the distinct query,
        /// by each lookup and by each Count), so its contents at each of those reads decide the
        /// result.
        /// </summary>
        public void AddResearch(ObservableCollection<ResearchResponse> objResearchList, bool isDeltaDownload)
        {
            // The outer handler covers the work outside the per-entry try: building and re-running
            // the distinct query, the final T2 or T3 hand-off and the sync request. A throw from
            // any of these is logged and ends the call, and calls already filed stay in their
            // collections.
            try
            {
                // Declared outside the loop so its value carries from one entry to the next. Only
                // the six multi-row cases assign it, and simple-call cases leave the previous
                // value in place. The last-entry step reads it only when the final entry is Nifty
                // Futures, and by then that same pass has just assigned it.
                AdvancedResearchCall objAdvancedResearchCall = null;

                // Anonymous types compare by all their properties, so Distinct drops only rows
                // that match on id, service name and scrip together. For example, rows (7, BTST,
                // A), (7, BTST, A) and (7, BTST, B) give two entries, one per scrip. The query is
                // deferred: the foreach runs it, and each Count call further down runs it again
                // over the current list.
                var uniqueNotifications = objResearchList.Select(x => new { Notificationid = x.Notificationid, ServiceName = x.ServiceName, ScripId = x.ScripId }).Distinct();
                // Counts entries as they are reached, including those that later throw. Comparing
                // it with the total count finds the last entry.
                var counter = 0;
                // Enumerating the deferred query walks objResearchList itself. If an event handler
                // or routing call changed that collection during the loop, the next step of the
                // enumeration would throw, and the outer handler would end the batch.
                foreach (var notification in uniqueNotifications)
                {
                    // The name is trimmed before matching, so padded service names still hit their
                    // case. A null ServiceName gives null here, and the entry is then logged and
                    // skipped by the inner handler without ending the batch.
                    var serviceName = notification.ServiceName?.Trim();
                    // Guards a single entry. A throw anywhere in the lookup, conversion, filing,
                    // event or routing for this entry is logged below, and the loop moves on to
                    // the next entry.
                    try
                    {
                        // Incremented before any step that can throw, so a failed or unmatched
                        // entry still counts toward the total that the last-entry check compares
                        // against.
                        counter++;
                        if (serviceName.IsNullOrBlank())
                        {
                            serviceName = notification.ServiceName.Trim();
                        }
                        if (serviceName != null)
                        {
                            // Matching is exact and case-sensitive, so "Pelralix Hot Chocolates"
                            // and "Pelralix HOT Chocolates" are separate services with different
                            // lists and routing. Any name not listed falls to default and is
                            // dropped without logging.
                            switch (serviceName)
                            {
                                // Splits by instrument type. Commodity rows go to
                                // objResIntradayComm, currency rows to objCurrIntraday and all
                                // other rows to objResIntraday, each with its own flag. The
                                // all-capitals "HOT" service further down takes a different, fixed
                                // path.
                                case "Pelralix Hot Chocolates":
                                    // Looks up by Notificationid alone, so the first row with that
                                    // id is used even when this distinct entry came from a later
                                    // row with another scrip. For example, rows (7, A) and (7, B)
                                    // make two entries, and both convert the row for scrip A.
                                    // Every single-row case below does the same lookup.
                                    var hotChocolate = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (hotChocolate != null)
                                    {
                                        // Both sides are turned into text and compared as names,
                                        // so the match depends only on the enum name. Any type
                                        // whose name is neither CM nor Currency falls to the last
                                        // branch and is treated as equity.
                                        string strHotChocolate = hotChocolate.InstrumentType.ToString();
                                        if (strHotChocolate == InstrumentType.CM.ToString())
                                        {
                                            // The event is raised before conversion, so listeners
                                            // hear of the notification even when
                                            // ToSimpleResearchCall returns null and nothing is
                                            // filed. The second argument is this branch's category
                                            // label. The null check skips the call when nothing is
                                            // subscribed.
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Commodity"); }
                                            // When conversion gives null, the call is neither
                                            // stored nor routed, and the entry ends quietly.
                                            var simpleResearchCall = hotChocolate.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                // The call is added before routing, so it stays in
                                                // the collection even if the routing step below
                                                // throws. That throw is then logged by the per-entry
                                                // handler.
                                                objResIntradayComm.Add(simpleResearchCall);
                                                // CommIntraday decides whether this commodity
                                                // intraday call gets a TOP3 row.
                                                if (VolumeConnectProperties.CommIntraday) { AddTodayTOP3Row(simpleResearchCall); }
                                                // Unlike every other branch, this
                                                // MWScrip/ReportScrip check is a separate if rather
                                                // than part of an else chain. With CommIntraday and
                                                // MWScrip both on, the call gets a TOP3 row and also
                                                // an MWSendRequest.
                                                if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                        else if (strHotChocolate == InstrumentType.Currency.ToString())
                                        {
                                            // Routing here is an exclusive chain, checked in
                                            // order: CurrIntraday, then MWScrip, then ReportScrip.
                                            // At most one of AddTodayTOP3Row, MWSendRequest and
                                            // ReportSendRequest runs, and none runs when all three
                                            // flags are off. Most cases below follow the same
                                            // chain with their own first flag.
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Currency"); }
                                            var simpleResearchCall = hotChocolate.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                // Currency intraday calls are kept in
                                                // objCurrIntraday, apart from the equity and
                                                // commodity intraday lists.
                                                objCurrIntraday.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CurrIntraday) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                        else
                                        {
                                            // Reached for every instrument type other than CM and
                                            // Currency, and always labelled Equity.
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                            var simpleResearchCall = hotChocolate.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                objResIntraday.Add(simpleResearchCall);
                                                // CallIntraday gates the TOP3 row for equity
                                                // intraday calls. When it is off, the MWScrip and
                                                // ReportScrip flags decide.
                                                if (VolumeConnectProperties.CallIntraday) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                    }
                                    break;
                                // BTST calls are single-row and always labelled Equity, with no
                                // split by instrument type. They are filed in objResBTST, and
                                // CallBTST is the first flag in the routing chain.
                                case "Pelralix BTST":
                                    var btstCallsQuery = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (btstCallsQuery != null)
                                    {
                                        // Here the event fires only after a row is found. Cases
                                        // such as the futures and options one below raise it
                                        // before the lookup.
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                        var simpleResearchCall = btstCallsQuery.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objResBTST.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CallBTST) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;
                                // Raises the event before the lookup and conversion, so it fires
                                // even if neither yields a call. Calls are filed in objResMID,
                                // with CallMID first in the routing chain. This is a different
                                // service name from "Future & Options Calls" further down.
                                case "Pelralix Futures & Options":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var futureCallsQuery = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (futureCallsQuery != null)
                                    {
                                        var simpleResearchCall = futureCallsQuery.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objResMID.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CallMID) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;
                                // Uses the same three-way split as the intraday case, into
                                // objResMomentumComm, objCurrMomentum and objResMomentum, gated by
                                // CommMomentum, CurrMomentum and CallMomentum. Here all three
                                // branches route through the exclusive else chain.
                                case "Momentum Calls":
                                    var momentumCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (momentumCall != null)
                                    {
                                        // Compared by name text, as in the intraday case, so
                                        // unknown types take the equity branch.
                                        string strMomentum = momentumCall.InstrumentType.ToString();
                                        if (strMomentum == InstrumentType.CM.ToString())
                                        {
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Commodity"); }
                                            var simpleResearchCall = momentumCall.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                objResMomentumComm.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CommMomentum) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                        else if (strMomentum == InstrumentType.Currency.ToString())
                                        {
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Currency"); }
                                            var simpleResearchCall = momentumCall.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                objCurrMomentum.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CurrMomentum) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                        else
                                        {
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                            var simpleResearchCall = momentumCall.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                objResMomentum.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CallMomentum) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                    }
                                    break;
                                // Another three-way split. Commodity rows go to
                                // objResPositionalComm and equity rows to objResPositional.
                                // Currency rows go to objCurrSmartChart, not objCurrPositional,
                                // which is filled only by the separate "Pelralix Positional Calls
                                // Currency" service.
                                case "Pelralix Positional Calls":
                                    var positionalCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (positionalCall != null)
                                    {
                                        string strPositional = positionalCall.InstrumentType.ToString();
                                        if (strPositional == InstrumentType.CM.ToString())
                                        {
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Commodity"); }
                                            var simpleResearchCall = positionalCall.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                objResPositionalComm.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CommPositional) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                        else if (strPositional == InstrumentType.Currency.ToString())
                                        {
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Currency"); }
                                            var simpleResearchCall = positionalCall.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                // Currency rows of this service share
                                                // objCurrSmartChart and the CurrSmartChart flag. The
                                                // "Pelralix Smart Charts" service does not use them;
                                                // it fills objCrossCurrency.
                                                objCurrSmartChart.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CurrSmartChart) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                        else
                                        {
                                            if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                            var simpleResearchCall = positionalCall.ToSimpleResearchCall();
                                            if (simpleResearchCall != null)
                                            {
                                                objResPositional.Add(simpleResearchCall);
                                                if (VolumeConnectProperties.CallPositional) { AddTodayTOP3Row(simpleResearchCall); }
                                                else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                                else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                            }
                                        }
                                    }
                                    break;
                                // Single-row equity service, filed in objResAlphaDelivery.
                                // CallAlphaDelivery is first in the routing chain.
                                case "Pelralix Alpha delivery":
                                    var alphaDeliveryCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (alphaDeliveryCall != null)
                                    {
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                        var simpleResearchCall = alphaDeliveryCall.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objResAlphaDelivery.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CallAlphaDelivery) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;
                                // Single-row equity service, filed in objResPremiumTechnicalView.
                                // CallPremiumTechnicalView decides whether a TOP3 row is added
                                // before the MWScrip and ReportScrip flags are checked.
                                case "Pelralix Premium Technical View":
                                    var premiumTechnicView = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (premiumTechnicView != null)
                                    {
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                        var simpleResearchCall = premiumTechnicView.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objResPremiumTechnicalView.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CallPremiumTechnicalView) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;

                                // This name differs from "Pelralix Hot Chocolates" only in letter
                                // case, yet it takes a different path: no instrument-type split, a
                                // fixed Equity label raised before the lookup, and its own
                                // collection objResHotChocolates.
                                case "Pelralix HOT Chocolates":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var hotChocolatesCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (hotChocolatesCall != null)
                                    {
                                        var resCall = hotChocolatesCall.ToSimpleResearchCall();
                                        if (resCall != null)
                                        {
                                            objResHotChocolates.Add(resCall);
                                            // Always adds a TOP3 row, whatever the flags.
                                            // MWSendRequest and ReportSendRequest are never called
                                            // for this service.
                                            AddTodayTOP3Row(resCall);
                                        }
                                    }
                                    break;

                                // The four Smart Trade Tips services follow one pattern, each with
                                // its own collection and flag. The base service uses
                                // objResSmartTradeIdeas with CallSmartTrade; the 250, 500 and Mega
                                // services use their own pairs below. Matching is on the full
                                // name, so a name with an extra suffix matches none of them.
                                case "Pelralix Smart Trade Tips":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var smartTradeTipsCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (smartTradeTipsCall != null)
                                    {
                                        var smartTradeTips = smartTradeTipsCall.ToSimpleResearchCall();
                                        if (smartTradeTips != null)
                                        {
                                            objResSmartTradeIdeas.Add(smartTradeTips);
                                            if (VolumeConnectProperties.CallSmartTrade) { AddTodayTOP3Row(smartTradeTips); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(smartTradeTips);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(smartTradeTips);
                                        }
                                    }
                                    break;
                                // The 250 variant, filed in objResSmartTrade250 and gated first by
                                // CallSmartTrade250.
                                case "Pelralix Smart Trade Tips 250":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var smartTradeTipsExtraCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (smartTradeTipsExtraCall != null)
                                    {
                                        var smartTradeTips250 = smartTradeTipsExtraCall.ToSimpleResearchCall();
                                        if (smartTradeTips250 != null)
                                        {
                                            objResSmartTrade250.Add(smartTradeTips250);
                                            if (VolumeConnectProperties.CallSmartTrade250) { AddTodayTOP3Row(smartTradeTips250); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(smartTradeTips250);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(smartTradeTips250);
                                        }
                                    }
                                    break;

                                // The 500 variant, filed in objResSmartTrade500 and gated first by
                                // CallSmartTrade500.
                                case "Pelralix Smart Trade Tips 500":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var smartTradeTipsThousandCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (smartTradeTipsThousandCall != null)
                                    {
                                        var smartTradeTips500 = smartTradeTipsThousandCall.ToSimpleResearchCall();
                                        if (smartTradeTips500 != null)
                                        {
                                            objResSmartTrade500.Add(smartTradeTips500);
                                            if (VolumeConnectProperties.CallSmartTrade500) { AddTodayTOP3Row(smartTradeTips500); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(smartTradeTips500);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(smartTradeTips500);
                                        }
                                    }
                                    break;
                                // The Mega variant, filed in objResSmartTradeMega and gated first
                                // by CallSmartTradeMega.
                                case "Pelralix Smart Trade Tips Mega":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var smartTradeTipsMegaCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (smartTradeTipsMegaCall != null)
                                    {
                                        var smartTradeTipsMega = smartTradeTipsMegaCall.ToSimpleResearchCall();
                                        if (smartTradeTipsMega != null)
                                        {
                                            objResSmartTradeMega.Add(smartTradeTipsMega);
                                            if (VolumeConnectProperties.CallSmartTradeMega) { AddTodayTOP3Row(smartTradeTipsMega); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(smartTradeTipsMega);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(smartTradeTipsMega);
                                        }
                                    }
                                    break;
                                // Single-row equity service, filed in objResStockIdeas.
                                case "Pelralix Stock Ideas":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var stockTipsCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (stockTipsCall != null)
                                    {
                                        var stockIdeas = stockTipsCall.ToSimpleResearchCall();
                                        if (stockIdeas != null)
                                        {
                                            objResStockIdeas.Add(stockIdeas);
                                            // Like the all-capitals HOT service, stock ideas
                                            // always get a TOP3 row and never reach MWSendRequest
                                            // or ReportSendRequest, whatever the flags.
                                            AddTodayTOP3Row(stockIdeas);
                                        }
                                    }
                                    break;
                                // Multi-row service: every row with this id, not only the first,
                                // goes into one advanced call. The result also replaces
                                // objAdvancedResearchCall, which the last-entry step passes to
                                // AddResearchT3Data when Nifty Futures is the final entry.
                                case "Nifty Futures":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    // Where plus ToList collects all rows with the id, in list
                                    // order, so every scrip under the notification is included.
                                    // For example, rows (9, A) and (9, B) give one list of two
                                    // rows.
                                    var deliverySeries = objResearchList.Where(x => x.Notificationid == notification.Notificationid).ToList();
                                    if (deliverySeries != null)
                                    {
                                        // Because the distinct step keeps one entry per scrip, a
                                        // notification with two scrips passes through here twice.
                                        // Each pass builds an advanced call from the same two rows
                                        // and adds it, so objResDeliverySeries gets two such
                                        // calls.
                                        objAdvancedResearchCall = deliverySeries.ToAdvancedResearchCall();
                                        if (objAdvancedResearchCall != null)
                                        {
                                            objResDeliverySeries.Add(objAdvancedResearchCall);
                                            // Always adds a TOP3 row, with no flag check and no
                                            // MWSendRequest or ReportSendRequest.
                                            AddTodayTOP3Row(objAdvancedResearchCall);
                                        }
                                    }
                                    break;
                                // Single-row equity service, filed in objResNiftyDerivatives, with
                                // CallDerivativeCall first in the routing chain.
                                case "Future & Options Calls":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Equity"); }
                                    var derivativeCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (derivativeCall != null)
                                    {
                                        var resCall = derivativeCall.ToSimpleResearchCall();
                                        if (resCall != null)
                                        {
                                            objResNiftyDerivatives.Add(resCall);
                                            if (VolumeConnectProperties.CallDerivativeCall) { AddTodayTOP3Row(resCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(resCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(resCall);
                                        }
                                    }
                                    break;
                                // Multi-row and labelled Derivative. The combined call goes to
                                // objResNiftyDerivStrategy, and DerWatDerIdea gates its TOP3 row.
                                // It also overwrites objAdvancedResearchCall.
                                case "Future & Options Strategy":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Derivative"); }
                                    var derivativeStrategyCall = objResearchList.Where(x => x.Notificationid == notification.Notificationid).ToList();
                                    if (derivativeStrategyCall != null)
                                    {
                                        objAdvancedResearchCall = derivativeStrategyCall.ToAdvancedResearchCall();
                                        if (objAdvancedResearchCall != null)
                                        {
                                            objResNiftyDerivStrategy.Add(objAdvancedResearchCall);
                                            if (VolumeConnectProperties.DerWatDerIdea) { AddTodayTOP3Row(objAdvancedResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(objAdvancedResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(objAdvancedResearchCall);
                                        }
                                    }
                                    break;
                                // Multi-row and labelled Commodity, without any instrument-type
                                // check. The combined call is filed in objResInterCommSpread, with
                                // CommInterCommSpread first in the routing chain.
                                case "InterCommoditySpread":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Commodity"); }
                                    var interComm = objResearchList.Where(x => x.Notificationid == notification.Notificationid).ToList();
                                    if (interComm != null)
                                    {
                                        objAdvancedResearchCall = interComm.ToAdvancedResearchCall();
                                        if (objAdvancedResearchCall != null)
                                        {
                                            objResInterCommSpread.Add(objAdvancedResearchCall);
                                            if (VolumeConnectProperties.CommInterCommSpread) { AddTodayTOP3Row(objAdvancedResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(objAdvancedResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(objAdvancedResearchCall);
                                        }
                                    }
                                    break;

                                // Multi-row and labelled Derivative. All rows sharing the id are
                                // combined into one call in objResNiftyPairTrading, and
                                // DerWatPairTrade gates the TOP3 row.
                                case "PairTrading":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Derivative"); }
                                    var pairTrading = objResearchList.Where(x => x.Notificationid == notification.Notificationid).ToList();
                                    if (pairTrading != null)
                                    {
                                        objAdvancedResearchCall = pairTrading.ToAdvancedResearchCall();
                                        if (objAdvancedResearchCall != null)
                                        {
                                            objResNiftyPairTrading.Add(objAdvancedResearchCall);
                                            if (VolumeConnectProperties.DerWatPairTrade) { AddTodayTOP3Row(objAdvancedResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(objAdvancedResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(objAdvancedResearchCall);
                                        }
                                    }
                                    break;
                                // Single-row despite the Derivative label. It is filed in
                                // objResDerivativeIdea and gated by DerWatDerIdeaLinear, not by
                                // DerWatDerIdea, which belongs to the strategy case above.
                                case "Derivative Idea":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Derivative"); }
                                    var derIdea = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (derIdea != null)
                                    {
                                        var resCall = derIdea.ToSimpleResearchCall();
                                        if (resCall != null)
                                        {
                                            objResDerivativeIdea.Add(resCall);
                                            if (VolumeConnectProperties.DerWatDerIdeaLinear) { AddTodayTOP3Row(resCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(resCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(resCall);
                                        }
                                    }
                                    break;
                                // Single-row and labelled Commodity whatever the row's instrument
                                // type. It is filed in objResCommDTC, with CommDTC first in the
                                // routing chain.
                                case "Pelralix Commodity DTC":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Commodity"); }
                                    var commDTCCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (commDTCCall != null)
                                    {
                                        var resCall = commDTCCall.ToSimpleResearchCall();
                                        if (resCall != null)
                                        {
                                            objResCommDTC.Add(resCall);
                                            if (VolumeConnectProperties.CommDTC) { AddTodayTOP3Row(resCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(resCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(resCall);
                                        }
                                    }
                                    break;
                                // From here to the end of the switch, every service uses the label
                                // Forex, whereas the currency branches of the instrument-type
                                // cases above use Currency. Listeners therefore see two labels for
                                // currency research.
                                case "Pelralix Positional Calls Currency":
                                    var currencyPositionalCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (currencyPositionalCall != null)
                                    {
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Forex"); }
                                        var simpleResearchCall = currencyPositionalCall.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            // Filed in objCurrPositional under CurrPositional,
                                            // apart from the currency branch of "Pelralix
                                            // Positional Calls", which uses objCurrSmartChart.
                                            objCurrPositional.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CurrPositional) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;
                                // Single-row Forex service, filed in objDirectional, with
                                // CurrDirectional first in the routing chain.
                                case "Pelralix Directional Calls Currency":
                                    var CurrencyDirectionalCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (CurrencyDirectionalCall != null)
                                    {
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Forex"); }
                                        var simpleResearchCall = CurrencyDirectionalCall.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objDirectional.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CurrDirectional) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;

                                // Single-row Forex service, filed in objSpecialResearch and gated
                                // first by CurrSpecialResearch.
                                case "Currency Special Research Alerts":
                                    var currencySplRseCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (currencySplRseCall != null)
                                    {
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Forex"); }
                                        var simpleResearchCall = currencySplRseCall.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objSpecialResearch.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CurrSpecialResearch) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;

                                // Single-row service filed in objOptions under CurrOptions. It
                                // shares nothing with the multi-row "Currency Options" case below,
                                // which fills objOptionStrategy.
                                case "Pelralix Options Calls":
                                    var currencyOptionCall = objResearchList.FirstOrDefault(x => x.Notificationid == notification.Notificationid);
                                    if (currencyOptionCall != null)
                                    {
                                        if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Forex"); }
                                        var simpleResearchCall = currencyOptionCall.ToSimpleResearchCall();
                                        if (simpleResearchCall != null)
                                        {
                                            objOptions.Add(simpleResearchCall);
                                            if (VolumeConnectProperties.CurrOptions) { AddTodayTOP3Row(simpleResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(simpleResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(simpleResearchCall);
                                        }
                                    }
                                    break;

                                // Multi-row Forex service. The combined call goes to
                                // objCrossCurrency under CurrCrossCurrency, not to
                                // objCurrSmartChart.
                                case "Pelralix Smart Charts":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Forex"); }
                                    var currencySmartChartsCall = objResearchList.Where(x => x.Notificationid == notification.Notificationid).ToList();
                                    if (currencySmartChartsCall != null)
                                    {
                                        objAdvancedResearchCall = currencySmartChartsCall.ToAdvancedResearchCall();
                                        if (objAdvancedResearchCall != null)
                                        {
                                            objCrossCurrency.Add(objAdvancedResearchCall);
                                            if (VolumeConnectProperties.CurrCrossCurrency) { AddTodayTOP3Row(objAdvancedResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(objAdvancedResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(objAdvancedResearchCall);
                                        }
                                    }
                                    break;

                                // Multi-row Forex service. All rows with the id form one call in
                                // objOptionStrategy, and CurrOptionsStrategy gates its TOP3 row.
                                case "Currency Options":
                                    if (ResearchNotificationReceived != null) { ResearchNotificationReceived(serviceName, "Forex"); }
                                    var optionsCurrencyCall = objResearchList.Where(x => x.Notificationid == notification.Notificationid).ToList();
                                    if (optionsCurrencyCall != null)
                                    {
                                        objAdvancedResearchCall = optionsCurrencyCall.ToAdvancedResearchCall();
                                        if (objAdvancedResearchCall != null)
                                        {
                                            objOptionStrategy.Add(objAdvancedResearchCall);
                                            if (VolumeConnectProperties.CurrOptionsStrategy) { AddTodayTOP3Row(objAdvancedResearchCall); }
                                            else if (VolumeConnectProperties.MWScrip) MWSendRequest(objAdvancedResearchCall);
                                            else if (VolumeConnectProperties.ReportScrip) ReportSendRequest(objAdvancedResearchCall);
                                        }
                                    }
                                    break;
                                // An unmatched entry still counts toward the total. If it is the
                                // last entry, the step below still calls AddResearchT2Data with
                                // its scrip and id.
                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the message and stack trace under GeneralEvents.Reference. Anything
                        // this entry had already done, such as adding a call to its collection or
                        // raising the event, stays in effect.
                        Logger.Logger.LogError(GeneralEvents.Reference, null, string.Concat("ResearchMaster.AddResearch notification : ", ex.Message, " ", ex.StackTrace));
                        // Skips the last-entry check below. If the final entry throws, neither
                        // AddResearchT2Data nor AddResearchT3Data runs for this batch.
                        continue;
                    }

                    // True only on the pass where counter reaches the distinct total, which is the
                    // last entry; Count runs the distinct query again each time. For example,
                    // three entries give counts 1, 2 and 3, and only the third pass enters. Only
                    // the last entry's service decides between T2 and T3, and an empty batch never
                    // gets here.
                    if (counter == uniqueNotifications.Count())
                    {
                        // This compares the trimmed service name, the same one matched by the
                        // switch above.
                        if (serviceName == "Nifty Futures")
                        {
                            // Uses the advanced call that the Nifty Futures case built on this
                            // same pass. When that conversion returned null, nothing is sent.
                            if (objAdvancedResearchCall != null)
                                AddResearchT3Data(objAdvancedResearchCall);
                        }
                        else
                        {
                            // Sends only the last entry's scrip and id, once per batch, whatever
                            // services the earlier entries had.
                            AddResearchT2Data(notification.ScripId, notification.Notificationid);
                        }
                    }
                }

                // Runs after the loop for every batch, even an empty one or one whose entries all
                // failed. IsSyncRequestSend lets only the first delta batch that reaches here send
                // the request.
                if (isDeltaDownload && !IsSyncRequestSend)
                {
                    // The flag is set before sending, so if the request throws, the flag stays set
                    // and no later delta batch sends it. The outer handler logs the throw.
                    IsSyncRequestSend = true;
                    //// Send research Save Pref Sync Request.
                    ServerManager.OrderManager.GetResearchSaveSyncRequest(GeneralEvents.Reference, TradeRequestTranCode.ResearchSaveSynAlert);
                }
            }
            catch (Exception ex)
            {
                // Logs under the same reference with a distinct prefix. Entries filed before the
                // failure stay in their collections, and later entries of the batch are not
                // processed.
                Logger.Logger.LogError(GeneralEvents.Reference, null, string.Concat("ResearchMaster.AddResearch : ", ex.Message, " ", ex.StackTrace));
            }
        }
    }
}
