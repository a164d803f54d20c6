/*
 * Loads relative-strength chart data for one or two indices and normalises sector index codes. For
 * each index code that is set, cached data is consolidated straight into chart lists. For any side
 * that is not set, a subscription request is built and sent instead. Requests start with either a
 * fixed header or an all-symbols request, whose id is recorded in a list shared under a lock.
 * ConfigureCombo sets the NIFTY entry as the starting selection in both index combos.
 */
using DevExpress.Xpf.Charts;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// Interaction logic for UCRelativeStrength.xaml
    /// </summary>
    public partial class UCRelativeStrength
    {
        /// <summary>
        /// Maps each sector code, in either its CNX form or its CASH form, to the CASH form. For
        /// example, both "CNXIT" and "CASHIT" give "CASHIT". The result is stored in cb and then
        /// returned from cb, so a code not listed leaves cb unchanged and returns whatever value it
        /// already held.
        /// </summary>
        private string ConvertToCashCode(string indexCode)
        {
            switch (indexCode)
            {
                case "CNXAUTO":
                case "CASHAUTO":
                    cb = "CASHAUTO";
                    break;
                case "CNXFINANCE":
                case "CASHFINANCE":
                    cb = "CASHFINANCE";
                    break;
                case "CNXFMCG":
                case "CASHFMCG":
                    cb = "CASHFMCG";
                    break;
                case "CNXIT":
                case "CASHIT":
                    cb = "CASHIT";
                    break;
                case "CNXMEDIA":
                case "CASHMEDIA":
                    cb = "CASHMEDIA";
                    break;
                case "CNXMETAL":
                case "CASHMETAL":
                    cb = "CASHMETAL";
                    break;
                case "CNXPHARMA":
                case "CASHPHARMA":
                    cb = "CASHPHARMA";
                    break;
                case "CNXPSUBANK":
                case "CASHPSUBANK":
                    cb = "CASHPSUBANK";
                    break;
                case "CNXREALTY":
                case "CASHREALTY":
                    cb = "CASHREALTY";
                    break;
            }
            return cb;
        }

        /// <summary>
        /// Sets the NIFTY entry as the selection in both combos. Each combo is looked up on its own
        /// list, so one can be set while the other is not.
        /// </summary>
        public void ConfigureCombo()
        {   
            try
            {
                //Show default indices in combo
                IndexCodeName objIndex = cw.FirstOrDefault(x => x.GetIndexCode == Indices.NIFTY);

                // If NIFTY is missing from the list, the combo keeps its current selection rather
                // than being cleared.
                if (objIndex != null)
                {
                    cmbAll.SelectedItem = objIndex;
                }

                //Show default indices in combo
                IndexCodeName objSelective = cx.FirstOrDefault(x => x.GetIndexCode == Indices.NIFTY);

                if (objSelective != null)
                {
                    cmbSelective.SelectedItem = objSelective;
                }

            }
            catch (Exception generalException)
            {
                // Any exception from the lookups or the selection change is reported here and not
                // rethrown, so a failure leaves the combos partly set.
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.ConfigureCombo", generalException);
            }
        }

        #region btnBack_Click
        #endregion

        #region InitializeMixedControls
        #endregion

        #region cmbAllIndex_SelectionChanged
        #endregion

        #region cmbSelective_SelectionChanged
        #endregion

        #region btnHome_Click
        #endregion

        #region btnTradeCalc_Click
        #endregion

        #region btnRotate_Click
        #endregion

        #region rdbRS_Checked
        #endregion

        #region rdbRSC_Checked
        #endregion

        #region bullish,bearish,bullish reversal,bearish reversal





        #endregion

        #region pre def index data
        /// <summary>
        /// Picks one of four paths based on which of the two codes are non-blank, and calls
        /// SetGraphType first on each path. Both codes set: the data is built locally and no
        /// request is sent. One code set: its cached data is loaded and a subscription request is
        /// sent. Neither set: only a subscription for the index list is sent.
        /// </summary>
        private void ProcessDataForPreDefIndex(string IndexOne, string IndexTwo)
        {
            try
            {
                if (IndexOne.IsNotNullOrEmptyOrWhiteSpace() && IndexTwo.IsNotNullOrEmptyOrWhiteSpace())
                {
                    SetGraphType(5);
                    List<RSIDataSelective> lstCombinedData = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                    List<RSIDataSelective> lstIndexTwoData = DataAccess.RefreshLocalCache(IndexTwo);
                    // The second index's raw cached rows are appended after the first index's
                    // already consolidated rows. The combined list is then consolidated again.
                    lstCombinedData.AddRange(lstIndexTwoData);
                    cr = LScharts.GetConsolidateChartData(lstCombinedData);
                    SetDefaultColumnsVisiblity();
                    // The return ends the method here, so the single-index branches below are not
                    // run when both codes are set.
                    return;
                }

                if (IndexOne.IsNotNullOrEmptyOrWhiteSpace())
                {
                    SetGraphType(3);
                    bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                    // The list for the subscription is built from the other argument, joined with
                    // the index separator. It is then wrapped with the header and the request
                    // suffix.
                    string indexList = BuildIndexList(IndexTwo, new string[] { SAConstants.IndexSeparator });
                    string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                    SendRequest(request);
                }
                else if (IndexTwo.IsNotNullOrEmptyOrWhiteSpace())
                {
                    SetGraphType(4);
                    bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexTwo));
                    string indexList = BuildIndexList(IndexOne, new string[] { SAConstants.IndexSeparator });
                    string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                    SendRequest(request);
                }
                else
                {
                    SetGraphType(0);
                    // This overload takes no index code, so with neither code set the request
                    // covers whatever list BuildIndexList produces by itself.
                    string indexList = BuildIndexList(new string[] { SAConstants.IndexSeparator });
                    string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                    SendRequest(request);
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.ProcessDataForPreDefIndex", generalException);
            }
        }
        #endregion

        #region pre def and udf consolgraph combined

        /// <summary>
        /// Follows the same pattern as ProcessDataForPreDefIndex, but the requests it sends differ
        /// by path. With only the first code set, the second index is requested by the FullName
        /// found for its code in cx. With neither code set, two requests are sent, each starting
        /// with an all-symbols request.
        /// </summary>
        public void ProcessDataForUdfAndPreDefIndex(string IndexOne, string IndexTwo)
        {
            try
            {
                // Both codes set: the graph is built locally from both indices' cached data, the
                // same way as in the predefined case.
                if ((IndexOne.IsNotNullOrEmptyOrWhiteSpace()) &&
                   (IndexTwo.IsNotNullOrEmptyOrWhiteSpace()))
                {
                    //consolidate graph
                    SetGraphType(9);
                    List<RSIDataSelective> lstCombinedData = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                    List<RSIDataSelective> lstIndexTwoData = DataAccess.RefreshLocalCache(IndexTwo);
                    lstCombinedData.AddRange(lstIndexTwoData);
                    cr = LScharts.GetConsolidateChartData(lstCombinedData);
                    SetDefaultColumnsVisiblity();
                }
                else
                {
                    //single graph
                    if (IndexOne.IsNotNullOrEmptyOrWhiteSpace())
                    {
                        bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexOne));
                        // FirstOrDefault yields null when no entry in cx matches IndexTwo, and
                        // that null is passed to BuildIndexRequest.
                        string strIndex2Enum = cx.Where(y => y.GetIndexCode == IndexTwo).Select(y => y.FullName).FirstOrDefault();
                        string request = SAConstants.Header + BuildIndexRequest(strIndex2Enum);
                        SendRequest(request);
                    }
                    else if (IndexTwo.IsNotNullOrEmptyOrWhiteSpace())
                    {
                        bu = LScharts.GetConsolidateChartData(DataAccess.RefreshLocalCache(IndexTwo));
                        string indexList = BuildIndexList(IndexOne, new string[] { SAConstants.IndexSeparator });
                        string request = SAConstants.Header + BuildSubscription(indexList, SAConstants.RequestSuffix);
                        SendRequest(request);
                    }
                    else
                    {
                        // The isUDFGraph flag is set before either request is sent.
                        isUDFGraph = true;
                        string indexUDF = cx.Where(x => x.GetIndexCode == IndexTwo).Select(y => y.FullName).FirstOrDefault();
                        string udfRequest = BuildAllSymbolsRequest() + BuildIndexRequest(indexUDF);
                        SendRequest(udfRequest);
                        // The calling thread blocks for 50 ms between the two sends. This spaces
                        // the second request after the first.
                        System.Threading.Thread.Sleep(50);
                        string indexList = BuildIndexList(IndexOne, new string[] { SAConstants.IndexSeparator });
                        // Each call to BuildAllSymbolsRequest creates a new request id. The two
                        // requests sent on this path therefore register two separate ids.
                        string request = BuildAllSymbolsRequest() + BuildSubscription(indexList, SAConstants.RequestSuffix);
                        SendRequest(request);
                    }
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("UCRelativeStrength.ProcessDataForUdfAndPreDefIndex", generalException);
            }
        }
        #endregion

        /// <summary>
        /// Builds one all-symbols request. The fields are message type, session id, request key,
        /// the new request id and the NSECM segment, each followed by the Virtual delimiter, and
        /// the request is closed with RequestEnd.
        /// </summary>
        string BuildAllSymbolsRequest()
        {
            StringBuilder sb = STHelper.GetInstance();
            try
            {
                // The request id comes from GetTimeInMillisec, using the all-symbols key and the
                // offset.
                string reqIDAllSymbols = STHelper.GetTimeInMillisec(RiskingModuleKeys.AssignAllSymbolsReqID, RiskingModuleKeys.PelralixOffset);
                // The lock on the shared id list blocks any other code that locks the same list
                // while the id is added. The id is recorded before the message text is built.
                lock (objRSIAnalyzer.lstReqID)
                {
                    objRSIAnalyzer.lstReqID.Add(reqIDAllSymbols);
                }
                sb.Append(MessageTypes.BCAST_DATA_RESP_RBH).Append(RiskingModuleKeys.Virtual);
                sb.Append(Pelralix.TradeTiger.Global.Constants.SessionID).Append(RiskingModuleKeys.Virtual);
                sb.Append(RiskingModuleKeys.AssignAllSymbolsReqID).Append(RiskingModuleKeys.Virtual);
                sb.Append(reqIDAllSymbols).Append(RiskingModuleKeys.Virtual);
                sb.Append(RiskingModuleKeys.NSECM).Append(RiskingModuleKeys.Virtual);
                sb.Append(RiskingModuleKeys.RequestEnd);
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.DisplayExceptionError("SelectControlHelper.ConfigureChartSubscriptionRequests", generalException);
            }
            // On an exception, the error is reported and only the text appended before the failure
            // is returned.
            return sb.ToString();
        }
    }
}
