/*
 * Sends research calls on to watch-list events, call highlighting and order windows, and parses
 * research-sync records. The MWScrip overloads raise a scrip event right away when the caller says
 * the scrip exists. Otherwise they raise it only if the user's ReportScrip setting is on and the
 * shared DPSR report table has a row matching the call's scrip, or any leg's scrip for advanced
 * calls. HighlightCall and PlaceOrderOnResearchCall both switch on a product-type id. The first
 * raises OnHighlightCall with a module name; the second fetches the call from the handler field
 * chosen by the id (and by instrument for three ids) and passes it to OrderWindowCreator.
 * ParseResearchSync groups raw sync records into sorted lists by tag. The reporting, highlighting,
 * ordering and parsing methods catch their exceptions and report them through
 * GeneralEvents.Reference instead of throwing.
 */
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.MenuContainer;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        /// <summary>
        /// Raises OnScripinMW with the call when a handler is attached; with no subscribers nothing
        /// happens. ReportScrip also calls it after a report-table match, so the direct path and
        /// the filtered path both end here.
        /// </summary>
        private void MWScrip(SimpleResearchCall e)
        {
            #region MasterWatch-ScripChanged
            // The null check prevents a NullReferenceException when no handler is subscribed.
            if (OnScripinMW != null)
            {
                OnScripinMW(e);
            }
            #endregion

        }


        /// <summary>
        /// Entry point for simple calls. When isExist is true the event fires with no further
        /// checks. When it is false, the event fires only if the ReportScrip setting is on and the
        /// report table matches; otherwise the call is dropped without notice. This method has no
        /// try/catch, so an exception thrown by a handler on the isExist path reaches the caller,
        /// while the ReportScrip path catches its own errors.
        /// </summary>
        public void MWScrip(bool isExist, SimpleResearchCall rCall)
        {
            if (isExist)
            {
                this.MWScrip(rCall);
            }
            else
            {
                // Read from the UserDataSetting singleton on every call, so a change to the
                // setting applies to the next call.
                if (DataModel.UserDataSetting.Instance.ReportScrip)
                {
                    #region MasterWatch-ScripChanged
                    ReportScrip(rCall);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Makes the same decision as the simple overload but uses the advanced-call event and the
        /// leg-by-leg report lookup.
        /// </summary>
        public void MWScrip(bool isExist, AdvancedResearchCall rCall)
        {
            if (isExist)
            {
                this.MWScrip(rCall);
            }
            else
            {
                if (DataModel.UserDataSetting.Instance.ReportScrip)
                {
                    #region MasterWatch-ScripChanged
                    ReportScrip(rCall);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Raises OnScripinMWAdvCall, an event separate from the simple-call one, so a subscriber
        /// must attach to both to see every kind of call.
        /// </summary>
        private void MWScrip(AdvancedResearchCall e)
        {
            #region MasterWatch-ScripChanged
            if (OnScripinMWAdvCall != null)
            {
                OnScripinMWAdvCall(e);
            }
            #endregion

        }


        /// <summary>
        /// Raises the simple-call event only when the shared report table has a row whose DisplayAs
        /// equals the call's Instrument and whose ScripToken equals its ScripToken. Three guards
        /// must pass first: the table has columns, and the columns named by ReportScripTableName
        /// and ScripTickColumnName both exist. If any guard fails, there is no event and no error.
        /// </summary>
        private void ReportScrip(SimpleResearchCall e)
        {
            try
            {

                // The table is reached through the GlobalObjects singleton cast to PreRequest; if
                // oDPSR is not a PreRequest, the cast throws and the catch below reports it.
                if (((PreRequest)GlobalObjects.Instance.oDPSR).dtDPSRReport.Columns.Count > 0)
                {
                    #region Report Scrip (All)
                    if (((PreRequest)GlobalObjects.Instance.oDPSR).dtDPSRReport.Columns[GeneralEvents.ReportScripTableName] != null)
                    {
                        if (((PreRequest)GlobalObjects.Instance.oDPSR).dtDPSRReport.Columns[GeneralEvents.ScripTickColumnName] != null)
                        {

                            // Builds a DataTable.Select filter by wrapping the raw values in
                            // quotes. For example, Instrument X and token 123 give DisplayAs =
                            // 'X'AND ScripToken ='123', so the token is compared as a string
                            // literal.
                            string strCondition = "DisplayAs = " + "'" + e.Instrument + "'" + "AND ScripToken =" + "'" + e.ScripToken + "'";
                            // Select returns all matching rows, but only whether at least one
                            // exists matters here.
                            if (((PreRequest)GlobalObjects.Instance.oDPSR).dtDPSRReport.Select(strCondition).Length > 0)
                            {
                                MWScrip(e);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception objException)
            {
                // Errors are reported under the MasterWatch module with their stack trace and are
                // not rethrown, so the caller never sees them.
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.MasterWatch, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
            }
        }

        /// <summary>
        /// Fires the advanced-call event when at least one leg's Instrument and ScripToken match a
        /// report-table row. Unlike the simple overload, it does not first check that the table or
        /// its columns exist, so a missing column makes Select throw and the catch reports it. An
        /// empty leg list means no event.
        /// </summary>
        private void ReportScrip(AdvancedResearchCall e)
        {
            try
            {
                bool isScripFound = false;
                // The loop stops at the first matching leg, so the event fires at most once per
                // call however many legs match.
                foreach (ResearchCallBaseData BaseData in e.ResearchCallLegsData)
                {
                    // Each leg is matched on its own Instrument and ScripToken, using the same
                    // filter format as the simple overload.
                    string strCondition = "DisplayAs = " + "'" + BaseData.Instrument + "'" + "AND ScripToken =" + "'" + BaseData.ScripToken + "'";
                    if (((PreRequest)GlobalObjects.Instance.oDPSR).dtDPSRReport.Select(strCondition).Length > 0)
                    {
                        isScripFound = true;
                        break;
                    }
                }
                if (isScripFound)
                {
                    MWScrip(e);
                }
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.MasterWatch, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
            }
        }

        /// <summary>
        /// Raises OnHighlightCall once for each distinct (MasterResearchId, DisplayAs) pair,
        /// passing the id and a module name chosen by the id. A product id that appears with two
        /// different DisplayAs values therefore raises the event twice. Ids that match no case
        /// raise nothing.
        /// </summary>
        public void HighlightCall(List<ResSqOffData> objResearchList)
        {
            try
            {
                // Distinct on an anonymous type compares both properties by value, so an entry
                // counts as a duplicate only when both id and DisplayAs match. DisplayAs is
                // carried along but not used below. A null list, or a null element in it, throws
                // here, outside the inner try, and the outer catch reports it.
                foreach (var distinctResearch in objResearchList.Select(call => new { key = call.MasterResearchId, value = call.DisplayAs }).Distinct())
                {
                    // key is treated as a string here and in the switch; if it is null, ToString
                    // throws and the inner catch reports it, skipping only this entry.
                    string productResearchType = distinctResearch.key.ToString();
                    try
                    {
                        if (string.IsNullOrEmpty(productResearchType))
                        {
                            productResearchType = distinctResearch.key;
                        }
                        #region High Light Research Calls
                        if (productResearchType != null)
                        {
                            // Case labels on a string switch must be compile-time constants, so
                            // these ResearchCallProductType members are const strings.
                            // FUTURESTRATEGYID and NIFTIES_CASHID map to CommodityResearch.
                            // MOMENTUM_PICKSID, DIRECTIONALID, SPECIAL_RESEARCHID, OPTIONSID,
                            // CROSS_CURRENCYID and OPTION_STRATEGYID map to CurrencyResearch.
                            // INTERMARKETSPREADSID, RESEARCHIDEASID and CURR_POSITIONALID map to
                            // Derivativeplaceorder. Every other listed id maps to
                            // ResearchAnalysis.
                            switch (productResearchType)
                            {
                                case ResearchCallProductType.RESANALISYSTMODULEID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.AFTERNOONDELIVERYID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.BTST_DELIVERYID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.CUSTOMSEARCHID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }
                                case ResearchCallProductType.FUTURESTRATEGYID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CommodityResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.INTRADAY_TRADERID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }
                                case ResearchCallProductType.MOMENTUM_PICKSID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CurrencyResearch);
                                        }
                                        break;
                                    }
                                case ResearchCallProductType.SHARE250ID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.SHARE500ID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.SMART_TRADE_COMPLETEMEGAID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }
                                case ResearchCallProductType.SMART_TRADE_IDEASID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }
                                case ResearchCallProductType.SMART_TRADE_WEALTH_EQ_PURTIONID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.STOCK_IDEASID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.DELIVERY_SERIESID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.DERIVATIVESID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.FUTUREINDEXID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.INTERMARKETSPREADSID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.Derivativeplaceorder);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.NIFTIES_CASHID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CommodityResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.RESEARCHIDEASID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.Derivativeplaceorder);
                                        }
                                        break;
                                    }
                                case ResearchCallProductType.CURR_POSITIONALID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.Derivativeplaceorder);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.DIRECTIONALID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CurrencyResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.SPECIAL_RESEARCHID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CurrencyResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.OPTIONSID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CurrencyResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.CROSS_CURRENCYID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CurrencyResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.OPTION_STRATEGYID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.CurrencyResearch);
                                        }
                                        break;
                                    }

                                case ResearchCallProductType.PREMIUMTECHNICALVIEWID:
                                    {
                                        if (OnHighlightCall != null)
                                        {
                                            OnHighlightCall(productResearchType, GeneralEvents.ResearchAnalysis);
                                        }
                                        break;
                                    }
                            }
                        }
                        #endregion
                    }
                    catch (Exception objException)
                    {
                        // Per-entry catch: a failure while handling one pair, such as a throwing
                        // handler, is reported and the loop goes on to the next pair.
                        GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.ResearchAnalysis, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
                    }
                }
            }
            catch (Exception objException)
            {
                // Reached only when building or enumerating the distinct set fails, which ends the
                // whole loop.
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.ResearchAnalysis, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
            }
        }

        /// <summary>
        /// This method places order for a particular instrument of particular call
        /// </summary>
        /// <param name="masterResearchID">MasterResearchId of call for which order needs to be placed</param>
        /// <param name="instrument">instrument for which we need to place order</param>
        public void PlaceOrderOnResearchCall(string productType, string masterResearchID, string instrument)
        {
            // The product id decides which handler field supplies the call and whether it is
            // fetched as a simple or an advanced call; C# then picks the CreateOrderRow overload
            // from that return type. An id that matches no case opens no window. A null instrument
            // matters only in the three instrument-dependent cases, where ToUpper throws and the
            // catch below reports it.
            try
            {
                if (productType != null)
                {
                    switch (productType)
                    {
                        // For RESANALISYSTMODULEID, CUSTOMSEARCHID and INTRADAY_TRADERID, the
                        // instrument chooses among three handlers: one for COMMODITY, one for
                        // CURRENCY, and a default for any other value, including an unrecognised
                        // one. The enum member names are upper-cased and compared with the
                        // upper-cased instrument, so "commodity" and "Commodity" both select the
                        // commodity handler.
                        case ResearchCallProductType.RESANALISYSTMODULEID:
                            {
                                if (string.Equals(instrument.ToUpper(), Constants.InstrumentType.COMMODITY.ToString().ToUpper()))
                                {
                                    this.CreateOrderRow(objResIntradayComm.
                                    GetSimpleResearchCall(masterResearchID));
                                }
                                else
                                    if (string.Equals(instrument.ToUpper(), Constants.InstrumentType.CURRENCY.ToString().ToUpper()))
                                    {
                                        this.CreateOrderRow(objCurrIntraday.
                                        GetSimpleResearchCall(masterResearchID));
                                    }
                                    else
                                    {
                                        this.CreateOrderRow(objResIntraday.
                                        GetSimpleResearchCall(masterResearchID));
                                    }

                                break;
                            }

                        // For the remaining ids the handler is fixed whatever the instrument, and
                        // masterResearchID is passed unchanged to that handler's lookup.
                        case ResearchCallProductType.AFTERNOONDELIVERYID:
                            {
                                this.CreateOrderRow(objResBTST.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.BTST_DELIVERYID:
                            {
                                this.CreateOrderRow(objResMID.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.CUSTOMSEARCHID:
                            {
                                if (string.Equals(instrument.ToUpper(), Constants.InstrumentType.COMMODITY.ToString().ToUpper()))
                                {
                                    this.CreateOrderRow(objResMomentumComm.
                                    GetSimpleResearchCall(masterResearchID));
                                }
                                else
                                    if (string.Equals(instrument.ToUpper(), Constants.InstrumentType.CURRENCY.ToString().ToUpper()))
                                    {
                                        this.CreateOrderRow(objCurrMomentum.
                                        GetSimpleResearchCall(masterResearchID));
                                    }
                                    else
                                    {
                                        this.CreateOrderRow(objResMomentum.
                                        GetSimpleResearchCall(masterResearchID));
                                    }
                                break;
                            }
                        case ResearchCallProductType.FUTURESTRATEGYID:
                            {
                                this.CreateOrderRow(objResCommDTC.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.INTRADAY_TRADERID:
                            {
                                if (string.Equals(instrument.ToUpper(), Constants.InstrumentType.COMMODITY.ToString().ToUpper()))
                                {
                                    this.CreateOrderRow(objResPositionalComm.
                                    GetSimpleResearchCall(masterResearchID));
                                }
                                else
                                    if (string.Equals(instrument.ToUpper(), Constants.InstrumentType.CURRENCY.ToString().ToUpper()))
                                    {
                                        this.CreateOrderRow(objCurrSmartChart.
                                        GetSimpleResearchCall(masterResearchID));
                                    }
                                    else
                                    {
                                        this.CreateOrderRow(objResPositional.
                                        GetSimpleResearchCall(masterResearchID));
                                    }

                                break;
                            }
                        case ResearchCallProductType.SHARE250ID:
                            {
                                this.CreateOrderRow(objResAlphaDelivery.
                                GetSimpleResearchCall(masterResearchID));
                                break;

                            }

                        case ResearchCallProductType.SHARE500ID:
                            {
                                this.CreateOrderRow(objResHotChocolates.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.SMART_TRADE_COMPLETEMEGAID:
                            {
                                this.CreateOrderRow(objResSmartTradeIdeas.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }
                        case ResearchCallProductType.SMART_TRADE_IDEASID:
                            {
                                this.CreateOrderRow(objResSmartTrade250.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }
                        case ResearchCallProductType.SMART_TRADE_WEALTH_EQ_PURTIONID:
                            {
                                this.CreateOrderRow(objResSmartTrade500.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.STOCK_IDEASID:
                            {
                                this.CreateOrderRow(objResSmartTradeMega.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.DELIVERY_SERIESID:
                            {
                                this.CreateOrderRow(objResStockIdeas.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        // DERIVATIVESID, INTERMARKETSPREADSID, NIFTIES_CASHID, RESEARCHIDEASID,
                        // CROSS_CURRENCYID and MOMENTUM_PICKSID fetch with GetAdvancedResearchCall
                        // and so go through the AdvancedResearchCall overload; every other case
                        // opens a simple-call window.
                        case ResearchCallProductType.DERIVATIVESID:
                            {
                                this.CreateOrderRow(objResDeliverySeries.
                                GetAdvancedResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.FUTUREINDEXID:
                            {
                                this.CreateOrderRow(objResNiftyDerivatives.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.INTERMARKETSPREADSID:
                            {
                                this.CreateOrderRow(objResNiftyDerivStrategy.
                                GetAdvancedResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.NIFTIES_CASHID:
                            {
                                this.CreateOrderRow(objResInterCommSpread.
                                GetAdvancedResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.RESEARCHIDEASID:
                            {
                                this.CreateOrderRow(objResNiftyPairTrading.
                                GetAdvancedResearchCall(masterResearchID));
                                break;

                            }

                        case ResearchCallProductType.CURR_POSITIONALID:
                            {
                                this.CreateOrderRow(objResDerivativeIdea.
                                GetSimpleResearchCall(masterResearchID));
                                break;

                            }

                        case ResearchCallProductType.DIRECTIONALID:
                            {
                                this.CreateOrderRow(objCurrPositional.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.SPECIAL_RESEARCHID:
                            {
                                this.CreateOrderRow(objDirectional.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.OPTIONSID:
                            {
                                this.CreateOrderRow(objSpecialResearch.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.CROSS_CURRENCYID:
                            {
                                this.CreateOrderRow(objCrossCurrency.
                                GetAdvancedResearchCall(masterResearchID));
                                break;
                            }

                        case ResearchCallProductType.OPTION_STRATEGYID:
                            {
                                this.CreateOrderRow(objOptions.
                                    GetSimpleResearchCall(masterResearchID));
                                break;
                            }

                        // Case order does not matter in a C# switch, but each id may appear only
                        // once, because duplicate labels do not compile.
                        case ResearchCallProductType.MOMENTUM_PICKSID:
                            {
                                this.CreateOrderRow(objOptionStrategy.
                                    GetAdvancedResearchCall(masterResearchID));
                                break;
                            }
                        case ResearchCallProductType.PREMIUMTECHNICALVIEWID:
                            {
                                this.CreateOrderRow(objResPremiumTechnicalView.
                                GetSimpleResearchCall(masterResearchID));
                                break;
                            }
                            
                    }
                }

            }
            catch (Exception objException)
            {
                // Reported under ResearchAnalysis. CreateOrderRow catches its own errors, so this
                // catch mainly sees failures from the handler lookups and the instrument
                // comparison.
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.ResearchAnalysis, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
            }
        }

        /// <summary>
        /// Passes a simple call to the OrderWindowCreator singleton; a failure is reported under
        /// OrderView and does not propagate to PlaceOrderOnResearchCall.
        /// </summary>
        private void CreateOrderRow(SimpleResearchCall objSimpleResearchCall)
        {
            try
            {
                OrderWindowCreator.Instance.CreateNewOrderWindow(objSimpleResearchCall);
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.OrderView, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
            }
        }

        /// <summary>
        /// The advanced-call counterpart, with the same singleton and the same OrderView reporting.
        /// </summary>
        private void CreateOrderRow(AdvancedResearchCall objAdvancedResearchCall)
        {
            try
            {
                OrderWindowCreator.Instance.CreateNewOrderWindow(objAdvancedResearchCall);
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.OrderView, objException.StackTrace, GeneralEvents.ProgramError, objException.Message));
            }
        }

        /// <summary>
        /// Turns raw sync records into a dictionary from tag to a list of ResearchSync entries
        /// sorted by ProductType. Records without the GeneralEvents.Vanille02C marker are skipped.
        /// The layout read is tag^type,stamp|type,stamp; for example, tag^P2,s1|P1,s2 gives tag
        /// -&gt; [P1/s2, P2/s1]. Any malformed record stops the whole parse: the error is reported
        /// and null is returned, never a partial dictionary, so callers must handle null.
        /// </summary>
        private Dictionary<string, List<ResearchSync>> ParseResearchSync(List<string> sRec)
        {
            try
            {
                var researchSyncDb = new Dictionary<string, List<ResearchSync>>();
                string msg2Deal;
                foreach (string t in sRec)
                {
                    msg2Deal = t;
                    // The marker is searched for anywhere in the record text, not only at its
                    // start.
                    if (msg2Deal.Contains(GeneralEvents.Vanille02C))
                    {
                        // Only the first two '^'-separated parts are read, so text after a second
                        // '^' is ignored; a record with no '^' throws IndexOutOfRangeException at
                        // pairList[1].
                        var pairList = msg2Deal.Split("^".ToCharArray());
                        string[] pArray = pairList[1].Split("|".ToCharArray());
                        List<ResearchSync> inner = new List<ResearchSync>();
                        foreach (string sPair in pArray)
                        {
                            // Only the first two comma parts are used. A pair with no comma throws
                            // at pairs[1], and so does an empty segment such as the one a trailing
                            // '|' leaves.
                            String[] pairs = sPair.Split(",".ToCharArray());
                            ResearchSync researchSync = new ResearchSync();

                            researchSync.Tag = pairList[0];
                            researchSync.ProductType = pairs[0];
                            // ParseExact with the invariant culture requires the stamp to match
                            // ResearchSyncDateFormat exactly; a mismatch throws FormatException
                            // and stops the parse. MasterResearchID receives this DateTime, and it
                            // is the value used for de-duplication below.
                            researchSync.MasterResearchID = DateTime.ParseExact(pairs[1], GeneralEvents.ResearchSyncDateFormat, CultureInfo.InvariantCulture);
                            inner.Add(researchSync);
                        }
                        List<ResearchSync> newList;
                        // A tag seen again in a later record is merged into its existing list, not
                        // replaced.
                        if (researchSyncDb.TryGetValue(pairList[0], out newList))
                        {
                            // An incoming entry is added only if no entry in the list yet has the
                            // same MasterResearchID, and ProductType plays no part in this test.
                            // Any re-reads newList after each Add, so repeats within the same
                            // record are filtered too. For example, a list [s1] plus a record with
                            // s1, s2, s2 gains one s2.
                            foreach (var sync in inner.Where(sync => !newList.Any(existing => existing.MasterResearchID == sync.MasterResearchID)))
                            {
                                newList.Add(sync);
                            }
                            // The list is re-sorted after every merge and the sorted copy replaces
                            // the stored list. OrderBy is stable, so entries with equal
                            // ProductType keep their insertion order.
                            newList = newList.OrderBy(x => x.ProductType).ToList();
                            researchSyncDb[pairList[0]] = newList;
                        }
                        else
                        {
                            // First record for a tag: entries are stored sorted with no
                            // de-duplication, so a stamp repeated within this one record is kept
                            // twice.
                            newList = new List<ResearchSync>();
                            newList.AddRange(inner.OrderBy(x => x.ProductType).ToList());
                            researchSyncDb[pairList[0]] = newList;
                            // Clearing inner does not affect the stored list, which holds its own
                            // copy made by ToList and AddRange.
                            inner.Clear();
                        }
                    }
                }
                // A tag whose records were all skipped never appears, and an empty input list
                // gives an empty dictionary.
                return researchSyncDb;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Invoke(null, new MessageEvent(GeneralEvents.ResearchAnalysis, exception.StackTrace, GeneralEvents.ProgramError, exception.Message));
            }

            // Reached only after an exception has been caught and reported.
            return null;
        }


    }
}
