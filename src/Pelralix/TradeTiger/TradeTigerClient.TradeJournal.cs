using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.MarketWatch;
using Microsoft.Win32;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.StockBoard;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using System.Net.Http;
using System.Dynamic;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.MarketDepth;
using System.Security.Principal;
using Pelralix.TradeTiger.AddScrip;
using System.Windows.Automation.Provider;
using System.Media;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void InitializeTradeJournal()
        {
            try
            {
                // The journal report is created once and reused. Its logger handler is attached
                // only on creation, so calling this again does not subscribe twice.
                if (objTJReport == null)
                {
                    objTJReport = new TradingJournalReport();
                    objTJReport.ErrorMessage += objTJReport_OnLoggerFile;
                }
                // Session data is reloaded on every call, even when the report already exists.
                SetCisValues(Utility.GetSessionData());
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error("TradeTigerClient.InitializeTradeJournal : " + ex);
            }
        }

        private void SetCisValues(List<SessionData> lstSessionData)
        {
            // Both exchange-mode branches currently do the same thing: they load the journal file
            // and then seed both values with 100000.
            if (Common.Utility.ValueAtPosition(MainWindow.Reference.LabelExCodeName.Content, Constants.ApplicationMode.NSEF))
            {
                // The values are seeded and recalculated only when the journal file loads. If
                // loading fails, the report keeps whatever it held before.
                if (objTJReport.LoadJournalData(FoldersPath.TradeJournalDataFilePath))
                {
                    objTJReport.setCisValue(100000, 100000, lstSessionData);
                    objTJReport.updateCalue();
                }
            }
            else
            {
                if (objTJReport.LoadJournalData(FoldersPath.TradeJournalDataFilePath))
                {
                    objTJReport.setCisValue(100000, 100000, lstSessionData);
                    objTJReport.updateCalue();
                }
            }
        }

        private void objTJReport_OnLoggerFile(object sender, RelativeStrength.ErrorLog e)
        {
            Logger.Logger.GetInstance.Error("UCTradeCalculator.objTJReport_OnLoggerFile : " + Constants.TradeCalcLogger(e));
        }

        private void UcRelativeStrength_OnBulkOrder(System.Collections.Generic.List<Pelralix.TradeTiger.Global.OrderInfo> itemList)
        {
            try
            {
                // A bulk future order is placed only if that order type is allowed for the user.
                if (IsOrderTypeAllowed(Constants.OrderType.BULK_FUTURE))
                {
                    PlaceNSEFBulkOrder(BulkOrder, itemList, Constants.OrderType.BULK_FUTURE);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.Error(ex);
            }
        }
    }
}
