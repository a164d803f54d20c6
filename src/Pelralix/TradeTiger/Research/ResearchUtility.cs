/*
 * Turns research recommendations from the server into display calls, pop-up items and order
 * drafts, and answers lookups about research product types. The static constructor fills two
 * shared collections once: lstProductGroup maps product codes to display names, and lstProductType
 * lists which product types belong to which source under the active Segregation flags.
 * CastResponseToSimpleCall and CastResponseToAdvancedCall format prices and derive flags from
 * response rows, the two Convert methods move data between the one-leg and multi-leg shapes, and
 * CastSimpleCallToResearchResponse turns display calls back into response rows. The pop-up and
 * order builders read a call's legs and pick an order price from the call status and the side, and
 * the feed-rights checks read each exchange's current feed status. Most conversion and builder
 * methods catch exceptions, log them through GlobalEvents.LogEvent and return null or what was
 * built so far, while the lookup methods do not catch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
    public static partial class ResearchUtility
    {

        /// <summary>
        /// Keys are product codes and values are display names. Only the static constructor fills
        /// it, but GetProductTypes hands out this same instance. The lookups differ in how they
        /// treat case: GetproductType uses the dictionary's own key match, which for a Dictionary
        /// created without a comparer is ordinal and case-sensitive, while GetproductTypeCode and
        /// GetproductTypeName walk the entries and compare with ToUpper.
        /// </summary>
        private static Dictionary<string, string> lstProductGroup = new Dictionary<string, string>();
        /// <summary>
        /// Public and mutable, so any caller can add or remove entries. GetProductTypebySource and
        /// GetSourcebyProductType read whatever it holds when they enumerate it. Each entry pairs a
        /// source with a product display name, and the same product may appear under more than one
        /// source.
        /// </summary>
        public static List<ResearchProductType> lstProductType = new List<ResearchProductType>();

        /// <summary>
        /// Fills the code-to-name map and the visible product list once, when the class is first
        /// used. A duplicate code would make Dictionary.Add throw and leave the type unusable.
        /// </summary>
        static ResearchUtility()
        {
            // Each line pairs a constant whose name ends in Code with the matching display-name
            // constant. DeliverySeries, HotChocolates, SmartTradesIdeas, StockIdeas and MID are
            // added here but never put into lstProductType below, so GetSourcebyProductType
            // returns null for them whichever flag is set.
            lstProductGroup.Add(ResearchUtility.ResDeliverySeriesCode, ResearchUtility.ResDeliverySeries);
            lstProductGroup.Add(ResearchUtility.ResHotChocolatesCode, ResearchUtility.ResHotChocolates);
            lstProductGroup.Add(ResearchUtility.ResSmartTrade250Code, ResearchUtility.ResSmartTrade250);
            lstProductGroup.Add(ResearchUtility.ResSmartTrade500Code, ResearchUtility.ResSmartTrade500);
            lstProductGroup.Add(ResearchUtility.ResSmartTradeMegaCode, ResearchUtility.ResSmartTradeMega);
            lstProductGroup.Add(ResearchUtility.ResSmartTradesIdeasCode, ResearchUtility.ResSmartTradesIdeas);
            lstProductGroup.Add(ResearchUtility.ResStockIdeasCode, ResearchUtility.ResStockIdeas);
            lstProductGroup.Add(ResearchUtility.ResBTSTCode, ResearchUtility.ResBTST);
            lstProductGroup.Add(ResearchUtility.ResIntradayCode, ResearchUtility.ResIntraday);
            lstProductGroup.Add(ResearchUtility.ResMomentumCode, ResearchUtility.ResMomentum);
            lstProductGroup.Add(ResearchUtility.ResPositionalCode, ResearchUtility.ResPositional);
            lstProductGroup.Add(ResearchUtility.ResNiftyDerivativesCode, ResearchUtility.ResNiftyDerivatives);
            lstProductGroup.Add(ResearchUtility.ResNiftyDerivativeStrategyCode, ResearchUtility.ResNiftyDerivativeStrategy);
            lstProductGroup.Add(ResearchUtility.ResInterCommSpreadCode, ResearchUtility.ResInterCommSpread);
            lstProductGroup.Add(ResearchUtility.ResNiftyPairTradingCode, ResearchUtility.ResNiftyPairTrading);
            lstProductGroup.Add(ResearchUtility.ResMIDCode, ResearchUtility.ResMID);
            lstProductGroup.Add(ResearchUtility.ResDTCCode, ResearchUtility.ResDTC);
            lstProductGroup.Add(ResearchUtility.ResDerIdeaCode, ResearchUtility.ResDerivativeIdea);
            lstProductGroup.Add(ResearchUtility.ResAlphaDeliveryCode, ResearchUtility.ResAlphaDelivery);
            lstProductGroup.Add(ResearchUtility.ResCurrPositionalCode, ResearchUtility.ResCurrPositional);
            lstProductGroup.Add(ResearchUtility.ResDirectionalCode, ResearchUtility.ResDirectional);
            lstProductGroup.Add(ResearchUtility.ResSpecialResearchCode, ResearchUtility.ResSpecialResearch);
            lstProductGroup.Add(ResearchUtility.ResCrossCurrencyCode, ResearchUtility.ResCrossCurrency);
            lstProductGroup.Add(ResearchUtility.ResOptionsCode, ResearchUtility.ResOptions);
            lstProductGroup.Add(ResearchUtility.ResOptionsStrategyCode, ResearchUtility.ResOptionsStrategy);
            lstProductGroup.Add(ResearchUtility.ResPremiumTechnicalViewCode, ResearchUtility.ResPremiumTechnicalView);

            // The Segregation flags are read only here; later changes to them do not rebuild the
            // list. "All" wins over equity, and equity wins over commodity. With no flag set, the
            // list stays empty and source lookups return nothing.
            ResearchUtility.lstProductType.Clear();
            if (Segregation.IsAllResearchEnabled)
            {
                // In this branch Intraday is added first under NewIdeas and again under FC further
                // down. GetSourcebyProductType(ResIntraday) therefore returns Sources.NewIdeas,
                // and GetProductTypebySource(Sources.FC) still lists Intraday.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.NewIdeas,
                    ProductType = ResIntraday,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResNiftyDerivatives,
                    IsUiVisible = true
                });
                // Entries with IsUiVisible false are still returned by source and product lookups.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResNiftyDerivativeStrategy,
                    IsUiVisible = false
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResNiftyPairTrading,
                    IsUiVisible = false
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResDerivativeIdea,
                    IsUiVisible = true
                });
                // AlphaDelivery sits under FC here, while the equity branch puts it under NewIdeas
                // and gives FC no AlphaDelivery entry. The source returned for it therefore
                // depends on which flag is set.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResAlphaDelivery,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResIntraday,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResMomentum,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResPositional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResSmartTrade250,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResSmartTrade500,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResPremiumTechnicalView,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResSmartTradeMega,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResBTST,
                    IsUiVisible = true
                });
                // The currency source is filled the same way in this branch and in the equity
                // branch: four visible entries followed by the two hidden options entries.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResCurrPositional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResDirectional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResSpecialResearch,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResCrossCurrency,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResOptions,
                    IsUiVisible = false
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResOptionsStrategy,
                    IsUiVisible = false
                });
                // Commodity entries exist only in this branch and the commodity-only branch. With
                // just the equity flag set, GetProductTypebySource(Sources.Commodity) yields
                // nothing.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Commodity,
                    ProductType = ResDTC,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Commodity,
                    ProductType = ResInterCommSpread,
                    IsUiVisible = false
                });
            }
            else if (Segregation.IsResearchEquityEnabled)
            {
                // The equity list starts NewIdeas with AlphaDelivery rather than Intraday, so here
                // Intraday appears only under FC and GetSourcebyProductType(ResIntraday) returns
                // Sources.FC.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.NewIdeas,
                    ProductType = ResAlphaDelivery,
                    IsUiVisible = true
                });
                // The four derivatives entries match the all-research branch, including the two
                // hidden ones.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResNiftyDerivatives,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResNiftyDerivativeStrategy,
                    IsUiVisible = false
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResNiftyPairTrading,
                    IsUiVisible = false
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Derivatives,
                    ProductType = ResDerivativeIdea,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResIntraday,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResMomentum,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResPositional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResSmartTrade250,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResSmartTrade500,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResPremiumTechnicalView,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResSmartTradeMega,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResBTST,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResCurrPositional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResDirectional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResSpecialResearch,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResCrossCurrency,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResOptions,
                    IsUiVisible = false
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Currency,
                    ProductType = ResOptionsStrategy,
                    IsUiVisible = false
                });
            }
            else if (Segregation.IsResearchCommEnabled)
            {
                // The commodity-only list has five entries: Intraday under NewIdeas, Momentum and
                // Positional under FC, and the two Commodity products. No derivatives or currency
                // source is listed, so GetProductTypebySource returns nothing for those sources
                // under this flag.
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.NewIdeas,
                    ProductType = ResIntraday,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResMomentum,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.FC,
                    ProductType = ResPositional,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Commodity,
                    ProductType = ResDTC,
                    IsUiVisible = true
                });
                lstProductType.Add(new ResearchProductType()
                {
                    Source = Sources.Commodity,
                    ProductType = ResInterCommSpread,
                    IsUiVisible = false
                });
            }
        }

        /// <summary>
        /// Wraps a single-leg call as an advanced call with exactly one leg. Any exception,
        /// including a null input, is logged and null is returned.
        /// </summary>
        public static AdvancedResearchCall ConvertSimpleToAdvancedCall(SimpleResearchCall resCall)
        {
            try
            {
                // The names do not line up one to one between the two shapes. The simple call's
                // InstrumentType becomes the advanced ProductType, its ProductType becomes
                // ResearchType, and its CallType becomes AdvancedCallType.
                // ConvertAdvancedToSimpleCall uses the reverse pairs, so these fields survive a
                // round trip. A null resCall throws on the first read, and the catch returns null.
                AdvancedResearchCall convertedCall = new AdvancedResearchCall()
                {
                    ResearchCode = resCall.CallCode,
                    OverAllCallStatus = resCall.OverAllCallStatus,
                    ProductType = resCall.InstrumentType,
                    IsMultiLeg = resCall.IsMultiLeg,
                    IsFutureContractExists = resCall.IsFutureContractExists,
                    PublishedDate = resCall.PublishedDate,
                    ResearchType = resCall.ProductType,
                    InstrumentName = resCall.InstrumentName,
                    SourceName = resCall.SourceName,
                    OverAllRemarks = resCall.OverAllRemarks,
                    RecommendedSource = resCall.RecommendedSource,
                    TimeFrame = resCall.TimeFrame,
                    AdvancedCallType = resCall.CallType,
                    MaxMessageTime = resCall.MaxMessageTime
                };

                // The single leg takes every price and timing field of the simple call.
                // OrderProductType becomes the leg ProductType and LegInstrumentType becomes the
                // leg InstrumentType. This method does not set leg fields it does not name, such
                // as DaysWatch, ValidityDateTime, PriceMoveInfo and EntryReferenceImage. It also
                // does not set the call-level PublishedTime; only the leg gets PublishedTime.
                ResearchCallBaseData callBaseData = new ResearchCallBaseData()
                {
                    ReccoPrice = resCall.ReccoPrice,
                    EntryPrice = resCall.EntryPrice,
                    EntryPriceMin = resCall.EntryPriceMin,
                    EntryPriceMax = resCall.EntryPriceMax,
                    Segment = resCall.Segment,
                    CallStatus = resCall.CallStatus,
                    ExitPrice = resCall.ExitPrice,
                    Exchange = resCall.Exchange,
                    InstrumentType = resCall.LegInstrumentType,
                    BuySell = resCall.BuySell,
                    ProductType = resCall.OrderProductType,
                    Quantity = resCall.Quantity,
                    FuturePrice = resCall.FuturePrice,
                    XremeText = resCall.XremeText,
                    CallRecommendTime = resCall.CallRecommendTime,
                    BenchMarkPrice = resCall.BenchMarkPrice,
                    RsBenchMarkPrice = resCall.RsBenchMarkPrice,
                    ScripCode = resCall.ScripCode,
                    ScripToken = resCall.ScripToken,
                    StopLoss1 = resCall.StopLoss1,
                    StopLoss2 = resCall.StopLoss2,
                    BreakOutPrice = resCall.BreakOutPrice,
                    BreakOutPercentage = resCall.BreakOutPercentage,
                    TargetPrice1 = resCall.TargetPrice1,
                    TargetPrice2 = resCall.TargetPrice2,
                    CallEndTime = resCall.CallEndTime,
                    PublishedTime = resCall.PublishedTime,
                    MessageTime = resCall.MessageTime,
                    CurrentTrendValue = resCall.CurrentTrendValue,
                    TargetRsReached = resCall.TargetRsReached,
                    CMP = resCall.CMP,
                    TrendSpottedRationale = resCall.TrendSpottedRationale
                };

                // A new list is made for every conversion, so the result never shares a leg list
                // with another call.
                convertedCall.lstAdvanceResearchLegs = new List<ResearchCallBaseData>();
                convertedCall.lstAdvanceResearchLegs.Add(callBaseData);

                return convertedCall;
            }
            catch (Exception ex)
            {
                // Every catch in this class that logs a formatted message uses this pattern of
                // method name, exception message and stack trace. None of the catches rethrows, so
                // the caller sees only the null result.
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - ConvertSimpleToAdvancedCall", ex.Message, ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Takes only the first leg; any further legs are dropped. Returns null for a null or empty
        /// leg list or on any exception.
        /// </summary>
        public static SimpleResearchCall ConvertAdvancedToSimpleCall(AdvancedResearchCall resCall)
        {
            try
            {
                // This reverses the header mapping of ConvertSimpleToAdvancedCall: ResearchCode
                // goes to CallCode, ProductType to InstrumentType, ResearchType to ProductType and
                // AdvancedCallType to CallType. The advanced call's own PublishedTime is not
                // copied, so the simple call's PublishedTime comes from the first leg below.
                var simpleCall = new SimpleResearchCall()
                {
                    CallCode = resCall.ResearchCode,
                    OverAllCallStatus = resCall.OverAllCallStatus,
                    InstrumentType = resCall.ProductType,
                    IsMultiLeg = resCall.IsMultiLeg,
                    IsFutureContractExists = resCall.IsFutureContractExists,
                    PublishedDate = resCall.PublishedDate,
                    ProductType = resCall.ResearchType,
                    InstrumentName = resCall.InstrumentName,
                    SourceName = resCall.SourceName,
                    OverAllRemarks = resCall.OverAllRemarks,
                    RecommendedSource = resCall.RecommendedSource,
                    TimeFrame = resCall.TimeFrame,
                    CallType = resCall.AdvancedCallType,
                    MaxMessageTime = resCall.MaxMessageTime
                };

                if (resCall.lstAdvanceResearchLegs != null)
                {
                    if (resCall.lstAdvanceResearchLegs.Count > 0)
                    {
                        // For a List, ElementAt(0) is the item at index 0, which is the first leg
                        // in insertion order. For a call built by CastResponseToAdvancedCall, that
                        // is the leg from the first response row whose leg building did not throw.
                        var callbasedata = resCall.lstAdvanceResearchLegs.ElementAt(0);

                        simpleCall.ReccoPrice = callbasedata.ReccoPrice;
                        simpleCall.EntryPrice = callbasedata.EntryPrice;
                        simpleCall.EntryPriceMin = callbasedata.EntryPriceMin;
                        simpleCall.EntryPriceMax = callbasedata.EntryPriceMax;
                        simpleCall.Segment = callbasedata.Segment;
                        simpleCall.CallStatus = callbasedata.CallStatus;
                        simpleCall.ExitPrice = callbasedata.ExitPrice;
                        simpleCall.Exchange = callbasedata.Exchange;
                        // The leg's InstrumentType fills LegInstrumentType, and below it the leg's
                        // ProductType fills OrderProductType. This is the reverse of
                        // ConvertSimpleToAdvancedCall.
                        simpleCall.LegInstrumentType = callbasedata.InstrumentType;
                        simpleCall.BuySell = callbasedata.BuySell;
                        simpleCall.OrderProductType = callbasedata.ProductType;
                        simpleCall.Quantity = callbasedata.Quantity;
                        simpleCall.FuturePrice = callbasedata.FuturePrice;
                        simpleCall.XremeText = callbasedata.XremeText;
                        simpleCall.CallRecommendTime = callbasedata.CallRecommendTime;
                        simpleCall.BenchMarkPrice = callbasedata.BenchMarkPrice;
                        simpleCall.RsBenchMarkPrice = callbasedata.RsBenchMarkPrice;
                        simpleCall.ScripCode = callbasedata.ScripCode;
                        simpleCall.ScripToken = callbasedata.ScripToken;
                        simpleCall.StopLoss1 = callbasedata.StopLoss1;
                        simpleCall.StopLoss2 = callbasedata.StopLoss2;
                        simpleCall.BreakOutPrice = callbasedata.BreakOutPrice;
                        simpleCall.BreakOutPercentage = callbasedata.BreakOutPercentage;
                        simpleCall.TargetPrice1 = callbasedata.TargetPrice1;
                        simpleCall.TargetPrice2 = callbasedata.TargetPrice2;
                        simpleCall.CallEndTime = callbasedata.CallEndTime;
                        simpleCall.PublishedTime = callbasedata.PublishedTime;
                        simpleCall.MessageTime = callbasedata.MessageTime;
                        simpleCall.CurrentTrendValue = callbasedata.CurrentTrendValue;
                        simpleCall.TargetRsReached = callbasedata.TargetRsReached;
                        simpleCall.CMP = callbasedata.CMP;
                        simpleCall.TrendSpottedRationale = callbasedata.TrendSpottedRationale;
                    }
                    else
                        return null;
                }
                else
                    return null;

                // Reached only when a first leg was copied. Every other path above returns null or
                // throws into the catch.
                return simpleCall;
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - ConvertAdvancedToSimpleCall", ex.Message, ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Matching ignores case through ToUpper. A null source throws. The result is lazy, so it
        /// reflects lstProductType at the time it is enumerated.
        /// </summary>
        public static IEnumerable<string> GetProductTypebySource(string source)
        {
            // ToUpper uses the current culture. An entry whose Source is null throws while the
            // query is being enumerated, not when this method returns.
            return lstProductType.Where(i => (i.Source.ToUpper() == source.ToUpper())).Select(i => i.ProductType);
        }

        /// <summary>
        /// Returns the first matching source, or null if none. Intraday is listed under more than
        /// one source, so only the first entry in list order is returned.
        /// </summary>
        public static string GetSourcebyProductType(string productType)
        {
            // Because FirstOrDefault stops at the first match, list order decides the answer. An
            // entry with a null ProductType throws only if it comes before a match.
            return lstProductType.Where(i => (i.ProductType.ToUpper() == productType.ToUpper())).Select(i => i.Source).FirstOrDefault();
        }

        /// <summary>
        /// Maps a product code to its display name. Unknown codes pass through unchanged, so the
        /// caller always gets a non-null string for a non-null code. A null key throws.
        /// </summary>
        public static string GetproductType(string spId)
        {
            // The key match is the dictionary's default, which is ordinal and case-sensitive,
            // unlike the ToUpper loops of GetproductTypeCode and GetproductTypeName. Example: if a
            // code is stored in upper case, the same code typed in lower case misses here and
            // comes back exactly as typed.
            if (lstProductGroup.ContainsKey(spId))
                return lstProductGroup[spId];

            return spId;
        }

        /// <summary>
        /// Returns the shared dictionary itself; changes made by a caller affect every later
        /// lookup.
        /// </summary>
        public static Dictionary<string, string> GetProductTypes()
        {
            return lstProductGroup;
        }

        /// <summary>
        /// Linear search ignoring case; returns empty when no key matches. A null code throws.
        /// </summary>
        public static string GetproductTypeCode(string code)
        {
            // Enumeration follows the dictionary's own order, so if two keys differed only by
            // case, the one met first would win.
            foreach (var item in lstProductGroup)
            {
                if (item.Key.ToUpper() == code.ToUpper())
                    return item.Value;
            }
            // A miss gives empty here rather than the input, which is where this differs from
            // GetproductType passing unknown codes through.
            return string.Empty;
        }

        /// <summary>
        /// Same lookup as GetproductTypeCode: the name for a matching code, else empty.
        /// </summary>
        public static string GetproductTypeName(string productType)
        {
            string productTypeName = string.Empty;
            foreach (var item in lstProductGroup)
            {
                if (productType.ToUpper() == item.Key.ToUpper())
                {
                    productTypeName = item.Value;
                    // The break keeps the first match, so for the same input this returns what
                    // GetproductTypeCode returns.
                    break;
                }
            }
            return productTypeName;
        }

        /// <summary>
        /// Feed rights count as granted when the exchange's status is Pending or Active. Unlisted
        /// exchange codes give false. The switch is ordinal and case-sensitive.
        /// </summary>
        public static bool CheckFeedRights(string exchnage)
        {
            bool result = false;
            // A C# switch on a string compares ordinally. A null exchnage matches no case, falls
            // to default and gives false.
            switch (exchnage)
            {
                // NSECASH, NC and NSE are aliases that all read the NSE cash feed status.
                case Constants.NSECASH:
                case Constants.NC:
                case Constants.NSE:
                    // Either branch ends the method with the condition's own value: true through
                    // break and the final return, or false through the early return. Every case
                    // below has the same shape, so each group just reports whether its feed status
                    // is Pending or Active.
                    if (Feeds.NseFeedDataRights == Constants.TradeStatus.Pending || Feeds.NseFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // The three BSE cash aliases read BseFeedDataRights.
                case Constants.BSECASH:
                case Constants.BC:
                case Constants.BSE:
                    if (Feeds.BseFeedDataRights == Constants.TradeStatus.Pending || Feeds.BseFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // Only two codes map to BSE derivatives. Any other spelling goes to default and
                // returns false.
                case Constants.BSEFO:
                case Constants.BF:
                    if (Feeds.BseFoFeedDataRights == Constants.TradeStatus.Pending || Feeds.BseFoFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                case Constants.NSEFO:
                case Constants.NF:
                    if (Feeds.NseFoFeedDataRights == Constants.TradeStatus.Pending || Feeds.NseFoFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // MCXSX shares the MCX feed status with MCX and MX.
                case Constants.MCX:
                case Constants.MX:
                case Constants.MCXSX:
                    if (Feeds.McxFeedDataRights == Constants.TradeStatus.Pending || Feeds.McxFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // NCDEXSPOT is checked against the same NCDEX feed status as NCDEX and NX.
                case Constants.NCDEX:
                case Constants.NX:
                case Constants.NCDEXSPOT:
                    if (Feeds.NcdexFeedDataRights == Constants.TradeStatus.Pending || Feeds.NcdexFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // RN and NSECDX, two of the four codes that IsDollarExchange treats as
                // dollar-priced, share this status with NSECURRENCY.
                case Constants.RN:
                case Constants.NSECDX:
                case Constants.NSECURRENCY:
                    if (Feeds.NseCurrencyFeedDataRights == Constants.TradeStatus.Pending || Feeds.NseCurrencyFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // BN and BSECDX, the other two dollar-priced codes, read the BSE currency feed
                // status.
                case Constants.BN:
                case Constants.BSECDX:
                    if (Feeds.BseCurrencyFeedDataRights == Constants.TradeStatus.Pending || Feeds.BseCurrencyFeedDataRights == Constants.TradeStatus.Active)
                        result = true;
                    else
                        return false;
                    break;

                // Covers null and any code not listed above, whatever that exchange's feed status
                // is.
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Formats a numeric string with the current culture's currency pattern. Non-numeric text
        /// is returned trimmed and unchanged. A null price throws on Trim.
        /// </summary>
        private static string GetCurrency(string price)
        {
            double priceValue;
            // Double.TryParse and Convert.ToDecimal both use the current culture, so a parsed
            // value is formatted back with the same separators. An empty or whitespace-only price
            // fails the parse and comes back as an empty string. A value whose string form uses
            // exponent notation, such as 1E-05, is rejected by Convert.ToDecimal and throws, and
            // then the calling method's catch applies.
            if (Double.TryParse(price.Trim(), out priceValue))
            {
                // The double is converted through its string form to decimal before formatting.
                return string.Format("{0:c}", Convert.ToDecimal(priceValue.ToString()));
            }
            else
                return price.Trim();
        }

        /// <summary>
        /// Same as GetCurrency, but with a literal "$ " prefix and fixed two decimals. Example:
        /// "12.5" gives "$ 12.50".
        /// </summary>
        private static string GetDollar(string price)
        {
            double priceValue;
            if (Double.TryParse(price.Trim(), out priceValue))
            {
                // The f2 specifier rounds to two places and uses the current culture's decimal
                // separator; the dollar sign and the space are literal text. Text that does not
                // parse, such as an already formatted "$ 12.50", is returned trimmed and gets no
                // second prefix.
                return string.Format("$ {0:f2}", Convert.ToDecimal(priceValue.ToString()));
            }
            else
                return price.Trim();
        }

        /// <summary>
        /// These four codes are the currency-derivative exchanges whose prices are shown in
        /// dollars. A null code is never a dollar exchange.
        /// </summary>
        private static bool IsDollarExchange(string exchangeCode)
        {
            // The comparisons are ordinal and case-sensitive, so a lower-case spelling of one of
            // these codes is not treated as dollar-priced.
            return exchangeCode != null &&
                (exchangeCode == Constants.RN || exchangeCode == Constants.NSECDX || exchangeCode == Constants.BN || exchangeCode == Constants.BSECDX);
        }

        /// <summary>
        /// Builds one call from all response rows. The first row supplies the call-level fields and
        /// every row becomes a leg. Returns null for a null or empty list, when no leg could be
        /// built, or on any exception.
        /// </summary>
        public static AdvancedResearchCall CastResponseToAdvancedCall(List<ResearchResponse> objResResponseList)
        {
            try
            {
                if (objResResponseList != null)
                {
                    if (objResResponseList.Count > 0)
                    {
                        // Only the first row supplies call-level fields, and the call-level values
                        // on later rows are ignored. The MaxMessageTime set here is replaced after
                        // the loop by the largest leg message time. The loop's multi-leg result
                        // goes only into AdvancedCallType, and IsMultiLeg on the call keeps this
                        // false.
                        var objResCall = new AdvancedResearchCall()
                        {
                            OverAllCallStatus = objResResponseList[0].OverAllCallStatus,
                            ProductType = objResResponseList[0].InstrumentType,
                            ResearchCode = objResResponseList[0].CallCode,
                            PublishedDate = objResResponseList[0].PublishedDate,
                            ResearchType = Pelralix.TradeTiger.Global.ResearchUtility.GetproductType(objResResponseList[0].ProductType),
                            SourceName = objResResponseList[0].SourceName,
                            OverAllRemarks = objResResponseList[0].OverAllRemarks,
                            RecommendedSource = objResResponseList[0].RecommendedSource,
                            TimeFrame = objResResponseList[0].TimeFrame,
                            MaxMessageTime = objResResponseList[0].MessageTime,
                            IsMultiLeg = false,
                            InstrumentName = objResResponseList[0].InstrumentName,
                            PublishedTime = objResResponseList[0].PublishedTime
                        };

                        // Set once an Options leg is seen and never cleared, so a single Options
                        // leg among many makes the whole call ADVANCED.
                        bool isMultiLeg = false;
                        objResCall.lstAdvanceResearchLegs = new List<ResearchCallBaseData>();
                        // A failure while building one leg is logged and only that leg is skipped,
                        // so the returned call can have fewer legs than there were rows.
                        foreach (var resData in objResResponseList)
                        {
                            try
                            {
                                var callLegData = new ResearchCallBaseData();

                                callLegData.Segment = resData.Segment;
                                callLegData.CallStatus = resData.CallStatus;
                                // The row carries an exchange code, and the leg stores whatever
                                // StringUtilites.GetExchangeFromCode returns for it.
                                // CastSimpleCallToResearchResponse maps it back with
                                // GetExchangeCode.
                                callLegData.Exchange = StringUtilites.GetExchangeFromCode(resData.ExchangeCode);
                                callLegData.InstrumentType = resData.LegInstrumentType;
                                callLegData.BuySell = resData.BuySell;
                                // Every leg starts with the default order product type; the
                                // server's own product type is not carried onto the leg.
                                callLegData.ProductType = StringConstants.STR_DEFAULTPRODUCTTYPE;
                                callLegData.Quantity = resData.Quantity;
                                callLegData.ReccoPrice = resData.ReccoPrice;
                                // Benchmark prices take the culture currency format on every
                                // exchange, including the dollar-priced ones.
                                callLegData.BenchMarkPrice = GetCurrency(resData.BenchMarkPrice);
                                callLegData.RsBenchMarkPrice = GetCurrency(resData.RsBenchMarkPrice);
                                callLegData.ScripCode = resData.ScripCode;
                                callLegData.ScripToken = resData.ScripToken;

                                // Unlike CastResponseToSimpleCall, this method also runs
                                // TargetRsReached and ExitPrice through the dollar-or-currency
                                // choice. Example: on a dollar exchange, an EntryPriceMin of
                                // "75.1" is stored as "$ 75.10".
                                if (IsDollarExchange(resData.ExchangeCode))
                                {
                                    // This method makes no zero check on EntryPriceMax, so an
                                    // upper bound of "0" is formatted like any other number and
                                    // EntryPrice shows both bounds. CastResponseToSimpleCall
                                    // clears such a bound before formatting.
                                    callLegData.EntryPriceMin = GetDollar(resData.EntryPriceMin);
                                    callLegData.EntryPriceMax = GetDollar(resData.EntryPriceMax);
                                    // EntryPrice is joined from the already formatted bounds, so
                                    // it carries the dollar or currency text.
                                    callLegData.EntryPrice = ConvertToDouble(callLegData.EntryPriceMin, callLegData.EntryPriceMax);
                                    callLegData.TargetPrice1 = GetDollar(resData.TargetPrice1);
                                    callLegData.TargetPrice2 = GetDollar(resData.TargetPrice2);
                                    callLegData.StopLoss1 = GetDollar(resData.StopLoss1);
                                    callLegData.StopLoss2 = GetDollar(resData.StopLoss2);
                                    callLegData.TargetRsReached = GetDollar(resData.TargetRsReached);
                                    callLegData.ExitPrice = GetDollar(resData.ExitPrice);
                                }
                                else
                                {
                                    callLegData.EntryPriceMin = GetCurrency(resData.EntryPriceMin);
                                    callLegData.EntryPriceMax = GetCurrency(resData.EntryPriceMax);
                                    callLegData.EntryPrice = ConvertToDouble(callLegData.EntryPriceMin, callLegData.EntryPriceMax);
                                    callLegData.TargetPrice1 = GetCurrency(resData.TargetPrice1);
                                    callLegData.TargetPrice2 = GetCurrency(resData.TargetPrice2);
                                    callLegData.StopLoss1 = GetCurrency(resData.StopLoss1);
                                    callLegData.StopLoss2 = GetCurrency(resData.StopLoss2);
                                    callLegData.TargetRsReached = GetCurrency(resData.TargetRsReached);
                                    callLegData.ExitPrice = GetCurrency(resData.ExitPrice);
                                }

                                // Breakout and future prices always use the culture currency
                                // format, even on dollar exchanges.
                                callLegData.BreakOutPrice = GetCurrency(resData.BreakOutPrice);
                                // BreakOutPercentage is copied as the raw string, without
                                // formatting.
                                callLegData.BreakOutPercentage = resData.BreakOutPercentage;
                                callLegData.FuturePrice = GetCurrency(resData.FuturePrice);
                                callLegData.XremeText = resData.XremeText;
                                callLegData.CallRecommendTime = resData.CallRecommendTime;
                                callLegData.CallEndTime = resData.CallEndTime;
                                callLegData.CurrentTrendValue = resData.CurrentTrendValue;
                                callLegData.PublishedTime = resData.PublishedTime;
                                callLegData.MessageTime = resData.MessageTime;
                                callLegData.CMP = resData.CMP;
                                callLegData.TrendSpottedRationale = resData.TrendSpottedRationale;
                                // Only this method fills DaysWatch and ValidityDateTime; the other
                                // conversions here do not set them.
                                callLegData.DaysWatch = resData.DaysWatch;
                                callLegData.ValidityDateTime = resData.ValidityDateTime;

                                // Once any leg's segment is Options, the call stays multi-leg.
                                // This decides ADVANCED versus BASIC below. A null Segment throws
                                // inside the per-leg try, and that leg is dropped.
                                if (!isMultiLeg)
                                {
                                    if (resData.Segment.ToUpper().Trim() == Constants.InstrumentType.Options.ToString().ToUpper())
                                    {
                                        isMultiLeg = true;
                                    }
                                }

                                // A leg is added only after every field above has been filled. A
                                // throw anywhere before this point leaves the list unchanged for
                                // that row.
                                objResCall.lstAdvanceResearchLegs.Add(callLegData);
                            }
                            catch (Exception ex)
                            {
                                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - CastResponseToAdvancedCall - ForEach", ex.Message, ex.StackTrace));
                            }
                        }

                        // Enumerable.Max on strings uses the default string comparer, so this is
                        // the lexically greatest message time, not a parsed date.
                        objResCall.MaxMessageTime = objResCall.lstAdvanceResearchLegs.Select(x => x.MessageTime).Max();

                        // Same future-contract rule as the simple call, but using the largest leg
                        // message time.
                        if (string.Equals(objResCall.ProductType.Trim().ToUpper(), objResCall.MaxMessageTime.Trim().ToUpper()))
                        {
                            objResCall.IsFutureContractExists = true;
                        }

                        // With an empty leg list, Max returns null and the Trim in the
                        // future-contract check above throws, so the outer catch returns null
                        // before this point. The Options check decides only this call type, so a
                        // call whose legs come from several non-options segments is still BASIC.
                        if (isMultiLeg)
                        {
                            objResCall.AdvancedCallType = AdvancedCallType.ADVANCED;
                        }
                        else
                        {
                            objResCall.AdvancedCallType = AdvancedCallType.BASIC;
                        }

                        // Reached with an empty list only when every leg failed.
                        if (objResCall.lstAdvanceResearchLegs.Count > 0)
                        {
                            return objResCall;
                        }
                        else
                            return null;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - CastResponseToAdvancedCall", ex.Message, ex.StackTrace));
                return null;
            }

        }

        /// <summary>
        /// Builds a single-leg display call from one server response. Any exception is logged and
        /// null is returned, so callers must handle null.
        /// </summary>
        public static SimpleResearchCall CastResponseToSimpleCall(ResearchResponse objResResponse)
        {
            try
            {
                // CallType takes the response's Segment, and MaxMessageTime equals MessageTime
                // because there is only one row. ProductType holds the display name returned by
                // the Global GetproductType helper. That name is what the ratio check below
                // compares against the product constants.
                var objResCall = new SimpleResearchCall()
                {
                    OverAllCallStatus = objResResponse.OverAllCallStatus,
                    InstrumentType = objResResponse.InstrumentType,
                    CallCode = objResResponse.CallCode,
                    PublishedDate = objResResponse.PublishedDate,
                    ProductType = Pelralix.TradeTiger.Global.ResearchUtility.GetproductType(objResResponse.ProductType),
                    SourceName = objResResponse.SourceName,
                    OverAllRemarks = objResResponse.OverAllRemarks,
                    RecommendedSource = objResResponse.RecommendedSource,
                    TimeFrame = objResResponse.TimeFrame,
                    CallType = objResResponse.Segment,
                    PublishedTime = objResResponse.PublishedTime,
                    MaxMessageTime = objResResponse.MessageTime,
                    MessageTime = objResResponse.MessageTime,
                    IsMultiLeg = false
                };

                // A future contract is flagged when the instrument type text equals the message
                // time text, compared after trimming and ignoring case. InstrumentType or
                // MessageTime being null throws here, and the catch returns null.
                if (string.Equals(objResResponse.InstrumentType.Trim().ToUpper(), objResResponse.MessageTime.Trim().ToUpper()))
                {
                    objResCall.IsFutureContractExists = true;
                }

                objResCall.InstrumentName = objResResponse.InstrumentName;
                // This raw copy does not last; both entry bounds are replaced by formatted values
                // in the exchange branch below.
                objResCall.EntryPriceMin = objResResponse.EntryPriceMin;

                // A zero upper bound is treated as absent, so ConvertToDouble shows a single entry
                // price instead of a "min-separator-0" range. decimal.Parse throws on non-numeric
                // text; the outer catch then returns null for the whole call.
                if (!string.IsNullOrEmpty(objResResponse.EntryPriceMax))
                {
                    // decimal.Parse uses the current culture. Example: "0.00" parses to 0 and the
                    // bound is cleared, while "0.5" stays.
                    if (decimal.Parse(objResResponse.EntryPriceMax) == 0)
                    {
                        // This writes back into the caller's response object, not just the local
                        // copy.
                        objResResponse.EntryPriceMax = string.Empty;
                    }
                }

                // Because the response object itself was changed, the ratio calculation below also
                // sees an empty upper bound. It parses that as 0 and so takes the entry price from
                // the lower bound.
                objResCall.EntryPriceMax = objResResponse.EntryPriceMax;
                // This first EntryPrice is built from unformatted values and is overwritten
                // further down by the version built from the formatted bounds.
                objResCall.EntryPrice = ConvertToDouble(objResResponse.EntryPriceMin, objResResponse.EntryPriceMax);
                objResCall.Segment = objResResponse.Segment;
                objResCall.CallStatus = objResResponse.CallStatus;
                // ExitPrice always gets the culture currency format here, even on a dollar
                // exchange, unlike the advanced-call path.
                objResCall.ExitPrice = GetCurrency(objResResponse.ExitPrice);
                objResCall.Exchange = StringUtilites.GetExchangeFromCode(objResResponse.ExchangeCode);
                objResCall.LegInstrumentType = objResResponse.LegInstrumentType;
                objResCall.BuySell = objResResponse.BuySell;
                // As in the advanced path, the order product type is always the default constant,
                // whatever the response holds.
                objResCall.OrderProductType = StringConstants.STR_DEFAULTPRODUCTTYPE;
                objResCall.Quantity = objResResponse.Quantity;
                objResCall.ReccoPrice = objResResponse.ReccoPrice;
                objResCall.BenchMarkPrice = GetCurrency(objResResponse.BenchMarkPrice);
                objResCall.RsBenchMarkPrice = GetCurrency(objResResponse.RsBenchMarkPrice);
                objResCall.ScripCode = objResResponse.ScripCode;
                objResCall.ScripToken = objResResponse.ScripToken;
                // The breakout price, like the benchmarks, is formatted the same way on every
                // exchange.
                objResCall.BreakOutPrice = GetCurrency(objResResponse.BreakOutPrice);
                objResCall.BreakOutPercentage = objResResponse.BreakOutPercentage;

                // Currency-derivative exchanges are shown with a dollar prefix and two decimals;
                // all others use the current culture's currency format.
                if (IsDollarExchange(objResResponse.ExchangeCode))
                {
                    // Example with bounds "100" and "0": the zero bound was cleared above, so
                    // GetDollar returns "" for it. EntryPrice then becomes just "$ 100.00",
                    // because ConvertToDouble drops the empty side.
                    objResCall.EntryPriceMin = GetDollar(objResResponse.EntryPriceMin);
                    objResCall.EntryPriceMax = GetDollar(objResResponse.EntryPriceMax);
                    objResCall.EntryPrice = ConvertToDouble(objResCall.EntryPriceMin, objResCall.EntryPriceMax);
                    objResCall.TargetPrice1 = GetDollar(objResResponse.TargetPrice1);
                    objResCall.TargetPrice2 = GetDollar(objResResponse.TargetPrice2);
                    objResCall.StopLoss1 = GetDollar(objResResponse.StopLoss1);
                    objResCall.StopLoss2 = GetDollar(objResResponse.StopLoss2);
                }
                else
                {
                    // Works like the dollar branch but with the culture currency format, and an
                    // empty bound still stays empty.
                    objResCall.EntryPriceMin = GetCurrency(objResResponse.EntryPriceMin);
                    objResCall.EntryPriceMax = GetCurrency(objResResponse.EntryPriceMax);
                    objResCall.EntryPrice = ConvertToDouble(objResCall.EntryPriceMin, objResCall.EntryPriceMax);
                    objResCall.TargetPrice1 = GetCurrency(objResResponse.TargetPrice1);
                    objResCall.TargetPrice2 = GetCurrency(objResResponse.TargetPrice2);
                    objResCall.StopLoss1 = GetCurrency(objResResponse.StopLoss1);
                    objResCall.StopLoss2 = GetCurrency(objResResponse.StopLoss2);
                }

                // FuturePrice gets the culture currency format on every exchange.
                objResCall.FuturePrice = GetCurrency(objResResponse.FuturePrice);
                objResCall.XremeText = objResResponse.XremeText;
                objResCall.CallRecommendTime = objResResponse.CallRecommendTime;
                objResCall.CallEndTime = objResResponse.CallEndTime;
                objResCall.CurrentTrendValue = objResResponse.CurrentTrendValue;
                // This method copies TargetRsReached raw, while CastResponseToAdvancedCall formats
                // it.
                objResCall.TargetRsReached = objResResponse.TargetRsReached;
                objResCall.CMP = objResResponse.CMP;
                objResCall.TrendSpottedRationale = objResResponse.TrendSpottedRationale;

                // Only these product types get a ratio; for every other type CRRRatio keeps its
                // default. string.Equals is ordinal and case-sensitive, so the names must match
                // the constants exactly.
                if (string.Equals(objResCall.ProductType, ResIntraday) || string.Equals(objResCall.ProductType, ResBTST) || string.Equals(objResCall.ProductType, ResMID) || string.Equals(objResCall.ProductType, ResMomentum) ||
                    string.Equals(objResCall.ProductType, ResPositional) ||
                    string.Equals(objResCall.ProductType, ResSmartTrade250) ||
                    string.Equals(objResCall.ProductType, ResSmartTrade500) ||
                    string.Equals(objResCall.ProductType, ResPremiumTechnicalView) ||
                    string.Equals(objResCall.ProductType, ResSmartTradeMega) ||
                    string.Equals(objResCall.ProductType, ResNiftyDerivatives) ||
                    string.Equals(objResCall.ProductType, ResDerivativeIdea) ||
                    string.Equals(objResCall.ProductType, ResDTC) ||
                    string.Equals(objResCall.ProductType, ResAlphaDelivery) ||
                    string.Equals(objResCall.ProductType, ResCurrPositional) ||
                    string.Equals(objResCall.ProductType, ResDirectional) ||
                    string.Equals(objResCall.ProductType, ResSpecialResearch) ||
                    string.Equals(objResCall.ProductType, ResCrossCurrency))
                {
                    // The ratio is computed from the raw response strings, not the formatted ones
                    // above. Currency-formatted text such as a symbol-prefixed value would fail
                    // double.TryParse and count as 0.
                    objResCall.CRRRatio = CalculateTarget(objResResponse.BuySell, objResResponse.EntryPriceMin,
                        objResResponse.EntryPriceMax, objResResponse.TargetPrice1, objResResponse.TargetPrice2, objResResponse.StopLoss1,
                        objResResponse.StopLoss2);
                }

                return objResCall;
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - CastResponseToSimpleCall", ex.Message, ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Converts display calls back to response rows, with the product name mapped back to its
        /// code. On an exception the rows built so far are returned, so the list may be partial.
        /// </summary>
        public static List<ResearchResponse> CastSimpleCallToResearchResponse(BindingList<SimpleResearchCall> simpleResCalls)
        {
            List<ResearchResponse> objResResponseList = new List<ResearchResponse>();
            try
            {
                // A null simpleResCalls throws on Count, and the catch returns the empty list
                // created above.
                for (int i = 0; i < simpleResCalls.Count; i++)
                {
                    // Each row is a fresh response and depends only on its own list item.
                    ResearchResponse objRes = new ResearchResponse();

                    objRes.OverAllCallStatus = simpleResCalls[i].OverAllCallStatus;
                    objRes.InstrumentType = simpleResCalls[i].InstrumentType;
                    objRes.CallCode = simpleResCalls[i].CallCode;
                    objRes.PublishedDate = simpleResCalls[i].PublishedDate;
                    // GetproductTypeCode as used here returns the dictionary value for a matching
                    // key. The mapping direction depends on the Global helper of the same name,
                    // not this class.
                    objRes.ProductType = Pelralix.TradeTiger.Global.ResearchUtility.GetproductTypeCode(simpleResCalls[i].ProductType);
                    objRes.SourceName = simpleResCalls[i].SourceName;
                    objRes.OverAllRemarks = simpleResCalls[i].OverAllRemarks;
                    objRes.RecommendedSource = simpleResCalls[i].RecommendedSource;
                    objRes.TimeFrame = simpleResCalls[i].TimeFrame;
                    objRes.PublishedTime = simpleResCalls[i].PublishedTime;
                    // The response's MessageTime takes the call's MaxMessageTime; the simple
                    // call's own MessageTime is not used.
                    objRes.MessageTime = simpleResCalls[i].MaxMessageTime;
                    objRes.InstrumentName = simpleResCalls[i].InstrumentName;
                    objRes.EntryPriceMin = simpleResCalls[i].EntryPriceMin;

                    if (!string.IsNullOrEmpty(simpleResCalls[i].EntryPriceMax))
                    {
                        // A zero upper bound is cleared on the caller's list item itself, so the
                        // bound list changes as a side effect. Non-numeric text throws and ends
                        // the loop.
                        if (decimal.Parse(simpleResCalls[i].EntryPriceMax) == 0)
                        {
                            simpleResCalls[i].EntryPriceMax = string.Empty;
                        }
                    }

                    // Reads the value back from the list item, so a zero bound cleared above goes
                    // out as empty.
                    objRes.EntryPriceMax = simpleResCalls[i].EntryPriceMax;
                    objRes.Segment = simpleResCalls[i].Segment;
                    objRes.CallStatus = simpleResCalls[i].CallStatus;
                    // Prices are copied as the call's stored strings. Values that were formatted
                    // by GetCurrency or GetDollar therefore go out in that display form.
                    objRes.ExitPrice = simpleResCalls[i].ExitPrice;
                    // Maps the exchange name back to a code, the reverse of the
                    // GetExchangeFromCode step in the response-to-call methods.
                    objRes.ExchangeCode = StringUtilites.GetExchangeCode(simpleResCalls[i].Exchange);
                    objRes.LegInstrumentType = simpleResCalls[i].LegInstrumentType;
                    objRes.BuySell = simpleResCalls[i].BuySell;
                    objRes.Quantity = simpleResCalls[i].Quantity;
                    objRes.ReccoPrice = simpleResCalls[i].ReccoPrice;
                    objRes.BenchMarkPrice = simpleResCalls[i].BenchMarkPrice;
                    objRes.RsBenchMarkPrice = simpleResCalls[i].RsBenchMarkPrice;
                    objRes.ScripCode = simpleResCalls[i].ScripCode;
                    objRes.ScripToken = simpleResCalls[i].ScripToken;
                    objRes.StopLoss1 = simpleResCalls[i].StopLoss1;
                    objRes.StopLoss2 = simpleResCalls[i].StopLoss2;
                    objRes.BreakOutPrice = simpleResCalls[i].BreakOutPrice;
                    objRes.BreakOutPercentage = simpleResCalls[i].BreakOutPercentage;
                    objRes.TargetPrice1 = simpleResCalls[i].TargetPrice1;
                    objRes.TargetPrice2 = simpleResCalls[i].TargetPrice2;
                    objRes.FuturePrice = simpleResCalls[i].FuturePrice;
                    objRes.XremeText = simpleResCalls[i].XremeText;
                    objRes.CallRecommendTime = simpleResCalls[i].CallRecommendTime;
                    objRes.CallEndTime = simpleResCalls[i].CallEndTime;
                    objRes.CurrentTrendValue = simpleResCalls[i].CurrentTrendValue;
                    // ValidityDate is carried over here, although CastResponseToSimpleCall does
                    // not fill it.
                    objRes.ValidityDate = simpleResCalls[i].ValidityDate;
                    objRes.CMP = simpleResCalls[i].CMP;
                    objRes.TrendSpottedRationale = simpleResCalls[i].TrendSpottedRationale;
                    // IsFutureContractExists, IsMultiLeg, CRRRatio and OrderProductType are not
                    // copied into the response.
                    objResResponseList.Add(objRes);
                }
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - CastSimpleCallToResearchResponse", ex.Message, ex.StackTrace));
                return objResResponseList;
            }
            return objResResponseList;
        }

        /// <summary>
        /// Turns a recommendation into a reward-to-risk ratio string such as "7/13", or empty.
        /// Unparsable inputs count as 0, and any zero among entry, target and stop leaves the
        /// result empty. Only "BUY"/long and "SELL"/short sides are handled; any other side returns
        /// empty at once.
        /// </summary>
        private static string CalculateTarget(string intType, string stockPriceMin, string stockPriceMax, string volMin, string volMax, string exitPriceMin, string exitPriceMax)
        {
            // Starts empty and is replaced only when all three chosen prices are non-zero. As the
            // call site passes them, volMin and volMax hold the two targets, and exitPriceMin and
            // exitPriceMax hold the two stop losses.
            string crrRatioString = string.Empty;
            double enPMin;
            double enPMax;
            double tgPMin;
            double tgPMax;
            double stPMin;
            double stPMax;

            // TryParse leaves 0 in the output on failure and uses the current culture's number
            // format, so a null, empty or non-numeric string counts as 0.
            double.TryParse(stockPriceMin, out enPMin);
            double.TryParse(stockPriceMax, out enPMax);
            double.TryParse(volMin, out tgPMin);
            double.TryParse(volMax, out tgPMax);
            double.TryParse(exitPriceMin, out stPMin);
            double.TryParse(exitPriceMax, out stPMax);

            // Entry is the larger of the two entry bounds, so a single entry price with a zero or
            // empty other bound still works. Example: 100 and 102 give 102.
            double entry = enPMax > enPMin ? enPMax : enPMin;
            double target;
            double stopLoss;

            // A null intType throws on ToUpper. This method has no catch, so the throw reaches the
            // caller's catch, and CastResponseToSimpleCall then returns null for the whole call.
            // The side text is upper-cased and trimmed, so its case and surrounding spaces do not
            // matter.
            if (intType.ToUpper().Trim() == RecommendationTypes.Buy.ToUpper() || intType.ToUpper().Trim() == StringConstants.STR_LONG.ToUpper())
            {
                // For a buy, the farther (higher) target is used. For the stop, the lower bound is
                // used unless it is zero, so a missing second stop never becomes the stop.
                target = tgPMax > tgPMin ? tgPMax : tgPMin;
                // Buy example: stops 95 and 97 give 95, because 97 is not below 95. Stops 95 and 0
                // also give 95.
                stopLoss = stPMax < stPMin ? ((stPMax != 0) ? stPMax : stPMin) : stPMin;
            }
            else if (intType.ToUpper().Trim() == RecommendationTypes.Sell.ToUpper() || intType.ToUpper().Trim() == StringConstants.STR_SHORT.ToUpper())
            {
                // For a sell, the lower target is used unless it is zero, and the higher stop is
                // used. Example: targets 90 and 85 give 85; stops 105 and 108 give 108.
                target = tgPMax < tgPMin ? ((tgPMax != 0) ? tgPMax : tgPMin) : tgPMin;
                // For a sell, the higher stop bound is the stop. A second stop of 0 never wins,
                // because zero is not greater than a positive first bound; stops 105 and 0 give
                // 105.
                stopLoss = stPMax > stPMin ? stPMax : stPMin;
            }
            else
            {
                return string.Empty;
            }

            // Buy example: entry 102, target 115, stop 95. That is CalculateCRR(|102-95|=7,
            // |102-115|=13), which gives "7/13". Distances are rounded to whole numbers first, so
            // sub-unit currency prices can round to 0 and yield an empty string.
            if (entry != 0 && target != 0 && stopLoss != 0)
            {
                // The entry-to-stop distance is the first argument and the entry-to-target
                // distance the second, so the string reads risk over reward. Sell example: entry
                // 100, target 85, stop 108 gives "8/15".
                crrRatioString = CalculateCRR((int)Math.Round(Math.Abs(entry - stopLoss)), (int)Math.Round(Math.Abs(entry - target)));
            }

            return crrRatioString;
        }

        /// <summary>
        /// Reduces the pair by their greatest common divisor. Example: 10 and 20 give "1/2". When
        /// both are 0 the divisor is 0, so empty is returned rather than dividing by zero.
        /// </summary>
        private static string CalculateCRR(int target, int stopLoss)
        {
            // CalculateTarget passes the stop distance as target and the target distance as
            // stopLoss. Example: (0, 5) goes from dmu(0, 5) to dmu(5, 0), which returns 5, and the
            // result is "0/1".
            int GCDresult = dmu(target, stopLoss);
            if (GCDresult == 0)
                return string.Empty;
            // Dividing both numbers by the divisor reduces the pair. Example: 6 and 9 have divisor
            // 3 and give "2/3".
            return string.Format("{0}/{1}", target / GCDresult, stopLoss / GCDresult);
        }

        /// <summary>
        /// Euclid's algorithm, recursive. dmu(10, 20) goes to dmu(20, 10), then dmu(10, 0), and
        /// returns 10. If b is 0 it returns a unchanged, including 0.
        /// </summary>
        private static int dmu(int a, int b)
        {
            // Each step replaces the pair with (b, a % b) until the remainder is 0. The inputs
            // from CalculateTarget are rounded absolute distances, never negative, so the result
            // is never negative either.
            if (b != 0)
                return dmu(b, a % b);
            else
                return a;
        }

        /// <summary>
        /// Maps a single-leg call to a pop-up item. Any exception, including a null ScripToken on
        /// ToUpper, is logged and null is returned.
        /// </summary>
        public static ResearchPopUpItem InitilizeResPopUpItemForSimpleCall(SimpleResearchCall simpleResearchData)
        {
            // Stays null until the initializer completes, so an exception inside the initializer
            // leaves null to return.
            ResearchPopUpItem resPopUpCallData = null;

            try
            {
                // CallDate takes the call's PublishedDate, while the pop-up's PublishedDate takes
                // MaxMessageTime. InstType holds the call's InstrumentType. Segment is set after
                // the token and holds LegInstrumentType.
                resPopUpCallData = new ResearchPopUpItem()
                {
                    CallRefNo = simpleResearchData.CallCode,
                    Reco = simpleResearchData.ReccoPrice,
                    EntryPrice = simpleResearchData.EntryPrice,
                    AdvCallStatus = simpleResearchData.OverAllCallStatus,
                    CallStatus = simpleResearchData.CallStatus,
                    ExitPrice = simpleResearchData.ExitPrice,
                    InstType = simpleResearchData.InstrumentType,
                    Exchange = simpleResearchData.Exchange,
                    IsFutureContractExists = simpleResearchData.IsFutureContractExists,
                    CallDate = simpleResearchData.PublishedDate,
                    ProductType = simpleResearchData.ProductType,
                    NoOfLots = simpleResearchData.Quantity,
                    BuySell = simpleResearchData.BuySell,
                    StockToken = simpleResearchData.ScripToken,
                    CallType = simpleResearchData.CallType,
                    SL = simpleResearchData.StopLoss1,
                    SL2 = simpleResearchData.StopLoss2,
                    Target1 = simpleResearchData.TargetPrice1,
                    Target2 = simpleResearchData.TargetPrice2,
                    CallEndTime = simpleResearchData.CallEndTime,
                    PublishedDate = simpleResearchData.MaxMessageTime,
                    Remark = string.Empty,
                    RecommendedSource = simpleResearchData.RecommendedSource,
                    PublishedTime = simpleResearchData.PublishedTime,
                    ValidityDate = simpleResearchData.ValidityDate,
                    RecommendationBadge = simpleResearchData.XremeText,
                    ScripTokens = new HashSet<string>()
                };
                // Tokens are stored upper-cased and trimmed so lookups in the set match regardless
                // of case or padding.
                resPopUpCallData.ScripTokens.Add(simpleResearchData.ScripToken.ToUpper().Trim());
                resPopUpCallData.Segment = simpleResearchData.LegInstrumentType;
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - InitilizeResPopUpItemForSimpleCall", ex.Message, ex.StackTrace));
                resPopUpCallData = null;
            }

            return resPopUpCallData;
        }

        /// <summary>
        /// Maps a multi-leg call to a pop-up item with one AdvPopupItem per shown leg. Header
        /// prices stay empty because they differ per leg. Any exception, including a null or empty
        /// leg list where legs are read, is logged and null is returned.
        /// </summary>
        public static ResearchPopUpItem InitilizeResPopUpItemForAdvCall(AdvancedResearchCall advResearchData)
        {
            ResearchPopUpItem resPopUpCallData = null;

            try
            {
                // Every advanced pop-up gets the STR_ADVANCEDCALL constant as Segment and STR_NA
                // as BuySell. CallType carries the call's AdvancedCallType and PublishedDate its
                // MaxMessageTime. CallStatus is not set here; only the research types handled
                // after the leg loop fill it.
                resPopUpCallData = new ResearchPopUpItem()
                {
                    CallRefNo = advResearchData.ResearchCode,
                    Reco = string.Empty,
                    EntryPrice = string.Empty,
                    AdvCallStatus = advResearchData.OverAllCallStatus,
                    ExitPrice = string.Empty,
                    InstType = advResearchData.ProductType,
                    Exchange = string.Empty,
                    Segment = StringConstants.STR_ADVANCEDCALL,
                    IsFutureContractExists = advResearchData.IsFutureContractExists,
                    CallDate = advResearchData.PublishedDate,
                    ProductType = advResearchData.ResearchType,
                    NoOfLots = string.Empty,
                    BuySell = StringConstants.STR_NA,
                    StockToken = string.Empty,
                    CallType = advResearchData.AdvancedCallType,
                    SL = string.Empty,
                    SL2 = string.Empty,
                    Target1 = string.Empty,
                    Target2 = string.Empty,
                    CallEndTime = string.Empty,
                    PublishedDate = advResearchData.MaxMessageTime,
                    RecommendedSource = advResearchData.RecommendedSource,
                    PublishedTime = advResearchData.PublishedTime,
                    Remark = string.Empty,
                    ScripTokens = new HashSet<string>(),
                    ListItems = new List<AdvPopupItem>()
                };

                // Collects "side: token; " for each leg in the general branch only. It stays empty
                // for pair-trading and options calls.
                var sb = new StringBuilder();
                // Leg numbers start at 1 and run on across both pair-trading groups. Two futures
                // become Leg1 and Leg2, and the extra leg becomes Leg3.
                int i = 1;

                // ResearchType must equal the constant exactly, because string.Equals here is
                // ordinal and case-sensitive. The same holds for the options test below.
                if (string.Equals(advResearchData.ResearchType, ResearchUtility.ResNiftyPairTrading))
                {
                    // Pair trading shows every Future leg, ordered by side text, then only the
                    // first non-future leg. The comparison is against the upper-cased enum name,
                    // so leg InstrumentType must already be upper case.
                    var resCallData = advResearchData.lstAdvanceResearchLegs.Where(x => x.InstrumentType == Constants.InstrumentType.Future.ToString().ToUpper()).OrderBy(x => x.BuySell);

                    // Count() runs the filter and sort once, and the foreach runs them again over
                    // the same legs. A null leg list throws here, and the whole pop-up becomes
                    // null.
                    if (resCallData.Count() > 0)
                    {
                        foreach (var data in resCallData)
                        {
                            var item = new AdvPopupItem();
                            item.EntryPrice = data.EntryPrice;
                            item.Leg = GetLegTag(i, data);
                            item.ExitPrice = data.ExitPrice;
                            item.Quantity = data.Quantity;
                            // A null BuySell throws on ToUpper and drops the whole pop-up, not
                            // just this leg. The same is true in each branch below.
                            item.BuySell = data.BuySell.ToUpper();
                            item.ScripToken = data.ScripToken;
                            item.ScripCode = data.ScripCode;
                            item.StopLoss = data.StopLoss1;
                            item.Target = data.TargetPrice1;
                            item.Target2 = data.TargetPrice2;
                            item.ReferenceImage = data.EntryReferenceImage;
                            item.Segment = data.Segment;
                            item.Remarks = data.PriceMoveInfo;
                            resPopUpCallData.ListItems.Add(item);
                            i++;
                        }
                    }

                    // i is not advanced after this single extra leg because no leg follows it.
                    var resCallData2 = advResearchData.lstAdvanceResearchLegs.Where(x => x.InstrumentType != Constants.InstrumentType.Future.ToString().ToUpper()).OrderBy(x => x.BuySell);

                    if (resCallData2.Count() > 0)
                    {
                        // OrderBy uses the default string comparer and keeps the original order
                        // for equal sides. The first non-future leg in sorted side order is shown,
                        // and any other non-future legs are not.
                        var data = resCallData2.ElementAt(0);
                        var item = new AdvPopupItem();
                        item.EntryPrice = data.EntryPrice;
                        item.Leg = GetLegTag(i, data);
                        item.ExitPrice = data.ExitPrice;
                        item.Quantity = data.Quantity;
                        item.BuySell = data.BuySell.ToUpper();
                        item.ScripToken = data.ScripToken;
                        item.ScripCode = data.ScripCode;
                        item.StopLoss = data.StopLoss1;
                        item.Target = data.TargetPrice1;
                        item.Target2 = data.TargetPrice2;
                        item.ReferenceImage = data.EntryReferenceImage;
                        item.Segment = data.Segment;
                        item.Remarks = data.PriceMoveInfo;
                        resPopUpCallData.ListItems.Add(item);
                    }
                }
                else if (string.Equals(advResearchData.ResearchType, ResearchUtility.ResOptions))
                {
                    // Currency options compare against the enum name in its original case, unlike
                    // the pair-trading filter above.
                    var resCallData = advResearchData.lstAdvanceResearchLegs.Where(x => x.InstrumentType == Constants.InstrumentType.Options.ToString()).OrderBy(x => x.BuySell);

                    // Legs whose InstrumentType does not equal the enum name exactly are left out
                    // of the pop-up.
                    if (resCallData.Count() > 0)
                    {
                        foreach (var data in resCallData)
                        {
                            var item = new AdvPopupItem();
                            item.EntryPrice = data.EntryPrice;
                            item.Leg = GetLegTag(i, data);
                            item.ExitPrice = data.ExitPrice;
                            item.Quantity = data.Quantity;
                            item.BuySell = data.BuySell.ToUpper();
                            item.ScripToken = data.ScripToken;
                            item.ScripCode = data.ScripCode;
                            item.StopLoss = data.StopLoss1;
                            item.Target = data.TargetPrice1;
                            item.Target2 = data.TargetPrice2;
                            item.ReferenceImage = data.EntryReferenceImage;
                            item.Segment = data.Segment;
                            item.Remarks = data.PriceMoveInfo;
                            resPopUpCallData.ListItems.Add(item);
                            i++;
                        }
                    }
                }
                else
                {
                    // Every leg is shown in list order, with no sort by side.
                    foreach (var data in advResearchData.lstAdvanceResearchLegs)
                    {
                        // Only this branch fills the remark and the token set. Pair-trading and
                        // options pop-ups get an empty Remark and no tokens.
                        sb.Append(string.Concat(data.BuySell, ": ", data.ScripToken, "; "));
                        // A null ScripToken throws on ToUpper and makes the whole pop-up null. The
                        // set holds each token once, so two legs on the same token add one entry.
                        resPopUpCallData.ScripTokens.Add(data.ScripToken.ToUpper().Trim());

                        var item = new AdvPopupItem();
                        item.EntryPrice = data.EntryPrice;
                        item.Leg = GetLegTag(i, data);
                        item.ExitPrice = data.ExitPrice;
                        item.Quantity = data.Quantity;
                        item.BuySell = data.BuySell.ToUpper();
                        item.ScripToken = data.ScripToken;
                        item.ScripCode = data.ScripCode;
                        item.StopLoss = data.StopLoss1;
                        item.Target = data.TargetPrice1;
                        item.Target2 = data.TargetPrice2;
                        item.ReferenceImage = data.EntryReferenceImage;
                        item.Segment = data.Segment;
                        item.Remarks = data.PriceMoveInfo;
                        resPopUpCallData.ListItems.Add(item);
                        i++;
                    }
                }

                // Drops the trailing "; " left by the last leg. Example: "BUY: X; SELL: Y; "
                // becomes "BUY: X; SELL: Y".
                if (sb.Length != 0)
                {
                    sb.Remove(sb.Length - 2, 2);
                }

                if (string.Equals(advResearchData.ResearchType, ResearchUtility.ResDeliverySeries) || string.Equals(advResearchData.ResearchType, ResearchUtility.ResNiftyPairTrading) || string.Equals(advResearchData.ResearchType, ResearchUtility.ResInterCommSpread) || string.Equals(advResearchData.ResearchType, ResearchUtility.ResOptions))
                {
                    // For these spread-style types, status comes from the first leg when the call
                    // type is OD or there is only one leg. Otherwise the pop-up shows OP.
                    if (advResearchData.AdvancedCallType.ToUpper().Trim() == Constants.ProductCats.OD.ToString())
                    {
                        // An empty leg list throws on index 0, and the pop-up becomes null.
                        // Example: an OD call with three legs still takes the first leg's status.
                        resPopUpCallData.CallStatus = advResearchData.lstAdvanceResearchLegs[0].CallStatus;
                    }
                    else if (advResearchData.lstAdvanceResearchLegs.Count == 1)
                    {
                        resPopUpCallData.CallStatus = advResearchData.lstAdvanceResearchLegs[0].CallStatus;
                    }
                    else
                    {
                        // Example: a non-OD pair-trading call with two legs shows OP, whatever the
                        // legs' own statuses are.
                        resPopUpCallData.CallStatus = CloseCallStatus.OP.ToString();
                    }
                }
                else if (string.Equals(advResearchData.ResearchType, ResearchUtility.ResNiftyDerivativeStrategy) || string.Equals(advResearchData.ResearchType, ResearchUtility.ResOptionsStrategy))
                {
                    // Strategy calls always take the first leg's status. Other types leave
                    // CallStatus unset.
                    resPopUpCallData.CallStatus = advResearchData.lstAdvanceResearchLegs[0].CallStatus;
                }

                // Remark is empty unless the general branch ran with at least one leg.
                resPopUpCallData.Remark = sb.ToString();
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, null, string.Format("{0}:{1}, StackTrace-{2}", "ResearchUtility - InitilizeResPopUpItemForAdvCall", ex.Message, ex.StackTrace));
                resPopUpCallData = null;
            }

            return resPopUpCallData;
        }

        /// <summary>
        /// Leg label such as "Leg2: &lt;move info&gt;". For PP or PE status it also appends CMP, or
        /// STR_EMPTY when CMP is missing, and CMV taken from the leg quantity.
        /// </summary>
        private static string GetLegTag(int i, ResearchCallBaseData data)
        {
            // Both comparisons are ordinal, so only a status exactly equal to the enum names PP or
            // PE gives the longer tag. Example: i 2, status OP and move info "up" give "Leg2: up".
            if (!string.Equals(data.CallStatus, CloseCallStatus.PP.ToString()) && !string.Equals(data.CallStatus, CloseCallStatus.PE.ToString()))
            {
                return string.Concat("Leg", i.ToString(), ": ", data.PriceMoveInfo);
            }

            // Example: status PP, CMP "101" and quantity 50 give "Leg2: up, CMP:101, CMV:50".
            // String.Concat joins a null PriceMoveInfo as empty text.
            return string.Concat(new string[] { "Leg", i.ToString(), ": ", data.PriceMoveInfo, ", CMP:", string.IsNullOrEmpty(data.CMP) ? StringConstants.STR_EMPTY : data.CMP, ", CMV:", data.Quantity.ToString() });
        }

        /// <summary>
        /// Makes an order draft from a single-leg call. A Test login gets an OrderInfo, a Live
        /// login gets an IOrder, and any other login gets two nulls. An unknown CallStatus makes
        /// Enum.Parse throw, which is logged and also gives two nulls.
        /// </summary>
        private static Tuple<OrderInfo, IOrder> CastauthReqToResponse(SimpleResearchCall e)
        {
            // Created up front but returned only on the Test path; the other paths return their
            // own tuples.
            OrderInfo basicOrderInfo = new OrderInfo();
            try
            {
                // The login type is read from shared state on every call, so the same call yields
                // an OrderInfo or an IOrder depending on who is logged in.
                if (Constants.LOGIN_USER == Constants.User.Test)
                {
                    basicOrderInfo.Exchange = e.Exchange;
                    basicOrderInfo.ScripCode = e.ScripCode;
                    basicOrderInfo.ScripToken = e.ScripToken;
                    // GetOpp is applied to the OppTradeType the new OrderInfo already has, not to
                    // a value taken from the call.
                    basicOrderInfo.OppTradeType = Constants.GetOpp(basicOrderInfo.OppTradeType);
                    basicOrderInfo.OrderType = Constants.OrderType.Delivery;
                    basicOrderInfo.OrderTradeType = RecommendationTypes.GetOrderTypeForRecom(e.BuySell);
                    int _intNoOfLots;
                    // A quantity that does not parse leaves NoOfShares at the OrderInfo default.
                    if (int.TryParse(e.Quantity, out _intNoOfLots))
                    {
                        basicOrderInfo.NoOfShares = _intNoOfLots;
                    }
                    // Limit stays for statuses other than OP, T1 and SL1, and for T1 or SL1 when
                    // that price is zero or unreadable. Every OP path sets Market.
                    basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Limit;
                    // Enum.Parse ignores case here and also accepts a numeric string standing for
                    // an underlying value. A null CallStatus throws on Trim.
                    var callTypeCode =
                        (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus),
                            e.CallStatus.Trim(), true);

                    // When the call is open, a buy takes the lower entry bound and a sell the
                    // higher one. Example: bounds 100 and 102 give 100 for a buy and 102 for a
                    // sell. A side mapped to None leaves OrderPrice unset.
                    if (callTypeCode == ResearchUtility.CloseCallStatus.OP)
                    {
                        double _tp, _tp2;
                        // TryParse uses the current culture, so an entry string that carries a
                        // currency symbol fails and counts as 0.
                        if (!double.TryParse(e.EntryPriceMin, out _tp))
                        {
                            _tp = 0;
                        }

                        if (!double.TryParse(e.EntryPriceMax, out _tp2))
                        {
                            _tp2 = 0;
                        }

                        // Both bounds must parse to non-zero for the side-based choice. Otherwise
                        // the other bound's string is used as is, and that may itself be empty or
                        // zero.
                        if (_tp != 0 && _tp2 != 0)
                        {
                            // Only BUY and SELL have cases. Any other trade type leaves OrderPrice
                            // unset while the price type still becomes Market.
                            switch (basicOrderInfo.OrderTradeType)
                            {
                                case Constants.OrderTradeType.BUY:
                                    // Bounds that parse to the same number fall to the else branch
                                    // and give EntryPriceMax.
                                    if (_tp < _tp2)
                                    {
                                        basicOrderInfo.OrderPrice = e.EntryPriceMin;
                                    }

                                    else
                                    {
                                        basicOrderInfo.OrderPrice = e.EntryPriceMax;
                                    }
                                    break;
                                case Constants.OrderTradeType.SELL:
                                    if (_tp < _tp2)
                                    {
                                        basicOrderInfo.OrderPrice = e.EntryPriceMax;
                                    }
                                    else
                                    {
                                        basicOrderInfo.OrderPrice = e.EntryPriceMin;
                                    }
                                    break;
                            }

                            basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                        }
                        else
                        {
                            // Example: min "" and max "102" give OrderPrice "102".
                            if (_tp == 0)
                            {
                                basicOrderInfo.OrderPrice = e.EntryPriceMax;
                            }
                            else
                            {
                                basicOrderInfo.OrderPrice = e.EntryPriceMin;
                            }
                            basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                        }
                    }
                    else if (callTypeCode == ResearchUtility.CloseCallStatus.T1)
                    {
                        double _target;
                        if (!double.TryParse(e.TargetPrice1, out _target))
                        {
                            _target = 0;
                        }

                        // A target of 0, or text that does not parse, leaves OrderPrice unset and
                        // the price type at Limit. The SL1 case below follows the same rule.
                        if (_target != 0)
                        {
                            basicOrderInfo.OrderPrice = e.TargetPrice1;
                            basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                        }

                    }
                    else if (callTypeCode == ResearchUtility.CloseCallStatus.SL1)
                    {
                        double _stoploss1;
                        if (!double.TryParse(e.StopLoss1, out _stoploss1))
                        {
                            _stoploss1 = 0;
                        }

                        if (_stoploss1 != 0)
                        {
                            basicOrderInfo.OrderPrice = e.StopLoss1;
                            basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                        }
                    }

                    // These fields are set on every Test path, whatever the status.
                    basicOrderInfo.ValidDays = 1;
                    basicOrderInfo.InitiatedBy = Constants.LoginID;
                    basicOrderInfo.CallCode = e.CallCode;
                    basicOrderInfo.ExchangeToken = e.ScripToken;
                    basicOrderInfo.ExchangeCode = e.Exchange;
                    // This is the string form of the same GetOrderTypeForRecom mapping used for
                    // OrderTradeType above.
                    basicOrderInfo.OrderTradeTypeString = RecommendationTypes.GetOrderTypeForRecom(e.BuySell).ToString();

                    // Research orders carry "0" as the recommendation number.
                    basicOrderInfo.RecommendationNo = "0";

                    return Tuple.Create<OrderInfo, IOrder>(basicOrderInfo, null);
                }

                else if (Constants.LOGIN_USER == Constants.User.Live)
                {
                    // The Live path builds its whole order in ConvertAdvRecToSimpleRec and returns
                    // it as the second item.
                    return Tuple.Create<OrderInfo, IOrder>(null, ConvertAdvRecToSimpleRec(e));
                }

                else
                {
                    return Tuple.Create<OrderInfo, IOrder>(null, null);
                }
            }
            catch (Exception ex)
            {
                // Logged with the exception object; the method then falls through to the pair of
                // nulls below.
                GlobalEvents.LogEvent(GeneralEvents.Reference, "ResearchUtility_BasicOrderCast", ex);
            }

            return Tuple.Create<OrderInfo, IOrder>(null, null);
        }

        /// <summary>
        /// Builds a delivery basket order for a Live login. The price starts at 0 and stays 0
        /// unless the call status and its price fields give a non-zero value. Any exception is
        /// logged and whatever was built so far, possibly null, is returned.
        /// </summary>
        private static IOrder ConvertAdvRecToSimpleRec(SimpleResearchCall resData)
        {
            int _intNoOfLots;
            double _tp, _tp2, _stoploss, _targetprice;

            // Declared outside the try, so an order built only partly can still be returned after
            // the catch.
            IOrder sop = null;
            try
            {
                // Built with the Regular advanced order type and the Delivery product type. The
                // first argument is what the Global helper GetObjectFromClientCode returns for the
                // exchange.
                sop = new BasketOrder(Pelralix.TradeTiger.Global.ResearchUtility.GetObjectFromClientCode(resData.Exchange), AdvOrderType.Regular, null, ProductType.Delivery);
                sop.ScripToken = resData.ScripToken;
                // GetOrderTypeForRecomNew maps anything other than SELL to BUY, so an unknown side
                // becomes a buy here.
                sop.BuySell = RecommendationTypes.GetOrderTypeForRecomNew(resData.BuySell);
                if (int.TryParse(resData.Quantity, out _intNoOfLots))
                {
                    sop.Quantity = _intNoOfLots;
                }
                // Price is 0 before the status is handled, so any status other than OP, T1 or SL1
                // leaves a zero price.
                sop.Price = 0;
                // Parsing ignores case, so "op" and "OP" both match. Text outside CloseCallStatus
                // throws.
                var callTypeCode = (CloseCallStatus)Enum.Parse(typeof(CloseCallStatus), resData.CallStatus.Trim(), true);
                // Unlike the OrderInfo path, the price is stored as a number, and no price type is
                // switched here.
                if (callTypeCode == ResearchUtility.CloseCallStatus.OP)
                {
                    if (!double.TryParse(resData.EntryPriceMin, out _tp))
                        _tp = 0;
                    if (!double.TryParse(resData.EntryPriceMax, out _tp2))
                        _tp2 = 0;
                    // The same lower-for-buy and higher-for-sell rule as the OrderInfo path, but
                    // stored as a decimal price.
                    if (_tp != 0 && _tp2 != 0)
                    {
                        switch (sop.BuySell)
                        {
                            case BuySellType.BUY:
                                // Example: bounds 100 and 102 give 100 for BUY and 102 for SELL.
                                // Convert.ToDecimal throws OverflowException for a double outside
                                // decimal's range, and the order built so far is then returned.
                                if (_tp < _tp2)
                                    sop.Price = Convert.ToDecimal(_tp);
                                else
                                    sop.Price = Convert.ToDecimal(_tp2);
                                break;
                            case BuySellType.SELL:
                                if (_tp < _tp2)
                                    sop.Price = Convert.ToDecimal(_tp2);
                                else
                                    sop.Price = Convert.ToDecimal(_tp);
                                break;
                        }
                    }
                    else
                    {
                        // With one bound zero, the other bound is used. With both zero, the price
                        // stays 0.
                        if (_tp == 0)
                        {
                            sop.Price = Convert.ToDecimal(_tp2);
                        }
                        else
                            sop.Price = Convert.ToDecimal(_tp);
                    }
                }
                else if (callTypeCode == ResearchUtility.CloseCallStatus.T1)
                {
                    if (!double.TryParse(resData.TargetPrice1, out _targetprice))
                        _targetprice = 0;
                    // A target of zero or one that does not parse keeps the price at 0.
                    if (_targetprice != 0)
                        sop.Price = Convert.ToDecimal(_targetprice);
                }
                else if (callTypeCode == ResearchUtility.CloseCallStatus.SL1)
                {
                    if (!double.TryParse(resData.StopLoss1, out _stoploss))
                        _stoploss = 0;
                    if (_stoploss != 0)
                        sop.Price = Convert.ToDecimal(_stoploss);
                }

                sop.RecommendedSource = RecommendedSource.Research;
                sop.InitiatedBy = Constants.LoginID;
                sop.CallCode = resData.CallCode;
                sop.ExchangeToken = resData.ScripToken;
                sop.ExchangeCode = resData.Exchange;
                // The trade-type string comes from GetOrderTypeForRecom, a different mapping from
                // the GetOrderTypeForRecomNew call used for BuySell.
                sop.OrderTradeTypeString = RecommendationTypes.GetOrderTypeForRecom(resData.BuySell).ToString();
                sop.RecommendationNo = "0";
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, "ResearchUtility_BasicOrderCast", ex);
            }

            return sop;
        }

        /// <summary>
        /// Creates only call-level order defaults: delivery, one valid day, empty exchange fields
        /// and recommendation number "0". No leg data is copied.
        /// </summary>
        public static OrderInfo InitilizeResearchData(AdvancedResearchCall resData)
        {
            // Created before the try, so it is returned even when filling fails. Example: a null
            // resData throws at ResearchCode after OrderType, ValidDays and InitiatedBy are
            // already set, and that partly filled object is returned.
            OrderInfo researchOrderInfo = new OrderInfo();
            try
            {
                researchOrderInfo.OrderType = Constants.OrderType.Delivery;
                researchOrderInfo.ValidDays = 1;
                researchOrderInfo.InitiatedBy = Constants.LoginID;
                researchOrderInfo.CallCode = resData.ResearchCode;
                researchOrderInfo.ExchangeToken = string.Empty;
                researchOrderInfo.ExchangeCode = string.Empty;
                researchOrderInfo.OrderTradeTypeString = string.Empty;
                researchOrderInfo.RecommendationNo = "0";
            }
            catch (Exception ex)
            {
                // This catch logs with GlobalEvents.CallStack() as context rather than a fixed
                // method name.
                GlobalEvents.LogEvent(GeneralEvents.Reference, GlobalEvents.CallStack(), ex);
            }

            return researchOrderInfo;
        }

        /// <summary>
        /// Builds one OrderInfo per Options leg whose side is BUY or SELL. Returns null, after
        /// showing a warning, as soon as a handled leg's exchange feed is not Active. Otherwise
        /// returns a list, which may be empty.
        /// </summary>
        public static List<OrderInfo> InitilizeOrderList(AdvancedResearchCall resData)
        {
            // These locals are shared by every leg, and each one is reassigned by TryParse before
            // it is read.
            int _intNoOfLots;
            double _tp, _tp2, _stoploss, _targetprice;

            List<OrderInfo> orderList = new List<OrderInfo>();
            // This first object is never added; each accepted leg gets its own new OrderInfo
            // below.
            OrderInfo basicOrderInfo = new OrderInfo();

            // This loop is outside any try, so a null resData or a null leg list throws to the
            // caller instead of being logged.
            foreach (var researchData in resData.lstAdvanceResearchLegs)
            {
                // With two arguments this calls the private overload. That overload returns false
                // only when a scrip name was found for the token, so only legs with a known scrip
                // are processed.
                if (CheckFeedRights(researchData.Exchange, researchData.ScripToken) == false)
                {
                    // The try covers a single leg, so a leg that throws is logged and skipped
                    // while the loop goes on.
                    try
                    {
                        // Starts at -1 so that an exchange missing from this switch is never
                        // Active and causes the null return. Unlike the public CheckFeedRights,
                        // Pending is not accepted here.
                        Constants.TradeStatus tradestatus = (Constants.TradeStatus)(-1);
                        // Only the six primary names are listed. An alias such as NC or NF leaves
                        // the status at -1 and makes the method return null, even though the
                        // private CheckFeedRights let that leg through.
                        switch (researchData.Exchange)
                        {
                            case Constants.NSE:
                                tradestatus = Feeds.NseFeedDataRights;
                                break;

                            case Constants.BSE:
                                tradestatus = Feeds.BseFeedDataRights;
                                break;

                            case Constants.NSEFO:
                                tradestatus = Feeds.NseFoFeedDataRights;
                                break;

                            case Constants.BSEFO:
                                tradestatus = Feeds.BseFoFeedDataRights;
                                break;

                            case Constants.MCX:
                                tradestatus = Feeds.McxFeedDataRights;
                                break;

                            case Constants.NCDEX:
                                tradestatus = Feeds.NcdexFeedDataRights;
                                break;
                        }

                        // Example: an NSE leg with a Pending feed shows the warning and returns
                        // null, although the public CheckFeedRights counts Pending as granted.
                        if (tradestatus != Constants.TradeStatus.Active)
                        {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(StringConstants.STR_CEASEFEEDS, Constants.AppTitle,
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                            // The whole list is dropped, including orders already built for
                            // earlier legs.
                            return null;
                        }

                        // Non-options legs are skipped without an order. A null Segment throws and
                        // is logged for that leg only.
                        if (researchData.Segment.ToUpper().Trim() == Constants.InstrumentType.Options.ToString().ToUpper())
                        {
                            // Only the BUY and SELL texts pass. A leg marked with the long or
                            // short constants that CalculateTarget accepts gets no order here.
                            if (researchData.BuySell.ToUpper().Trim() == RecommendationTypes.Buy.ToUpper() || researchData.BuySell.ToUpper().Trim() == RecommendationTypes.Sell.ToUpper())
                            {
                                // A new object per leg, so list entries are not shared.
                                basicOrderInfo = new OrderInfo();
                                basicOrderInfo.Exchange = researchData.Exchange;
                                basicOrderInfo.ScripCode = researchData.ScripCode;
                                basicOrderInfo.ScripToken = researchData.ScripToken;
                                basicOrderInfo.OppTradeType = Constants.GetOpp(basicOrderInfo.OppTradeType);
                                basicOrderInfo.OrderType = Constants.OrderType.Delivery;
                                basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Limit;
                                // CustomerId is set only in this builder, not in
                                // CastauthReqToResponse.
                                basicOrderInfo.CustomerId = Constants.CustomerId;
                                basicOrderInfo.OrderTradeType = RecommendationTypes.GetOrderTypeForRecom(researchData.BuySell);
                                if (int.TryParse(researchData.Quantity, out _intNoOfLots))
                                {
                                    basicOrderInfo.NoOfShares = _intNoOfLots;
                                }
                                // A CallStatus outside CloseCallStatus throws, and that leg is
                                // logged and skipped.
                                var callTypeCode =
                                    (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus),
                                        researchData.CallStatus.Trim(), true);

                                if (callTypeCode == ResearchUtility.CloseCallStatus.OP)
                                {
                                    if (!double.TryParse(researchData.EntryPriceMin, out _tp))
                                    {
                                        _tp = 0;
                                    }

                                    if (!double.TryParse(researchData.EntryPriceMax, out _tp2))
                                    {
                                        _tp2 = 0;
                                    }

                                    if (_tp != 0 && _tp2 != 0)
                                    {
                                        switch (basicOrderInfo.OrderTradeType)
                                        {
                                            case Constants.OrderTradeType.BUY:
                                            // COVER prices like BUY, and SHORT and SQUAREOFFSELL
                                            // price like SELL, although GetOrderTypeForRecom
                                            // itself only returns BUY, SELL or None.
                                            case Constants.OrderTradeType.COVER:
                                                if (_tp < _tp2)
                                                {
                                                    basicOrderInfo.OrderPrice = researchData.EntryPriceMin;
                                                }

                                                else
                                                {
                                                    basicOrderInfo.OrderPrice = researchData.EntryPriceMax;
                                                }
                                                break;
                                            case Constants.OrderTradeType.SELL:
                                            case Constants.OrderTradeType.SHORT:
                                            case Constants.OrderTradeType.SQUAREOFFSELL:
                                                if (_tp < _tp2)
                                                {
                                                    basicOrderInfo.OrderPrice = researchData.EntryPriceMax;
                                                }

                                                else
                                                {
                                                    basicOrderInfo.OrderPrice = researchData.EntryPriceMin;
                                                }
                                                break;
                                        }

                                        basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                                    }
                                    else
                                    {
                                        // Same single-bound rule as CastauthReqToResponse: a zero
                                        // lower bound takes the upper string as it is.
                                        if (_tp == 0)
                                        {
                                            basicOrderInfo.OrderPrice = researchData.EntryPriceMax;
                                        }
                                        else
                                            basicOrderInfo.OrderPrice = researchData.EntryPriceMin;
                                        basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                                    }
                                }
                                else if (callTypeCode == ResearchUtility.CloseCallStatus.T1)
                                {
                                    if (!double.TryParse(researchData.TargetPrice1, out _targetprice))
                                    {
                                        _targetprice = 0;
                                    }

                                    // A zero target leaves the order at Limit with no OrderPrice.
                                    if (_targetprice != 0)
                                    {
                                        basicOrderInfo.OrderPrice = researchData.TargetPrice1;
                                        basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                                    }

                                }
                                else if (callTypeCode == ResearchUtility.CloseCallStatus.SL1)
                                {
                                    if (!double.TryParse(researchData.StopLoss1, out _stoploss))
                                    {
                                        _stoploss = 0;
                                    }

                                    if (_stoploss != 0)
                                    {
                                        basicOrderInfo.OrderPrice = researchData.StopLoss1;
                                        basicOrderInfo.OrderPriceType = Constants.OrderPriceType.Market;
                                    }
                                }

                                basicOrderInfo.ValidDays = 1;
                                basicOrderInfo.InitiatedBy = Constants.LoginID;
                                // CallCode comes from the call, not the leg, so every order in the
                                // list shares it.
                                basicOrderInfo.CallCode = resData.ResearchCode;
                                basicOrderInfo.ExchangeToken = researchData.ScripToken;
                                basicOrderInfo.ExchangeCode = researchData.Exchange;
                                basicOrderInfo.OrderTradeTypeString = RecommendationTypes.GetOrderTypeForRecom(researchData.BuySell).ToString();

                                basicOrderInfo.RecommendationNo = "0";

                                // Added only after every field is set, so a throw before this
                                // point leaves the list unchanged for that leg.
                                orderList.Add(basicOrderInfo);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalEvents.LogEvent(GeneralEvents.Reference, GlobalEvents.CallStack(), ex);
                    }
                }
            }

            // An empty list means no leg passed the scrip, segment and side checks. This differs
            // from the null returned for an inactive feed.
            return orderList;
        }

        /// <summary>
        /// Returns true when the exchange is null, not listed, or its scrip name lookup is empty,
        /// and also on any exception. Returns false only when a scrip name is found.
        /// </summary>
        private static bool CheckFeedRights(string exchange, string scripToken)
        {
            try
            {
                if (exchange != null)
                {
                    switch (exchange)
                    {
                        // Each group of aliases looks the token up under a single code, one of NC,
                        // BC, NF, BF, MX or NX. For example, NSE and NC legs resolve a token the
                        // same way.
                        case Constants.NSE:
                        case Constants.NC:
                            return string.IsNullOrEmpty(StringUtilites.GetScripName(Constants.NC, scripToken));
                        case Constants.BSE:
                        case Constants.BC:
                            return string.IsNullOrEmpty(StringUtilites.GetScripName(Constants.BC, scripToken));
                        case Constants.NSEFO:
                        case Constants.NF:
                            return string.IsNullOrEmpty(StringUtilites.GetScripName(Constants.NF, scripToken));
                        case Constants.BSEFO:
                        case Constants.BF:
                            return string.IsNullOrEmpty(StringUtilites.GetScripName(Constants.BF, scripToken));
                        case Constants.MCX:
                        case Constants.MX:
                        case Constants.MCXSX:
                            return string.IsNullOrEmpty(StringUtilites.GetScripName(Constants.MX, scripToken));
                        case Constants.NCDEX:
                        case Constants.NX:
                        case Constants.NCDEXSPOT:
                            return string.IsNullOrEmpty(StringUtilites.GetScripName(Constants.NX, scripToken));
                    }
                }
                // Reached for null and for exchanges not in the switch, including the currency
                // codes, so InitilizeOrderList always skips currency legs.
                return true;
            }
            catch (Exception ex)
            {
                GlobalEvents.LogEvent(GeneralEvents.Reference, GlobalEvents.CallStack(), ex);
                // A failure also counts as no scrip found, so the leg is skipped rather than
                // ordered.
                return true;
            }
        }

        /// <summary>
        /// Joins a min and a max price into one display string. STR_EMPTY is treated like an empty
        /// value. Both present gives "min, separator, max"; only one present gives that one;
        /// neither gives an empty string.
        /// </summary>
        private static string ConvertToDouble(string str1, string str2)
        {
            var result = string.Empty;

            if (!string.IsNullOrEmpty(str1) && str1 != StringConstants.STR_EMPTY && !string.IsNullOrEmpty(str2) && str2 != StringConstants.STR_EMPTY)
            {
                // Example: "100" and "102" give "100", then STR_PRICESEPARATOR, then "102", joined
                // with no spaces added.
                result = string.Concat(str1, StringConstants.STR_PRICESEPARATOR, str2);
            }
            else if (!string.IsNullOrEmpty(str1) && str1 != StringConstants.STR_EMPTY && (string.IsNullOrEmpty(str2) || str2 == StringConstants.STR_EMPTY))
            {
                result = str1;
            }
            else if ((string.IsNullOrEmpty(str1) || str1 == StringConstants.STR_EMPTY) && !string.IsNullOrEmpty(str2) && str2 != StringConstants.STR_EMPTY)
            {
                result = str2;
            }
            // When both sides are absent, no branch matches and the initial empty string is
            // returned.
            return result;
        }

    }
}
