/*
 * Keeps one static, shared collection of exercise report rows and replaces its contents from a
 * list. UpadateReport clears the collection and refills it through the ReportsUtil helpers, then
 * notifies listeners under ReportsName.OPENBO.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Derivatives;
using System.Windows;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public class ExcerciseReport
    {
       /// <summary>
       /// Static, so every caller and view shares this single collection.
       /// </summary>
       public static ObservableCollectionEx<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport> lstExcerAssignReport = new ObservableCollectionEx<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport>();

       /// <summary>
       /// To add/Update an item in the Observablecollection
       /// </summary>
       /// <param name="reportData"></param>
       public static void UpadateReport(List<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport> reportData)
       {
           try
           {
               ReportsUtil.ClearOBList(lstExcerAssignReport);
               ReportsUtil.UpdateOBList(lstExcerAssignReport, reportData);
               // Inside the try block, so listeners are not notified when clearing or refilling
               // throws. The error is only logged.
               EventNotifier.DataNotifierNotify(ReportsName.OPENBO, null);
           }
           catch (Exception ex)
           {
               Logger.Logger.LogError(GeneralEvents.Reference, null, ConstantStrings.TradeTigerConstantStrings.ERROR_CLASS_METHOD + ex.Message + ConstantStrings.TradeTigerConstantStrings.STACK + ex.StackTrace);
           }
       }
    }
}
