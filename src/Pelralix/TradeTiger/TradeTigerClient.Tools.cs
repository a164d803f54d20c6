using ActiproSoftware.Windows.Controls.Docking;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.AdvanceOptionChain;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void InitializeUserSettingsControl()
        {
            // The control and its event wiring are created once; later calls reuse the same window
            // so handlers are not attached twice.
            if (UserSettingsWindow == null)
            {
                UserSettingsWindow = new UserSettingsControl();

                UserSettingsWindow.OnSettingsApplied += new UserSettingsControl.OnSettingsAppliedHanlder(this.UpdateOnRaiseSettingsApplied);

                UserSettingsWindow.OnRaisePBClientList += new UserSettingsControl.OnRaisePBClientListHandler(userSettings_OnRaisePBClientList);

                UserSettingsWindow.OnTestResearchPopUp += new UserSettingsControl.OnTestResearchPopUpHanlder(UpdateOnTestResearchPopUp);

                UserSettingsWindow.OnRaiseUpdateRschStockIdea += new UserSettingsControl.OnRaiseUpdateRschStockIdeaHandler(UserSettingsWindow_OnRaiseUpdateRschStockIdea);

                UserSettingsWindow.OnTestIgnitePopUp += new UserSettingsControl.OnTestIgnitePopUpHanlder(UpdateOnTestIgnitePopUp);
                // These members are assigned with = rather than subscribed with +=, so each one
                // holds a single handler and replaces any earlier one.
                UserSettingsWindow.OnReportSeparation = new Action(UserSettingsWindow_OnReportSeparation);
                UserSettingsWindow.OnDynamicRptEnable = new Action(UserSettingsWindow_OnDynamicRptEnable);
                UserSettingsWindow.OnReportPBClientVisibile = UserSettingsWindow_OnReportPBClientVisibile;
                UserSettingsWindow.OnHideRibbonMenu = new Action(UserSettingsWindow_OnHideRibbonMenu);
                // The remaining handlers are attached after the ones above, on the same single
                // instance.
                LinkUserSettingsEvents(UserSettingsWindow);
            }
        }
    }
}
