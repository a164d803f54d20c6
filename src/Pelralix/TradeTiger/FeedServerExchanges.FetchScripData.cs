/*
 * Looks up the master record for one scrip on the exchange named by the caller and returns it as a
 * plain object, so callers must cast to the record type of that exchange. The exchange name is
 * normalized first and then routed to one exchange's DicScripMaster dictionary. For the MX, RM and
 * NX exchange groups, a code missing from the dictionary falls back to a search of the shared
 * MarketData.IndexValues table, and a match is turned into an index snapshot. A missing code, an
 * unknown exchange and any exception all produce null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;
using CultureInfo = System.Globalization.CultureInfo;
using DateTime = System.DateTime;
using DayOfWeek = System.DayOfWeek;
using Exception = System.Exception;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region "---- PRIVATE EVENT HANDLERS ----"







        /* Multiple Login Functionality */

        /* Auto Switching */
        #endregion "---- PRIVATE EVENT HANDLERS END ----"

        /// <summary>
        /// used to Get Scip Data 
        /// </summary>
        /// <param name="exchangeName"></param>
        /// <param name="scripCode"></param>
        /// <returns></returns>
        public object MasterData_OnFetchScripData(string exchangeName, string scripCode)
        {
            // The lookups below read the code and exchange from this object, and its predicate
            // members are used as filters over the index table in the fallback branches.
            FetchData mo = new FetchData();
            mo.scripCode = scripCode;
            mo.exchangeName = exchangeName;

            // Each branch declares its own typed out variable; indexMasterData is the one variable
            // shared by the three index fallbacks.
            MarketIndex indexMasterData;
            CashScripMaster cashMasterData;
            DerScripMaster derivativeData;
            CurrencyScripMaster currencyData;
            DerScripMaster bsEType;
            CommScripMaster commodityData;
            CurrencyScripMaster currencySpotData;
            CommScripMaster mCXSXData;
            MFMaster mFmASTER;
            try
            {
                indexMasterData = null;
                // Case labels list the code and exchange-name constants, and for some exchanges an
                // alias as well, so any of those forms returned here reaches the same branch.
                string exchange = CustomExtensions.GetExchange(mo.exchangeName);


                switch (exchange)
                {
                    case Constants.NCCode:
                    case Constants.NCExchangeName:

                        cashMasterData = null;
                        // On a miss, this cash branch returns null without trying the index table;
                        // only the MX, RM and NX branches have that fallback.
                        if (NCExchange.DicScripMaster.TryGetValue(mo.scripCode, out cashMasterData))
                        {
                            return cashMasterData;
                        }

                        return null;

                    case Constants.BCCode:
                    case Constants.BCExchangeName:

                        CashScripMaster scripMasterBc = null;
                        if (BCExchange.DicScripMaster.TryGetValue(mo.scripCode, out scripMasterBc))
                        {
                            return scripMasterBc;
                        }

                        return null;

                    case Constants.NFCode:
                    case Constants.NFExchangeName:

                        derivativeData = null;
                        if (NFExchange.DicScripMaster.TryGetValue(mo.scripCode, out derivativeData))
                        {
                            return derivativeData;
                        }

                        return null;

                    case Constants.RNCode:
                    case Constants.RNExchangeName:
                    case Constants.RNExchangeAlias:

                        currencyData = null;
                        if (RNExchange.DicScripMaster.TryGetValue(mo.scripCode, out currencyData))
                        {
                            return currencyData;
                        }

                        return null;

                    case Constants.BFCode:
                    case Constants.BFExchangeName:

                        bsEType = null;
                        if (BFExchange.DicScripMaster.TryGetValue(mo.scripCode, out bsEType))
                        {
                            return bsEType;
                        }

                        return null;

                    case Constants.MXCode:
                    case Constants.MXExchangeName:
                    case Constants.MXExchangeAlias:

                        commodityData = null;
                        if (MXExchange.DicScripMaster.TryGetValue(mo.scripCode, out commodityData))
                        {
                            return commodityData;
                        }

                        // IndexValues yields KeyValuePair items, so when nothing matches,
                        // FirstOrDefault returns a default pair whose Value is null, and the check
                        // on the next line treats that as no match.
                        KeyValuePair<string, MarketIndex> mxIndexValue = MarketData.IndexValues.FirstOrDefault(mo.predicate);

                        if ((indexMasterData = mxIndexValue.Value) != null)
                        {
                            // The snapshot is built from the index's LTP, ChangePoints and
                            // ChangePercent, plus an empty final argument. The RM and NX fallbacks
                            // call the same helper in the same way.
                            return FetchDataMA.GetBse30Index(indexMasterData.LTP, indexMasterData.ChangePoints, indexMasterData.ChangePercent, "");
                        }

                        return null;

                    case Constants.StringConstants.RMExchange:
                    case Constants.StringConstants.RMExchangeName:

                        currencySpotData = null;
                        if (RMExchange.DicScripMaster.TryGetValue(mo.scripCode, out currencySpotData))
                        {
                            return currencySpotData;
                        }

                        // This fallback has the same shape as the MX branch but filters the index
                        // table with csxPredicate instead of predicate.
                        KeyValuePair<string, MarketIndex> csxIndexValue = MarketData.IndexValues.FirstOrDefault(mo.csxPredicate);

                        if ((indexMasterData = csxIndexValue.Value) != null)
                        {
                            return FetchDataMA.GetBse30Index(indexMasterData.LTP, indexMasterData.ChangePoints, indexMasterData.ChangePercent, "");
                        }

                        return null;

                    case Constants.NXCode:
                    case Constants.NXExchangeName:
                    case Constants.NXExchangeAlias:

                        mCXSXData = null;
                        if (NXExchange.DicScripMaster.TryGetValue(mo.scripCode, out mCXSXData))
                        {
                            return mCXSXData;
                        }

                        // This fallback uses dgcxPredicate; if no index entry matches, the branch
                        // returns null, just as for an unknown code.
                        KeyValuePair<string, MarketIndex> dgcxIndexValue = MarketData.IndexValues.FirstOrDefault(mo.dgcxPredicate);

                        if ((indexMasterData = dgcxIndexValue.Value) != null)
                        {
                            return FetchDataMA.GetBse30Index(indexMasterData.LTP, indexMasterData.ChangePoints, indexMasterData.ChangePercent, "");
                        }

                        return null;
                    // Only this one constant reaches the mutual fund dictionary; unlike the MX, RM
                    // and NX branches, a miss here has no index fallback.
                    case Constants.StringConstants.MfExchange:

                        mFmASTER = null;
                        if (MFExchange.DicScripMaster.TryGetValue(mo.scripCode, out mFmASTER))
                        {
                            return mFmASTER;
                        }

                        return null;

                    // An unrecognized exchange gives null, the same result as a missing scrip, so
                    // callers cannot tell the two cases apart.
                    default:
                        return null;
                }
            }
            catch (Exception)
            {
                // Every exception from the lookups or from the snapshot helper is swallowed here
                // and reported as null, like a plain miss.
                return null;
            }
        }






    }
}
