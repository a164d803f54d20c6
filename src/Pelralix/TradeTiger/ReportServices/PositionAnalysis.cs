/*
 * Keeps one static, shared collection of position analysis rows and replaces its contents from a
 * list. UpadateReport clears the collection and refills it through the ReportsUtil helpers, then
 * notifies listeners under ReportsName.PosAnalysisRpt.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Derivatives;
using System.Windows;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public class PositionAnalysis
    {
        /// <summary>
        /// Static, so every caller and view shares this single collection.
        /// </summary>
        public static ObservableCollectionEx<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport> lstPosAnalysisReport = new ObservableCollectionEx<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport>();

       /// <summary>
       /// To add/Update an item in the Observablecollection
       /// </summary>
       /// <param name="reportData"></param>
       public static void UpadateReport(List<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport> reportData)
       {
           try
           {
               ReportsUtil.ClearOBList(lstPosAnalysisReport);
               ReportsUtil.UpdateOBList(lstPosAnalysisReport, reportData);
               // Inside the try block, so listeners are not notified when clearing or refilling
               // throws. The error is only logged under POSITION_ANALYSIS_ERROR.
               EventNotifier.DataNotifierNotify(ReportsName.PosAnalysisRpt, null);
           }
           catch (Exception ex)
           {
               Logger.Logger.LogError(GeneralEvents.Reference, null, ConstantStrings.TradeTigerConstantStrings.POSITION_ANALYSIS_ERROR + ex.Message + ConstantStrings.TradeTigerConstantStrings.STACK + ex.StackTrace);
           }
       }
    }
}
