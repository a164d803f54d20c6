using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using static ActiproSoftware.Windows.Controls.Docking.DockSite;
namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        #region new code

        public void FetchNPSData()
        {
            try
            {
                // Only retail users take part in the daily survey; every other user type returns
                // without touching the file.
                if (UserInfo.UserType == Constants.UserType.RETAIL_USER)
                {
                    // The file lives one folder above the local app data folder, so it is shared
                    // by every profile kept under that parent.
                    string npsSqlStorePath = FoldersPath.Reference.NPSFolderPath + @"\..\loginInfo.sql";

                    bool isLocalDBOld = false;
                    if (File.Exists(npsSqlStorePath))
                    {
                        using (FileStream fileStream = File.Open(npsSqlStorePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            // Only a single DateTime may be deserialized from the file; the binder
                            // rejects every other type, so a file holding anything else throws and
                            // is logged by the catch below instead of being turned into objects.
                            BinaryFormatter formatter = new BinaryFormatter { Binder = new DateTimeOnlyBinder() };
                            System.DateTime fileCreatedTime = (System.DateTime)formatter.Deserialize(fileStream);
                            System.DateTime dateToCheck = fileCreatedTime.Date;
                            // The file holds a timestamp of the last survey check. If its date
                            // equals today's exchange date, the survey has already run today and
                            // is not queued again; any other date, or a missing file, lets it run.
                            if (dateToCheck.Equals(Constants.ExchangeTime.Date))
                            {
                                isLocalDBOld = true;
                            }

                            fileStream.Close();
                        }
                    }

                    if (isLocalDBOld == false)
                    {

                        // The survey runs on a pool thread so login is not held up; false is
                        // passed as its state argument.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(MainWindow.Reference.NpsSurvey), (bool)false);
                    }

                }
            }
            catch (Exception e)
            {
                Logger.Logger.Reference.LogError(global::TradeTiger.StringTable.Get(31703) + e.Message + global::TradeTiger.StringTable.Get(440) + e.StackTrace);
            }
        }

        #endregion

        #region Stock View

        private void ShowAdvanceOrderPanel()
        {
        }

        /// <summary>
        /// Same layout as the method above but carries the session id, e.g. "C456|42".
        /// </summary>
        private string GenerateStockViewDashboardReqDataInt()
        {
            try
            {
                string sFilterRequest = string.Empty;
                string args = Constants.ClientId + "|";
                int result = Constants.SessionID;
                return args + result.ToString();
            }

            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex);
            }

            return null;
        }

        #endregion

        #region Bulk Orders

        #endregion Bulk Order
    }
}
