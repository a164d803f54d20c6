using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens the research call watch as a floating window; the research type defaults to
        /// terminal research.
        /// </summary>
        public void OpenCallWatch(Constants.ResearchType researchType = Constants.ResearchType.RsrcTerminalResearch)
        {
            try
            {
                // The open flag is set before logging and opening, so it stays set even if opening
                // the window throws below.
                Constants.IsResCallOpen = true;
                UATLog.WriteUAT(this, Constants.ResearchCall, String.Empty);
                bool webResult = UpdateUserActivity(this, Constants.ResearchCall, true);
                // The floating research watch is checked for a reset before it is opened on the
                // second screen.
                ProjectHelperFunctions.CheckForResetFloating(SystemConstants.FloatingResearch.UCResearchWatch);
                ProjectHelperFunctions.OpenFloatingWindowOnSecondScreen(SystemConstants.FloatingResearch.UCResearchWatch, researchType);
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, so a caller is never told that the watch did
                // not open.
                BussinessLogger.AmiLogger.Error($"{SystemConstants.TradeTigerClientUI} OpenCallWatch() : {ex.ToString()}");
            }
        } 

        public void StockIdeaRequest()
        {
            // Without cached research products there is nothing to request, so no path is built
            // and no call is sent.
            if (ResearchDataCache.IsResearchProductsNullOrEmpty())
            {
                return;
            }

            const string strListName = "Pelralix Stock Idea";

            var products = new[]
            {
                Constants.StockIdeas.ProductIntraday,
                Constants.StockIdeas.ProductShort,
                Constants.StockIdeas.ProductDelivery
            };

            // A product sharing a preferred exchange with another product sends that exchange's
            // request again on the same pass.
            foreach (var product in products)
            {
                // The path is built per product and per exchange date, so a layout saved on an
                // earlier day is not found and a new request is sent.
                string path = Path.Combine(Constants.AllUsersPath, WSConstant.ResearchBO, Utility.UtilityExtensions.FilterProfileName(strListName),
                    product, Constants.ExchangeTime.ToSystemConstantDateFormat(), WSConstant.StockIdeasLayout);

                // A product without a preferred exchange returns null and is skipped; an exchange
                // other than NSE, BSE or NSEBSE is skipped as well.
                string tag = ResearchDataCache.GetPreferedExchange(product);

                if (tag != null)
                {
                    if (tag.Equals(SystemConstants.Exchange.NSE))
                    {

                        // For each preferred exchange, a stock-ideas layout file already saved for
                        // today means the calls are pushed from it; otherwise a fresh request goes
                        // out with the transaction code of that exchange.
                        if (File.Exists(path.ToSystemFileFormat()))
                        {
                            // The product passed here is fixed by the exchange branch, not taken
                            // from the loop variable: NSE pushes the short product, BSE intraday,
                            // NSEBSE delivery.
                            ProjectHelperFunctions.GetPushStockIdeaCall(ATOMLib.ThisLib.TradeTiger, strListName, Constants.StockIdeas.ProductShort, (Constants.TradeRequestTranCode)TTTranCodes.TranStockListen);
                        }
                        else
                        {
                            ProjectHelperFunctions.SendStockIdeaRequest(MainWindow.mainWindow, (Constants.TradeRequestTranCode)TTTranCodes.TranStockListen);
                        }
                    }
                    else if (tag.Equals(SystemConstants.Exchange.BSE))
                    {
                        if (File.Exists(path.ToSystemFileFormat()))
                        {
                            ProjectHelperFunctions.GetPushStockIdeaCall(ATOMLib.ThisLib.TradeTiger, strListName, Constants.StockIdeas.ProductIntraday, (Constants.TradeRequestTranCode)TTTranCodes.TranBSSListen);
                        }
                        else
                        {
                            ProjectHelperFunctions.SendStockIdeaRequest(MainWindow.mainWindow, (Constants.TradeRequestTranCode)TTTranCodes.TranBSSListen);
                        }
                    }
                    else if (tag.Equals(SystemConstants.Exchange.NSEBSE))
                    {

                        if (File.Exists(path.ToSystemFileFormat()))
                        {
                            ProjectHelperFunctions.GetPushStockIdeaCall(ATOMLib.ThisLib.TradeTiger, strListName, Constants.StockIdeas.ProductDelivery, (Constants.TradeRequestTranCode)TTTranCodes.TranCombStkListen);
                        }
                        else
                        {
                            ProjectHelperFunctions.SendStockIdeaRequest(MainWindow.mainWindow, (Constants.TradeRequestTranCode)TTTranCodes.TranCombStkListen);
                        }
                    }
                }
            }
        }
    }
}
