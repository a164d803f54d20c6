/*
 * Checks whether an incoming item already sits in the static per-exchange stores of this partial
 * class, and answers true only when an equal item is found. The news check picks the item's
 * concrete type from its event code, then picks the store from its MapType. It flattens that
 * store's grouped values and scans them for an element that matches field by field. The earnings
 * check does the same over the earnings stores. Both methods log any exception and return false,
 * so callers get "not present" rather than an error.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public static partial class HeckylDataStore
    {

        /// <summary>
        /// Returns true only when the store for the item's MapType already holds an element of the
        /// same concrete type whose listed fields all equal the item's fields under ==. An unknown
        /// event code, an unknown MapType or an exception gives false.
        /// </summary>
        public static bool ContainsInDicNewsData(NewsDataStore newsDataStore)
        {
            try
            {
                // The numeric event code decides which subtype the item is treated as, and so
                // which fields the match compares.
                var nType = (Constants.HeckylConditionCode)newsDataStore.NewsEventCode;
                switch (nType)
                {
                    case Constants.HeckylConditionCode.News:
                        // The "as" cast yields null if the object is not a News. The filter below
                        // reads newsNew for each News element it checks.
                        var newsNew = newsDataStore as News;
                        switch (newsDataStore.MapType)
                        {
                            case Constants.ServerType_NSE:
                                // The store is flattened across all keys, so the key the item
                                // would be filed under plays no part. This is a linear scan over
                                // every stored element, and the result is true for one match or
                                // many.
                                if (NCDicNewsData.SelectMany(kvp => kvp.Value).OfType<News>().Where(e => e.NewsID == newsNew.NewsID && newsNew.HeadLine == e.HeadLine && e.ExchAnnDate == newsNew.ExchAnnDate && e.CATEGORY == newsNew.CATEGORY && e.CORP_IND == newsNew.CORP_IND && e.ACTIONS == newsNew.ACTIONS).ToList().Count == 0)                                
                                    return false;
                                return true;
                            case Constants.ServerType_BSE:
                                if (BCDicNewsData.SelectMany(kvp => kvp.Value).OfType<News>().Where(e => e.NewsID == newsNew.NewsID && newsNew.HeadLine == e.HeadLine && e.ExchAnnDate == newsNew.ExchAnnDate && e.CATEGORY == newsNew.CATEGORY && e.CORP_IND == newsNew.CORP_IND && e.ACTIONS == newsNew.ACTIONS).ToList().Count == 0)                                
                                    return false;
                                return true;
                        }
                        // Reached only when MapType is neither the NSE nor the BSE constant.
                        // Control then falls to the final return false.
                        break;
                    case Constants.HeckylConditionCode.Events:
                    case Constants.HeckylConditionCode.Upgrade:
                    case Constants.HeckylConditionCode.Downgrade:
                    case Constants.HeckylConditionCode.StakeBuySell:
                    case Constants.HeckylConditionCode.FundActivity:
                        // All five of these codes share the OtherNews field set. The match below
                        // tells them apart by comparing OP_NewsCode with this item's event code.
                        var newsOther = newsDataStore as OtherNews;
                        switch (newsDataStore.MapType)
                        {
                            case Constants.ServerType_NSE:
                                // Unlike the plain News match, this also requires OP_NewsCode to
                                // equal the incoming event code and TIME_STAMP to be equal. For
                                // example, an Upgrade item is not matched by a stored Downgrade
                                // item even when every other field is the same.
                                if (NCDicNewsData.SelectMany(kvp => kvp.Value).OfType<OtherNews>().Where(e => e.OP_NewsCode == (int)newsDataStore.NewsEventCode && e.NewsID == newsOther.NewsID && e.HeadLine == newsOther.HeadLine && e.ExchAnnDate == newsOther.ExchAnnDate && e.CATEGORY == newsOther.CATEGORY && e.CORP_IND == newsOther.CORP_IND && e.ACTIONS == newsOther.ACTIONS && e.TIME_STAMP == newsOther.TIME_STAMP).ToList().Count == 0)
                                    return false;
                                return true;
                            case Constants.ServerType_BSE:
                                if (BCDicNewsData.SelectMany(kvp => kvp.Value).OfType<OtherNews>().Where(e => e.OP_NewsCode == (int)newsDataStore.NewsEventCode && e.NewsID == newsOther.NewsID && e.HeadLine == newsOther.HeadLine && e.ExchAnnDate == newsOther.ExchAnnDate && e.CATEGORY == newsOther.CATEGORY && e.CORP_IND == newsOther.CORP_IND && e.ACTIONS == newsOther.ACTIONS && e.TIME_STAMP == newsOther.TIME_STAMP).ToList().Count == 0)
                                    return false;
                                return true;
                        }
                        break;
                    case Constants.HeckylConditionCode.BulkDelas:
                        // Bulk deals have no headline or news ID. Identity rests on the trade
                        // details instead: client, security, time, date, quantity, price, side and
                        // codes.
                        var bulkDeal = newsDataStore as BulkDeal;
                        switch (newsDataStore.MapType)
                        {
                            case Constants.ServerType_NSE:
                                // Stored BulkDeal elements match only if all ten listed fields are
                                // equal. A deal that differs only in Price, for instance, is
                                // counted as new.
                                if (NCDicNewsData.SelectMany(kvp => kvp.Value).OfType<BulkDeal>().Where(e => e.OP_NewsCode == bulkDeal.OP_NewsCode && e.ClientName == bulkDeal.ClientName && e.Security_Name == bulkDeal.Security_Name && e.OP_TIME == bulkDeal.OP_TIME && e.OP_Date == bulkDeal.OP_Date && e.QtyTraded == bulkDeal.QtyTraded && e.Price == bulkDeal.Price && e.Side == bulkDeal.Side && e.ClientCode == bulkDeal.ClientCode && e.ScripCode == bulkDeal.ScripCode).ToList().Count == 0)
                                    return false;
                                return true;
                            case Constants.ServerType_BSE:
                                if (BCDicNewsData.SelectMany(kvp => kvp.Value).OfType<BulkDeal>().Where(e => e.OP_NewsCode == bulkDeal.OP_NewsCode && e.ClientName == bulkDeal.ClientName && e.Security_Name == bulkDeal.Security_Name && e.OP_TIME == bulkDeal.OP_TIME && e.OP_Date == bulkDeal.OP_Date && e.QtyTraded == bulkDeal.QtyTraded && e.Price == bulkDeal.Price && e.Side == bulkDeal.Side && e.ClientCode == bulkDeal.ClientCode && e.ScripCode == bulkDeal.ScripCode).ToList().Count == 0)
                                    return false;
                                return true;
                        }
                        break;
                    case Constants.HeckylConditionCode.BrokerReport:
                        // Broker reports are matched on their recommendation data, namely broker,
                        // fund manager company, target price, CMP, recommendation and time
                        // horizon, together with headline, date and security.
                        var brokerageRpt = newsDataStore as BrokerageRpt;
                        switch (newsDataStore.MapType)
                        {
                            case Constants.ServerType_NSE:
                                // Ten fields must all be equal. A revised TargetPrice on an
                                // otherwise identical report therefore returns false.
                                if (NCDicNewsData.SelectMany(kvp => kvp.Value).OfType<BrokerageRpt>().Where(e => e.OP_NewsCode == brokerageRpt.OP_NewsCode && brokerageRpt.HeadLine == e.HeadLine && e.OP_Date == brokerageRpt.OP_Date && e.Security_Name == brokerageRpt.Security_Name && e.FundMngrCompanyId == brokerageRpt.FundMngrCompanyId && e.BrokerRecoId == brokerageRpt.BrokerRecoId && e.TargetPrice == brokerageRpt.TargetPrice && e.CMP == brokerageRpt.CMP && e.Recommendation == brokerageRpt.Recommendation && e.TimeHorizon == brokerageRpt.TimeHorizon).ToList().Count == 0)
                                    return false;
                                return true;
                            case Constants.ServerType_BSE:
                                if (BCDicNewsData.SelectMany(kvp => kvp.Value).OfType<BrokerageRpt>().Where(e => e.OP_NewsCode == brokerageRpt.OP_NewsCode && brokerageRpt.HeadLine == e.HeadLine && e.OP_Date == brokerageRpt.OP_Date && e.Security_Name == brokerageRpt.Security_Name && e.FundMngrCompanyId == brokerageRpt.FundMngrCompanyId && e.BrokerRecoId == brokerageRpt.BrokerRecoId && e.TargetPrice == brokerageRpt.TargetPrice && e.CMP == brokerageRpt.CMP && e.Recommendation == brokerageRpt.Recommendation && e.TimeHorizon == brokerageRpt.TimeHorizon).ToList().Count == 0)
                                    return false;
                                return true;
                        }
                        break;
                    case Constants.HeckylConditionCode.CorporateAction:
                        // Corporate actions are matched on action code, security and script code,
                        // the ex, record and book-closure dates, the remarks and the ratio.
                        var corpActionData = newsDataStore as CorpActionData;
                        switch (newsDataStore.MapType)
                        {
                            case Constants.ServerType_NSE:
                                // Nine fields must all be equal. A change in any one date makes
                                // the item count as not yet stored.
                                if (NCDicNewsData.SelectMany(kvp => kvp.Value).OfType<CorpActionData>().Where(e => e.ActionCode == corpActionData.ActionCode && e.ExDate == corpActionData.ExDate && e.RecordDate == corpActionData.RecordDate && e.Security_Name == corpActionData.Security_Name && e.Remarks == corpActionData.Remarks && e.Script_Code == corpActionData.Script_Code && e.BookClosureStartDate == corpActionData.BookClosureStartDate && e.BookClosureEndDate == corpActionData.BookClosureEndDate && e.Ratio == corpActionData.Ratio).ToList().Count == 0)
                                    return false;
                                return true;
                            case Constants.ServerType_BSE:
                                if (BCDicNewsData.SelectMany(kvp => kvp.Value).OfType<CorpActionData>().Where(e => e.ActionCode == corpActionData.ActionCode && e.ExDate == corpActionData.ExDate && e.RecordDate == corpActionData.RecordDate && e.Security_Name == corpActionData.Security_Name && e.Remarks == corpActionData.Remarks && e.Script_Code == corpActionData.Script_Code && e.BookClosureStartDate == corpActionData.BookClosureStartDate && e.BookClosureEndDate == corpActionData.BookClosureEndDate && e.Ratio == corpActionData.Ratio).ToList().Count == 0)
                                    return false;
                                return true;
                        }
                        break;
                    // Any event code outside the listed cases is treated as not present.
                    default:
                        return false;
                }
            }
            catch(Exception ex)
            {
                // Exceptions from the cast, the scan or a null element are logged here and
                // reported as "not present".
                LogWriter.WriteLog(GeneralEvents.Reference, "Exception ==> ", ex.ToString());
                return false;
            }
            // Only reached through one of the inner breaks, that is, for a known event code with
            // an unrecognised MapType.
            return false;
        }

        /// <summary>
        /// The earnings version of the same lookup. It returns true only when the earnings store
        /// for the item's MapType holds an element equal on all sixteen listed fields, and false
        /// otherwise or on exception.
        /// </summary>
        public static bool ContainsInDicEarning(EarningData newsDataStore)
        {
            try
            {
                // Only the NSE and BSE MapType constants select a store. Any other value skips the
                // switch and returns false at the end.
                switch (newsDataStore.MapType)
                {
                    case Constants.ServerType_NSE:
                        {
                            // The store's values are collections. They are copied to lists,
                            // flattened and then scanned in full. The MapType test inside the
                            // filter is redundant with the switch, but it is harmless. IsUpdate is
                            // compared too, so an updated earnings record does not match its
                            // earlier version.
                            if (NCEarningsData.Values.ToList().SelectMany(kvp => kvp).ToList().Where(e => e.ScripName == newsDataStore.ScripName && e.MapType == newsDataStore.MapType && e.ScripCode == newsDataStore.ScripCode && e.FinalResultsCalendarDate == newsDataStore.FinalResultsCalendarDate && e.ResultPeriodCode == newsDataStore.ResultPeriodCode && e.FinancialYear == newsDataStore.FinancialYear && e.NoOfMonths == newsDataStore.NoOfMonths && e.IsboardMeetingDateConfirmed == newsDataStore.IsboardMeetingDateConfirmed && e.IsDividend == newsDataStore.IsDividend && e.IsBonus == newsDataStore.IsBonus && e.IsStockSplit == newsDataStore.IsStockSplit && e.IsTotalConcent == newsDataStore.IsTotalConcent && e.IsConsolidated == newsDataStore.IsConsolidated && e.Isstandalone == newsDataStore.Isstandalone && e.ResultType == newsDataStore.ResultType && e.IsUpdate == newsDataStore.IsUpdate).ToList().Count == 0)
                                return false;
                            return true;
                        }
                    case Constants.ServerType_BSE:
                        {
                            // This is the same sixteen-field comparison against the BSE earnings
                            // store. A stored record that differs only in FinancialYear or
                            // ResultPeriodCode, for example, leaves the result false.
                            if (BCEarningsData.Values.ToList().SelectMany(kvp => kvp).ToList().Where(e => e.ScripName == newsDataStore.ScripName && e.MapType == newsDataStore.MapType && e.ScripCode == newsDataStore.ScripCode && e.FinalResultsCalendarDate == newsDataStore.FinalResultsCalendarDate && e.ResultPeriodCode == newsDataStore.ResultPeriodCode && e.FinancialYear == newsDataStore.FinancialYear && e.NoOfMonths == newsDataStore.NoOfMonths && e.IsboardMeetingDateConfirmed == newsDataStore.IsboardMeetingDateConfirmed && e.IsDividend == newsDataStore.IsDividend && e.IsBonus == newsDataStore.IsBonus && e.IsStockSplit == newsDataStore.IsStockSplit && e.IsTotalConcent == newsDataStore.IsTotalConcent && e.IsConsolidated == newsDataStore.IsConsolidated && e.Isstandalone == newsDataStore.Isstandalone && e.ResultType == newsDataStore.ResultType && e.IsUpdate == newsDataStore.IsUpdate).ToList().Count == 0)
                                return false;
                            return true;
                        }
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog(GeneralEvents.Reference, "Exception ==> ", ex.ToString());
                return false;
            }
            // Reached when MapType matches neither constant, and the item is then treated as not
            // present.
            return false;
        }
    }
}
