/*
 * Routes a market-watch record's NetPositionDetails to the research component that matches the
 * user's current advisory menu, and sweeps or empties all of those components.
 * UpdatePriceInResearch reads the menu's product type in several switch blocks one after another.
 * For the intraday, momentum and positional menus, the underlying's exchange decides which of
 * three handlers gets the record. RemoveClosedCalls passes each component's open underlyings
 * through CheckForClosedCalls with one shared list, then hands that list to CollectClosedCalls.
 * ClearResearchCalls empties the same components and the Get_RW data, and resets two date fields.
 * All three methods catch and log exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        #region UpdatePriceInResearch
        /// <summary>
        /// Each of the five blocks below switches on the same product type, so one update can pass
        /// through several blocks. A product type missing from every block is silently ignored.
        /// Each component field used here is also swept in RemoveClosedCalls and cleared in
        /// ClearResearchCalls, so a new component has to be added in all three places.
        /// </summary>
        public void UpdatePriceInResearch(MarketWatchVO objMarketWatchVO)
        {
            try
            {
                // GetCurrentUserMenu is called again for every block and every switch, so the
                // product type is read fresh each time. When the menu is null or cl is not true,
                // the update is dropped with nothing logged.
                if (GeneralFunctions.GetCurrentUserMenu() != null)
                {
                    if (cl == true)
                    {
                        switch (GeneralFunctions.GetCurrentUserMenu().currentProductType)
                        {
                            case ViewConstants.MENU_ADVISORY_INTRADAY:                                                                
                                   // Only NSE, NFO, BSE and BFO underlyings reach objResIntraday.
                                   // For example, an MCX underlying under the intraday menu fails
                                   // this test and breaks, matches no case in the second block,
                                   // goes to objResIntradayComm in the third, and fails the
                                   // CDS/BCD test in the fifth. So exactly one intraday handler
                                   // receives it. Calling Equals on a null Unique_Underlying would
                                   // throw into the catch and skip every later block.
                                   if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NSE) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NFO) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BSE) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BFO))
                                        objResIntraday.UpdateCall(objMarketWatchVO.NetPositionDetails);                          
                                break;
                            case ViewConstants.MENU_ADVISORY_BTSTSELL:
                                // Cases without an exchange test, like this one, pass the details
                                // on whatever exchange the underlying is on.
                                objResBTST.UpdateCall(objMarketWatchVO.NetPositionDetails);                               
                                break;
                            case ViewConstants.MENU_ADVISORY_MULTIINTRADAYDELIVERY:
                                objResMID.UpdateCall(objMarketWatchVO.NetPositionDetails);                               
                                break;
                            case ViewConstants.MENU_ADVISORY_MOMENTUM_TRADING:
                                // Momentum uses the same three-way split as intraday.
                                // NSE/NFO/BSE/BFO underlyings go to objResMomentum here, MCX/NCDEX
                                // ones to objResMomentumComm in the third block, and CDS/BCD ones
                                // to objCurrMomentum in the fifth. An underlying on any other
                                // exchange reaches no momentum handler.
                                if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NSE) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NFO) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BSE) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BFO))
                                    objResMomentum.UpdateCall(objMarketWatchVO.NetPositionDetails);                                
                                break;
                            case ViewConstants.MENU_ADVISORY_PTV:
                                objResPremiumTechnicalView.UpdateCall(objMarketWatchVO.NetPositionDetails);                               
                                break;
                            case ViewConstants.MENU_ADVISORY_POSITIONAL:
                                // Positional uses the same split. This block takes
                                // NSE/NFO/BSE/BFO, the third block sends MCX/NCDEX to
                                // objResPositionalComm, and the fifth sends CDS/BCD to
                                // objCurrSmartChart.
                                if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NSE) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NFO) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BSE) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BFO))
                                    objResPositional.UpdateCall(objMarketWatchVO.NetPositionDetails);                                
                                break;
                            case ViewConstants.MENU_ADVISORY_HOT_CHOCOLATES:
                                objResHotChocolates.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_SMARTTRADE:
                                objResSmartTradeIdeas.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_250SMARTPORTFOLIO:
                                objResSmartTrade250.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_500SMARTPORTFOLIO:
                                objResSmartTrade500.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_SMARTTRADE_MEGA:
                                objResSmartTradeMega.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_STOCK_IDEAS:
                                objResStockIdeas.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;                            
                            case ViewConstants.MENU_ADVISORY_DELIVERY_SERIES:
                                // This component is fed through UpdateAdvCall rather than
                                // UpdateCall, as are the Nifty strategy, spread and pair-trading
                                // cases and the cross-currency and option-strategy cases below.
                                // Keep the same method if a case is moved between blocks.
                                objResDeliverySeries.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_NIFTY_FUTURES:
                                objResNiftyDerivatives.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_NIFTYOPT_STARTEGY:
                                objResNiftyDerivStrategy.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_NIFTYFUT_SPREAD:
                                objResInterCommSpread.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_NIFTYFUT_PAIRTRADING:
                                objResNiftyPairTrading.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                                break;
                            case ViewConstants.MENU_ADVISORY_ALPHARESEARCH_DELIVERY:
                                objResAlphaDelivery.UpdateCall(objMarketWatchVO.NetPositionDetails);
                                break;
                        }
                    }
                }


                // The second block runs whatever the first block did. The derivative-idea product
                // type is handled only here.
                if (GeneralFunctions.GetCurrentUserMenu() != null && cl == true)
                {
                    switch (GeneralFunctions.GetCurrentUserMenu().currentProductType)
                    {
                        case ViewConstants.MENU_ADVISORY_NIFTYOPT_STARTEGY:
                            objResNiftyDerivStrategy.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_NIFTYFUT_PAIRTRADING:
                            objResNiftyPairTrading.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_DERIVATIVE_IDEA:
                            objResDerivativeIdea.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                    }
                }

                // In the third block, the exchange-filtered cases accept only MCX and NCDEX
                // underlyings, which complements the NSE/NFO/BSE/BFO tests in the first block for
                // the same menus.
                if (GeneralFunctions.GetCurrentUserMenu() != null && cl == true)
                {
                    switch (GeneralFunctions.GetCurrentUserMenu().currentProductType)
                    {
                        case ViewConstants.MENU_ADVISORY_INTRADAY:
                            // For example, with the intraday menu and an NSE underlying, this test
                            // fails and nothing is sent here, because the first block has already
                            // routed that underlying to objResIntraday.
                            if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_MCX) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NCDEX))
                                objResIntradayComm.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_MOMENTUM_TRADING:
                            if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_MCX) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NCDEX))
                                objResMomentumComm.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_COMM_DTC:
                            objResCommDTC.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_POSITIONAL:
                            if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_MCX) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_NCDEX))
                                objResPositionalComm.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_NIFTYFUT_SPREAD:
                            objResInterCommSpread.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                            break;
                    }
                }


                // None of the product types in this block appears in any other block, and none is
                // filtered by exchange.
                if (GeneralFunctions.GetCurrentUserMenu() != null && cl == true)
                {
                    switch (GeneralFunctions.GetCurrentUserMenu().currentProductType)
                    {
                        case ViewConstants.MENU_ADVISORY_DAILY:
                            objCurrPositional.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                       case ViewConstants.MENU_ADVISORY_DIRECTIONAL_COMMODITIES:
                            objDirectional.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_SPECIAL_RESEARCH:
                            objSpecialResearch.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_CCIDEAS:
                            objCrossCurrency.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_OPTIONIDEAS:
                            objOptions.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;                     
                        case ViewConstants.MENU_ADVISORY_OPTIONSTRATEGY:
                            objOptionStrategy.UpdateAdvCall(objMarketWatchVO.NetPositionDetails);
                            break;
                    }
                }
               
                // The last block takes CDS and BCD underlyings for the intraday, momentum and
                // positional menus. Together the three exchange groups decide which one of each
                // menu's three handlers is used.
                if (GeneralFunctions.GetCurrentUserMenu() != null && cl == true)
                {
                    switch (GeneralFunctions.GetCurrentUserMenu().currentProductType)
                    {                       
                        case ViewConstants.MENU_ADVISORY_INTRADAY:
                            if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_CDS) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BCD))
                                objCurrIntraday.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_MOMENTUM_TRADING:
                            if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_CDS) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BCD))
                                objCurrMomentum.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;
                        case ViewConstants.MENU_ADVISORY_POSITIONAL:
                            if (objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_CDS) || objMarketWatchVO.NetPositionDetails.Unique_Underlying.Equals(ViewConstants.EXCHANGE_BCD))
                                objCurrSmartChart.UpdateCall(objMarketWatchVO.NetPositionDetails);
                            break;                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Builds one log line from the message, the target site, the stack trace and the
                // inner exception. The conditionals avoid dereferencing a null TargetSite or
                // InnerException, and a null operand adds nothing to a C# string concatenation.
                // The try covers every block, so a throw from any handler ends this update without
                // reaching later blocks and is not rethrown.
                GeneralEvents.Reference.WriteToLog(this, ViewConstants.ERROR + ex.Message + ViewConstants.TARGETSITE + (ex.TargetSite != null ? ex.TargetSite.ToString() : null) + ViewConstants.SOURCE + ex.StackTrace + ViewConstants.INNEREXCEPTION + (ex.InnerException != null ? ex.InnerException.ToString() : null));
            }
        }
        #endregion

        #region Checking OrderCloseTime in Calls and Updating them in Retriver
        /// <summary>
        /// Sweeps the same components that UpdatePriceInResearch feeds. Each component's
        /// GetOpenUnderlyings result is checked against one list, and the list goes on only if
        /// something was put into it.
        /// </summary>
        public void RemoveClosedCalls()
        {
            try
            {
                // A single list is handed to every check below, so whatever the checks add from
                // all components builds up for one CollectClosedCalls call.
                List<string> closedCallIds = GeneralFunctions.GetEmptyList();

                // If any component's GetOpenUnderlyings or check throws, the remaining checks and
                // the CollectClosedCalls step are skipped. Anything gathered up to that point is
                // dropped with the local list.
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResIntraday.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResIntradayComm.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResBTST.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResMID.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResPositional.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResPositionalComm.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResMomentum.GetOpenUnderlyings());                
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResMomentumComm.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResPremiumTechnicalView.GetOpenUnderlyings());            
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResHotChocolates.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResSmartTradeIdeas.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResStockIdeas.GetOpenUnderlyings());                                  
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResDeliverySeries.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResNiftyDerivatives.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResSmartTrade250.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResSmartTrade500.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResSmartTradeMega.GetOpenUnderlyings());                
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResNiftyDerivStrategy.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResInterCommSpread.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResNiftyPairTrading.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResDerivativeIdea.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResCommDTC.GetOpenUnderlyings());                                
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objResAlphaDelivery.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objCurrPositional.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objDirectional.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objSpecialResearch.GetOpenUnderlyings());                
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objCrossCurrency.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objOptions.GetOpenUnderlyings());                
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objOptionStrategy.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objCurrIntraday.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objCurrMomentum.GetOpenUnderlyings());
                GeneralListFunctions.CheckForClosedCalls(closedCallIds, objCurrSmartChart.GetOpenUnderlyings());
                
                // When the total count is zero, neither Get_RW nor CollectClosedCalls is called,
                // so a sweep that finds nothing does no further work.
                if (GeneralFunctions.GetTotalCount(closedCallIds) > 0)
                    GeneralFunctions.CollectClosedCalls(GeneralFunctions.Get_RW(), closedCallIds);
            }
            catch (Exception ex)
            {
                // Unlike the update path, this logs only the message and the stack trace, without
                // the target site or the inner exception.
                GeneralEvents.Reference.WriteToLog(this, ViewConstants.ERROR + ex.Message + ViewConstants.SOURCE + ex.StackTrace);
            }
        }
        #endregion


        #region ClearResearchCalls

        /// <summary>
        /// Empties the components in the same order as RemoveClosedCalls. It then clears the Get_RW
        /// data and resets MaxCreateDate and MaxUpdateDate.
        /// </summary>
        public void ClearResearchCalls()
        {
            try{

                // A throw from any component's ClearResearchCalls leaves the earlier components
                // cleared and the later ones untouched. It also skips the ClearData call and both
                // field resets, and the catch only logs it.
                objResIntraday.ClearResearchCalls();
                objResIntradayComm.ClearResearchCalls();
                objResBTST.ClearResearchCalls();
                objResMID.ClearResearchCalls();
                objResPositional.ClearResearchCalls();
                objResPositionalComm.ClearResearchCalls();
                objResMomentum.ClearResearchCalls();
                objResMomentumComm.ClearResearchCalls();
                objResPremiumTechnicalView.ClearResearchCalls();
                objResHotChocolates.ClearResearchCalls();
                objResSmartTradeIdeas.ClearResearchCalls();
                objResStockIdeas.ClearResearchCalls();
                objResDeliverySeries.ClearResearchCalls();
                objResNiftyDerivatives.ClearResearchCalls();
                objResSmartTrade250.ClearResearchCalls();
                objResSmartTrade500.ClearResearchCalls();
                objResSmartTradeMega.ClearResearchCalls();
                objResNiftyDerivStrategy.ClearResearchCalls();
                objResInterCommSpread.ClearResearchCalls();
                objResNiftyPairTrading.ClearResearchCalls();
                objResDerivativeIdea.ClearResearchCalls();
                objResCommDTC.ClearResearchCalls();
                objResAlphaDelivery.ClearResearchCalls();
                objCurrPositional.ClearResearchCalls();
                objDirectional.ClearResearchCalls();
                objSpecialResearch.ClearResearchCalls();
                objCrossCurrency.ClearResearchCalls();
                objOptions.ClearResearchCalls();
                objOptionStrategy.ClearResearchCalls();
                objCurrIntraday.ClearResearchCalls();
                objCurrMomentum.ClearResearchCalls();
                objCurrSmartChart.ClearResearchCalls();

                // This step and the two field resets run only after every component call above has
                // returned without throwing.
                GeneralFunctions.ClearData(GeneralFunctions.Get_RW());
                MaxCreateDate = string.Empty;
                MaxUpdateDate = string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(this, ViewConstants.ERROR + ex.Message + ViewConstants.SOURCE + ex.StackTrace);
            }
        }
        #endregion
    }
}
