namespace Pelralix.TradeTiger.TraderLibrary
{
    using FeedStructures;
    using System;
    using Pelralix.TradeTiger.Global;

    public abstract partial class FeedExchange
    {
        /// <summary>
        /// An index tick of the feed link (FeedDataProcessor.IntegrateData: code MarketIndex, 7207, in field 7), read as
        /// Runner's index case reads an NSE or BSE index, over the text record that the feed's NC7207 reads and
        /// MarketIndex's names: the index is filed under its code in
        /// MarketData.IndexValues, the latest tick winning. A message that NC7207 cannot read is reported as a warning.
        /// </summary>
        public void UpdateMarketIndex(string requestMessage)
        {
            try
            {
                MarketIndex tick2;
                NC7207 packet1 = new NC7207();
                packet1.SetValue(requestMessage);
                tick2 = new MarketIndex();
                tick2.TTScripCode = packet1.IndexCode.ToString();
                tick2.Name = packet1.IndexName;
                tick2.LTP = packet1.CurrentValue / 100F;
                tick2.OpenValue = packet1.OpeningIndex / 100F;
                tick2.HighValue = packet1.HighIndexValue / 100F;
                tick2.LowValue = packet1.LowIndexValue / 100F;
                tick2.Close = packet1.ClosingIndex / 100F;
                tick2.ExchangeName = ExchangeCode;
                tick2.YearHigh = packet1.YearlyHigh / 100F;
                tick2.YearLow = packet1.YearlyLow / 100F;
                // The record carries no change in points: it is the move from the previous close.
                tick2.ChangePoints = (packet1.CurrentValue - packet1.ClosingIndex) / 100F;
                tick2.ChangePercent = packet1.PercentChange / 100F;
                // The index record (code MarketIndex) carries indices only: its product is the index product "IN", which
                // the indices window lists whether the index rose, stood or fell.
                tick2.Product = "IN";

                lock (MarketData.IndexValues)
                {
                    if (tick2 != null)
                    {
                        MarketData.IndexValues[tick2.TTScripCode] = tick2;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnWarning(this, ex.ToString());
            }
        }
    }
}
