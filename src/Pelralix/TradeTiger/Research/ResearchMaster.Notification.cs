/*
 * Shows a research pop-up for a scrip when the logged-in customer holds a trade call on it. The
 * public method filters the shared list of trade calls by scrip code and exchange under a lock,
 * takes the first match and picks a research view object from that call's research type. For a few
 * types the instrument string also decides the view. The chosen view and the pop-up scrip name
 * from TradeCallHelpers go to another DisplayResearchNotification taking those two arguments, and
 * any exception is reported through GeneralMessages instead of being thrown.
 */
using System;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using InstrumentType = Pelralix.TradeTiger.Global.InstrumentType;
using System.Linq;
using Pelralix.TradeTiger.ReportServices;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        /// <summary>
        /// scripCode and exchangeForOrder must equal a call's Scripcode and Exchange exactly, with
        /// case counting, while instrument is compared after upper-casing. A null instrument throws
        /// only when it reaches the Intraday, Momentum or Positional branches, and that exception
        /// is caught and reported below.
        /// </summary>
        public void DisplayResearchNotification(string scripCode, string exchangeForOrder, string instrument)
        {
            try
            {
                List<GenResearchData> researchCalls;
                // The lock is taken on the list object itself, so it only guards against writers
                // that lock the same object. ToList builds the matches inside the lock, so the
                // rest of the method works on its own list while the shared one may change.
                lock (GeneralVariables.LoggedInCustomerTradeCalls)
                {
                    researchCalls = GeneralVariables.LoggedInCustomerTradeCalls.Where(x => x.Scripcode == scripCode && x.Exchange == exchangeForOrder).ToList();
                }
                if (researchCalls == null) return;
                // With no matching call the method returns without showing anything.
                if (researchCalls.Count() > 0)
                {
                    // Only the first match is used, in the shared list's order, even when several
                    // calls exist for the same scrip and exchange with different research types.
                    GenResearchData _desktopData = researchCalls[0];
                    string researchType = _desktopData.ResearchType;
                    // The switch compares strings exactly, so a null research type, a different
                    // casing or an unlisted type shows no pop-up and returns silently.
                    if (researchType != null)
                        switch (researchType)
                        {
                            case "Intraday":
                                // Both sides are upper-cased, so "cm", "Cm" and "CM" all pick
                                // objResIntradayComm. For example "cur" becomes "CUR", fails this
                                // test, matches the next one and picks objCurrIntraday. Any other
                                // instrument falls through to objResIntraday.
                                if (instrument.ToUpper() == InstrumentType.CM.ToString().ToUpper())
                                {
                                    // Every branch returns right after its display call, so one
                                    // invocation shows at most one pop-up.
                                    DisplayResearchNotification(objResIntradayComm, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                                }
                                if (instrument.ToUpper() == InstrumentType.CUR.ToString().ToUpper())
                                {
                                    DisplayResearchNotification(objCurrIntraday, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                                }
                                DisplayResearchNotification(objResIntraday, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            // Types without an instrument test use one view whatever the
                            // instrument is, so a null instrument is harmless here.
                            case "BTST":
                                DisplayResearchNotification(objResBTST, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "MID":
                                DisplayResearchNotification(objResMID, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Momentum":
                                // Momentum uses the same three-way split as Intraday: CM, then
                                // CUR, then the default view.
                                if (instrument.ToUpper() == InstrumentType.CM.ToString().ToUpper())
                                {
                                    DisplayResearchNotification(objResMomentumComm, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                                }
                                if (instrument.ToUpper() == InstrumentType.CUR.ToString().ToUpper())
                                {
                                    DisplayResearchNotification(objCurrMomentum, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                                }
                                DisplayResearchNotification(objResMomentum, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "PTV":
                                DisplayResearchNotification(objResPremiumTechnicalView, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "DTC":
                                DisplayResearchNotification(objResCommDTC, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Positional":
                                // Under Positional, CUR goes to objCurrSmartChart. The separate
                                // "Currency Positional" type further down is what reaches
                                // objCurrPositional.
                                if (instrument.ToUpper() == InstrumentType.CM.ToString().ToUpper())
                                {
                                    DisplayResearchNotification(objResPositionalComm, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                                }
                                if (instrument.ToUpper() == InstrumentType.CUR.ToString().ToUpper())
                                {
                                    DisplayResearchNotification(objCurrSmartChart, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                                }
                                DisplayResearchNotification(objResPositional, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "HC":
                                DisplayResearchNotification(objResHotChocolates, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "ST":
                                DisplayResearchNotification(objResSmartTradeIdeas, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "ST 250":
                                DisplayResearchNotification(objResSmartTrade250, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "ST 500":
                                DisplayResearchNotification(objResSmartTrade500, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "ST Mega":
                                DisplayResearchNotification(objResSmartTradeMega, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Delivery SI":
                                DisplayResearchNotification(objResStockIdeas, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Delivery Series":
                                DisplayResearchNotification(objResDeliverySeries, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "ND":
                                DisplayResearchNotification(objResNiftyDerivatives, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "NDS":
                                DisplayResearchNotification(objResNiftyDerivStrategy, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Comm CTS":
                                DisplayResearchNotification(objResInterCommSpread, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Board Pair":
                                DisplayResearchNotification(objResNiftyPairTrading, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            // These labels come from constants and must be compile-time constants.
                            // A constant whose value equals another label in this switch would not
                            // compile.
                            case ResearchType.DerivativeIdeasString:
                                DisplayResearchNotification(objResDerivativeIdea, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case CallType.AlphabetaTrading:
                                DisplayResearchNotification(objResAlphaDelivery, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Currency Positional":
                                DisplayResearchNotification(objCurrPositional, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Directional":
                                DisplayResearchNotification(objDirectional, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Special Research":
                                DisplayResearchNotification(objSpecialResearch, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Cross Currency":
                                DisplayResearchNotification(objCrossCurrency, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "Options":
                                DisplayResearchNotification(objOptions, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                            case "OptionStrategy":
                                DisplayResearchNotification(objOptionStrategy, TradeCallHelpers.GetPopUpScripName(_desktopData)); return;
                        }
                }
            }
            catch (Exception _ex)
            {
                // The message carries the class and method name, the exception message and the
                // stack trace. Failures raised inside the chosen view's display call are caught
                // and reported here too.
                GeneralMessages.DisplayErrorMessage(GeneralEvents.Reference, this, "ResearchMaster.DisplayResearchNotification: " + _ex.Message + Environment.NewLine + _ex.StackTrace);
            }
        }
    }
}
