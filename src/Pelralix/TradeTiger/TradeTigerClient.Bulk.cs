#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.ScripMasterDownloader;
using Pelralix.TradeTiger.Tools;

#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        public void InitializeBulkOrder()
        {
            try
            {
                BulkOrderControl = new BulkOrderComposer();

                // Each handler is attached once per call. Calling this again on the same control
                // instance would attach a second copy of each handler.
                this.BulkOrderControl.OnRequestSend += new BulkOrderComposer.OnRequestSendHandler(BulkOrderControl_OnRequestSend);

                this.BulkOrderControl.OnLogger += new BulkOrderComposer.OnLoggerHandler(BulkOrderControl_Logger);

                this.BulkOrderControl.OnMarketPriceRequest += new BulkOrderComposer.OnRequestMarketPriceHanlder(BulkOrderControl_RequestMarketPrice);

                this.BulkOrderControl.OnOrderConfirmationDisplay += new BulkOrderComposer.OnOrderConfirmationDisplayHanlder(ShowOrderConfirmationMessage);

                this.BulkOrderControl.OnLoadScripForOrder += new BulkOrderComposer.OnLoadScripForOrderHandler(BulkOrderControl_LoadScripForOrder);

                this.BulkOrderControl.OnAddScripOpen += new BulkOrderComposer.OnAddScripHandler(BulkOrderControl_AddScrip);

                // The client list is bound to the grid combo boxes while the handlers are being
                // attached. By the end of this method all handlers are attached.
                this.BulkOrderControl.SetClientList(UserInfo.ClientList);

                this.BulkOrderControl.OnMarketDepth += new BulkOrderComposer.OnMarketDepthHandler(BulkOrderControl_ShowMarketDepth);

                this.BulkOrderControl.OnOrderCoformation += new BulkOrderComposer.OnOrderConformationHandler(ShowColorInMessageBoard);

            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }

        }

        private void ShowColorInMessageBoard(string message, Brush colors)
        {
            MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoardNew(message, colors);
        }

        private void BulkOrderControl_AddScrip()
        {
            try
            {
                this.ShowAddScripWindow("BulkOrder");
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void BulkOrderControl_LoadScripForOrder(object sender, string exchange)
        {
            try
            {
                switch (exchange)
                {
                    case "NC":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.NCExchange.ReverseScripMaster);
                        break;

                    case "NF":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.NFExchange.ReverseScripMaster);
                        break;

                    case "BC":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.BCExchange.ReverseScripMaster);
                        break;

                    case "MX":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.MXExchange.ReverseScripMaster);
                        break;

                    case "NX":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.NXExchange.ReverseScripMaster);
                        break;

                    case "BF":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.BFExchange.ReverseScripMaster);
                        break;

                    case "RN":
                    // "RN" and "RNX" both load the RN master. The bulk-order list has no "RM"
                    // case, while the admin report has one.
                    case "RNX":
                        this.BulkOrderControl.UpdateTokenNumber(exchange, this.FeedServerExchanges.RNExchange.ReverseScripMaster);
                        break;
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void BulkOrderControl_OnRequestSend(string requestString)
        {
            try
            {
                this.TradingServer.SendToPrimary(requestString, false);
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void BulkOrderControl_Logger(object sender, string message)
        {
            CustomMessageBox.CustomMessageBox.Show(message);
        }

        private void BulkOrderControl_RequestMarketPrice(object sender, string exchange, string scripCode)
        {
            try
            {
                this.BulkOrderControl.UpdateMarketPrice(MarketDataCollection.GetTick(scripCode));
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }

        private void ShowOrderConfirmationMessage(object sender, OrderConfirmationMessage orderConfirmationMessage)
        {
            try
            {
                // The message colour comes from the confirmation itself, so each kind of
                // confirmation can be shown in its own colour.
                MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoardNew(orderConfirmationMessage.ToString(), orderConfirmationMessage.GetOrderConfirmationColor());
            }
            catch (Exception ex)
            {
                CustomMessageBox.CustomMessageBox.Show(ex.ToString());
            }
        }
    }
}
