/*
 * Decodes incoming feed data into display objects: a raw byte buffer fills a market-watch row, and
 * parsed index data is copied onto a chart tick. The byte path uses the exchange code in m_exCode
 * to choose one of two structure layouts, and each layout has its own rate scale. CorrectTick can
 * then raise High or lower Low so the range contains Rate. The FillTick methods and CorrectTick
 * log failures instead of throwing, which can leave an object partly filled.
 */
using System;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Selects how the byte-buffer FillTick decodes. TwoA and TPlus use the RN layout, and
        /// every other code uses the NC layout.
        /// </summary>
        private Constants.ExCode m_exCode;

        private void FillTick(MarketWatchVO p_objInfo, byte[] byBuffer)
        {
            try
            {
                // Before decoding, LTP falls back to the previous close and IsFeed is cleared. If
                // decoding throws, the row shows the previous close and is not marked as fed. Only
                // a complete decode reaches the lines that set LTP to Rate and IsFeed to true.
                p_objInfo.LTP = p_objInfo.PCloseRate;
                p_objInfo.ProfitLoss = p_objInfo.ProfitLossPre;
                p_objInfo.IsFeed = false;

                if (m_exCode == Constants.ExCode.TwoA || m_exCode == Constants.ExCode.TPlus)
                {
                    RN7211 ticklst = MarketStructureHelper.GetRNStructure();
                    RN721A_Helper.CopyToStructure(ticklst, byBuffer);

                    // RN rates are scaled integers divided by 10000, so a raw 1234500 becomes
                    // 123.45.
                    p_objInfo.Rate = RN721A_Helper.GetLastRate(ticklst) / 10000.00f;
                    p_objInfo.LastTradedQty = RN721A_Helper.GetLastTradedQty(ticklst);
                    p_objInfo.HighRate = RN721A_Helper.GetHigh(ticklst) / 10000.00f;
                    p_objInfo.LastTradedTime = RN721A_Helper.GetLastTradeTime(ticklst);
                    p_objInfo.TotalTradedQty = (long)RN721A_Helper.GetTotalTradedQty(ticklst);
                    p_objInfo.TotalBuyQty = (long)RN721A_Helper.GetTotalBuyQty(ticklst);
                }
                else
                {
                    NC7211 ticklstml = MarketStructureHelper.GetNCStructure();
                    NC721A_Helper.CopyToStructure(ticklstml, byBuffer);

                    // NC rates are divided by 100 instead, so a raw 12345 becomes 123.45.
                    p_objInfo.Rate = NC721A_Helper.GetLastRate(ticklstml) / 100.00f;
                    p_objInfo.LastTradedQty = NC721A_Helper.GetLastTradedQty(ticklstml);
                    p_objInfo.HighRate = NC721A_Helper.GetHigh(ticklstml) / 100.00f;
                    p_objInfo.LastTradedTime = NC721A_Helper.GetLastTradeTime(ticklstml);
                    p_objInfo.TotalTradedQty = (long)NC721A_Helper.GetTotalTradedQty(ticklstml);
                    p_objInfo.TotalBuyQty = (long)NC721A_Helper.GetTotalBuyQty(ticklstml);
                }

                p_objInfo.LTP = p_objInfo.Rate;
                p_objInfo.IsFeed = true;

            }
            catch (InvalidCastException eX_InvalidCast)
            {
                GeneralHelpers.WriteExceptionLog(GeneralEvents.Reference, this, eX_InvalidCast.ToString());
            }
            catch (IndexOutOfRangeException eX_IndexOutOfRange)
            {
                GeneralHelpers.WriteExceptionLog(GeneralEvents.Reference, this, eX_IndexOutOfRange.ToString());
            }
            catch (Exception eX)
            {
                GeneralHelpers.WriteExceptionLog(GeneralEvents.Reference, this, eX.ToString());
            }
        }


        /// <summary>
        /// Has no try/catch, so parse and index errors reach the caller.
        /// </summary>
        private static void FillIndexTick(string[] infoArray, Tick objTick, MarketIndex objTickInfo)
        {
            objTick.Rate = objTickInfo.Rate;
            objTick.High = objTickInfo.High;
            objTick.Low = objTickInfo.Low;

            // An Open already above zero is kept, so 101 stays even if the index reports 99. An
            // Open of 0 takes the index value.
            objTick.Open = objTick.Open > 0 ? objTick.Open : objTickInfo.Open;

            // Close is passed through a string and then parsed by Convert.ToSingle using the
            // current culture.
            objTick.Close = Convert.ToSingle(objTickInfo.Close.ToString());
            objTick.TotalTradedQty = objTickInfo.TotalTradedQty;
            objTick.LastTradedQty = objTickInfo.LastTradedQty;
            objTick.PercentChange = objTickInfo.PercentChange;
            objTick.NetChange = objTickInfo.NetChange;
            objTick.PreviousClose = objTickInfo.PreviousClose;
            // Needs at least seven entries in infoArray and a numeric seventh entry. Otherwise
            // Convert or the indexer throws.
            objTick.TradeTime = Convert.ToDouble(infoArray[6]);
            objTick.LastTradedTime = objTick.TradeDateTime.TimeOfDay.ToString();
            objTick.NetChangeIndicator = objTickInfo.NetChangeIndicator;
            objTick.IsFeed = true;
        }


        /// <summary>
        /// Unlike FillIndexTick, this method always overwrites Open and takes NetChange from
        /// Change. On failure it logs only a fixed resource message, without the exception text.
        /// </summary>
        private static void FillTick(Tick objTick, MarketIndex objTickInfo)
        {
            try
            {
                objTick.Rate = objTickInfo.Rate;
                objTick.High = objTickInfo.High;
                objTick.Low = objTickInfo.Low;
                objTick.Open = objTickInfo.Open;
                objTick.Close = Convert.ToSingle(objTickInfo.Close.ToString());
                objTick.TotalTradedQty = objTickInfo.TotalTradedQty;
                objTick.LastTradedQty = objTickInfo.LastTradedQty;
                objTick.PreviousClose = objTickInfo.PreviousClose;
                objTick.NetChange = objTickInfo.Change;
                objTick.PercentChange = objTickInfo.PercentChange;
                objTick.NetChangeIndicator = objTickInfo.NetChangeIndicator;
                objTick.IsFeed = true;
            }
            catch (Exception)
            {
                GeneralHelpers.WriteExceptionLog(GeneralEvents.Reference, null, Resources.exception_2797);
            }
        }

        /// <summary>
        /// below method is for Correcting Tick values if tick comes after index
        /// </summary>
        private static void CorrectTick(Tick objTick)
        {
            try
            {
                // High is raised only if it is already positive, so High 100 with Rate 105 becomes
                // 105. A High of 0 stays 0.
                if (objTick.High > 0)
                {
                    if (objTick.Rate > objTick.High)
                    {
                        objTick.High = objTick.Rate;
                    }
                }
                // Low is lowered only for a positive Rate, so Rate 95 with Low 98 sets Low to 95.
                // A Low of 0 never changes, because a positive Rate is never below it.
                if (objTick.Rate > 0)
                {
                    if (objTick.Rate < objTick.Low)
                    {
                        objTick.Low = objTick.Rate;
                    }
                }
            }
            catch (Exception eX)
            {
                GeneralHelpers.WriteExceptionLog(GeneralEvents.Reference, null, Resources.exception_2961 + eX.ToString());
            }
        }
    }
}
