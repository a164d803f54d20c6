using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Research {
    public partial class UpdateCloseResearchCall {
        /// <summary>
        /// Method for Initilize From User Control Call
        /// </summary>
        /// <param name="advCall"></param>
        public void InitilizeResearchCallData(AdvancedResearchCall advCall) {
            try {
                try {
                    if (callModel != null) {
                        callModel = null;
                    }
                    // The edits work on a deep copy, so the caller's call object is not changed by
                    // validation and is only touched through ExitCall.
                    callModel = advCall.Clone() as AdvancedResearchCall;

                    #region Target Status Set
                    // The status list is rebuilt on each load. ItemsSource is cleared first so the
                    // combo picks up the refilled list instance.
                    t1List.Clear();
                    t1List.Add(new CloseStatus { ShortStatus = Constants.HD, Status = Constants.HitTarget });
                    t1List.Add(new CloseStatus { ShortStatus = Constants.PT, Status = Constants.PartialTarget });
                    t1List.Add(new CloseStatus { ShortStatus = Constants.PP, Status = Constants.PARTIALPROFITBOOKED });
                    t1List.Add(new CloseStatus { ShortStatus = Constants.TC, Status = Constants.TargetUnchanged });
                    t1List.Add(new CloseStatus { ShortStatus = Constants.PE, Status = Constants.HOLDINGMOMENTUM });
                    t1List.Add(new CloseStatus { ShortStatus = Constants.ET, Status = Constants.EXPIRED });
                    cbxCloseStatus.ItemsSource = null;
                    cbxCloseStatus.ItemsSource = t1List;
                    // The closer's ID is cleared on every load so a previous entry is not
                    // resubmitted.
                    txtPassword.Clear();
                    #endregion
                }
                catch (Exception ex) {
                    GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
                }
                // callModel is null only when the copy failed. In that case the grid keeps its
                // previous contents.
                if (callModel == null) {
                    return;
                }

                gridItemsTemp = new List<UpdateCloseData>();

                foreach (ResearchCallBaseData baseData in callModel.ResearchDataList) {
                    // Only calls in T1, PT, PE or PP get a row. Calls in any other status are
                    // never matched at submit time.
                    if (baseData.CloseCallType == Constants.T1 || baseData.CloseCallType == Constants.PT || baseData.CloseCallType == Constants.PE || baseData.CloseCallType == Constants.PP)
                    {
                        int PartialProfitLots = 0;
                        // PartialProfitLots and the result flags are not used when the row is
                        // built. Values that fail to parse stay at 0.
                        bool b1 = Int32.TryParse(baseData.PartialProfitLots, out PartialProfitLots);

                        float ListedCmp = 0.0f;
                        bool b2 = float.TryParse(baseData.CMP, out ListedCmp);
                        float T1Percent = 0.0f;
                        bool b3 = float.TryParse(baseData.T1Percent, out T1Percent);
                        float T2Percent = 0.0f;
                        bool b4 = float.TryParse(baseData.T2Percent, out T2Percent);
                        float T3Percent = 0.0f;
                        bool b5 = float.TryParse(baseData.T3Percent, out T3Percent);

                        string status = string.Empty;
                        // Segments other than CASH and FNO leave BookLevel empty. FNO is matched
                        // through a constant while CASH is matched as a literal.
                        switch (baseData.Segment)
                        {
                            case "CASH":
                                if (baseData.BuySell == "BUY" || baseData.BuySell == "Buy")
                                    status = Constants.HitTargetNoComma;
                                else
                                    status = Constants.PartialTargetNoComma;

                                break;
                            case Constants.FNO:
                                if (baseData.BuySell == "BUY" || baseData.BuySell == "Buy")
                                    status = Constants.TargetUnchangedNoComma;
                                else
                                    status = Constants.PartialTargetNoComma;
                                break;
                        }

                        // Every row starts with PartialLots 0 and Rank PP, whatever the call's
                        // current status is. T1Live and T1Hit both start at ListedCmp.
                        gridItemsTemp.Add(new UpdateCloseData
                        {
                            BookLevel = status,
                            Script = baseData.ScripName,
                            T1Live = ListedCmp,
                            T1Hit = ListedCmp,
                            T2Live = T1Percent,
                            PartialLots = 0,
                            T2Hit = T2Percent,
                            T3Live = T3Percent,
                            Rank = Constants.PP,
                            VolumeSetup = fNum(baseData.Exchange, baseData.ScripCode)
                        });
                    }
                }
                txtCallBy.Text = callModel.RecommendedBy;
                gvDetail.ItemsSource = gridItemsTemp;

                InitilizeOrderGrid(callModel.RecommendedBy);
                scripGrid.BestFitColumns();
            }
            catch (Exception ex) {
                GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
                // Here callModel and gridItemsTemp are already set, because any failure that left
                // callModel null returned at the check above. The grid is shown empty but the
                // columns are still configured.
                txtCallBy.Text = callModel.RecommendedBy;
                gridItemsTemp.Clear();
                gvDetail.ItemsSource = gridItemsTemp;
                InitilizeOrderGrid(callModel.RecommendedBy);
            }
        }

        /// <summary>
        /// Returns the lot size for the segment. CASH is always 1, and unknown segments also get 1.
        /// A failed lookup or cast is logged and gives 1.
        /// </summary>
        private static long fNum(string seg, string script)
        {
            try
            {
                if (seg == Constants.CONSTANTCASH || seg == Constants.CONSTANTCASHSmall) return 1;
                if (seg == Constants.CONSTANTFNO || seg == Constants.CONSTANTFNOSmall)
                    return ((CommScripMaster)Utilities.GetScripList(seg, script)).VolumeSetup;
                if (seg == Constants.CONSTANTDER) return ((DerScripMaster)Utilities.GetScripList(seg, script)).VolumeSetup;
                return ((seg == Constants.CONSTANTCD || seg == Constants.CONSTANTCDSmall) ? ((CurrencyScripMaster)Utilities.GetScripList(seg, script)).VolumeSetup : 1);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
            }
            return 1L;
        }

    }
}
