using System.Data;

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Market depth bound to a depth window: the order book levels under the names the windows and the strategy
    /// engine read, and the book as a table.
    /// </summary>
    public class DepthVO : MarketDepthVO
    {
        // Level k of the book under each reader's names; in Price1..Price10 and Qty1..Qty10 the odd numbers are the
        // sell (ask) side and the even numbers the buy (bid) side of level (n + 1) / 2.
        public double Buy1 { get => depth.BuyPrice[0]; set => depth.BuyPrice[0] = value; }
        public long Buy1Qty { get => depth.BuyQty[0]; set => depth.BuyQty[0] = value; }
        public double Sell1 { get => depth.SellPrice[0]; set => depth.SellPrice[0] = value; }
        public long Sell1Qty { get => depth.SellQty[0]; set => depth.SellQty[0] = value; }
        public double B1Px { get => depth.BuyPrice[0]; set => depth.BuyPrice[0] = value; }
        public long B1Q { get => depth.BuyQty[0]; set => depth.BuyQty[0] = value; }
        public double S1Px { get => depth.SellPrice[0]; set => depth.SellPrice[0] = value; }
        public long S1Q { get => depth.SellQty[0]; set => depth.SellQty[0] = value; }
        public double bp1 { get => depth.BuyPrice[0]; set => depth.BuyPrice[0] = value; }
        public long bq1 { get => depth.BuyQty[0]; set => depth.BuyQty[0] = value; }
        public double sp1 { get => depth.SellPrice[0]; set => depth.SellPrice[0] = value; }
        public long sq1 { get => depth.SellQty[0]; set => depth.SellQty[0] = value; }
        public double buyPrice1 { get => depth.BuyPrice[0]; set => depth.BuyPrice[0] = value; }
        public long buyQty1 { get => depth.BuyQty[0]; set => depth.BuyQty[0] = value; }
        public double sellPrice1 { get => depth.SellPrice[0]; set => depth.SellPrice[0] = value; }
        public long sellQty1 { get => depth.SellQty[0]; set => depth.SellQty[0] = value; }
        public double Price1 { get => depth.SellPrice[0]; set => depth.SellPrice[0] = value; }
        public long Qty1 { get => depth.SellQty[0]; set => depth.SellQty[0] = value; }
        public double Price2 { get => depth.BuyPrice[0]; set => depth.BuyPrice[0] = value; }
        public long Qty2 { get => depth.BuyQty[0]; set => depth.BuyQty[0] = value; }
        public double Buy2 { get => depth.BuyPrice[1]; set => depth.BuyPrice[1] = value; }
        public long Buy2Qty { get => depth.BuyQty[1]; set => depth.BuyQty[1] = value; }
        public double Sell2 { get => depth.SellPrice[1]; set => depth.SellPrice[1] = value; }
        public long Sell2Qty { get => depth.SellQty[1]; set => depth.SellQty[1] = value; }
        public double B2Px { get => depth.BuyPrice[1]; set => depth.BuyPrice[1] = value; }
        public long B2Q { get => depth.BuyQty[1]; set => depth.BuyQty[1] = value; }
        public double S2Px { get => depth.SellPrice[1]; set => depth.SellPrice[1] = value; }
        public long S2Q { get => depth.SellQty[1]; set => depth.SellQty[1] = value; }
        public double bp2 { get => depth.BuyPrice[1]; set => depth.BuyPrice[1] = value; }
        public long bq2 { get => depth.BuyQty[1]; set => depth.BuyQty[1] = value; }
        public double sp2 { get => depth.SellPrice[1]; set => depth.SellPrice[1] = value; }
        public long sq2 { get => depth.SellQty[1]; set => depth.SellQty[1] = value; }
        public double buyPrice2 { get => depth.BuyPrice[1]; set => depth.BuyPrice[1] = value; }
        public long buyQty2 { get => depth.BuyQty[1]; set => depth.BuyQty[1] = value; }
        public double sellPrice2 { get => depth.SellPrice[1]; set => depth.SellPrice[1] = value; }
        public long sellQty2 { get => depth.SellQty[1]; set => depth.SellQty[1] = value; }
        public double Price3 { get => depth.SellPrice[1]; set => depth.SellPrice[1] = value; }
        public long Qty3 { get => depth.SellQty[1]; set => depth.SellQty[1] = value; }
        public double Price4 { get => depth.BuyPrice[1]; set => depth.BuyPrice[1] = value; }
        public long Qty4 { get => depth.BuyQty[1]; set => depth.BuyQty[1] = value; }
        public double Buy3 { get => depth.BuyPrice[2]; set => depth.BuyPrice[2] = value; }
        public long Buy3Qty { get => depth.BuyQty[2]; set => depth.BuyQty[2] = value; }
        public double Sell3 { get => depth.SellPrice[2]; set => depth.SellPrice[2] = value; }
        public long Sell3Qty { get => depth.SellQty[2]; set => depth.SellQty[2] = value; }
        public double B3Px { get => depth.BuyPrice[2]; set => depth.BuyPrice[2] = value; }
        public long B3Q { get => depth.BuyQty[2]; set => depth.BuyQty[2] = value; }
        public double S3Px { get => depth.SellPrice[2]; set => depth.SellPrice[2] = value; }
        public long S3Q { get => depth.SellQty[2]; set => depth.SellQty[2] = value; }
        public double bp3 { get => depth.BuyPrice[2]; set => depth.BuyPrice[2] = value; }
        public long bq3 { get => depth.BuyQty[2]; set => depth.BuyQty[2] = value; }
        public double sp3 { get => depth.SellPrice[2]; set => depth.SellPrice[2] = value; }
        public long sq3 { get => depth.SellQty[2]; set => depth.SellQty[2] = value; }
        public double buyPrice3 { get => depth.BuyPrice[2]; set => depth.BuyPrice[2] = value; }
        public long buyQty3 { get => depth.BuyQty[2]; set => depth.BuyQty[2] = value; }
        public double sellPrice3 { get => depth.SellPrice[2]; set => depth.SellPrice[2] = value; }
        public long sellQty3 { get => depth.SellQty[2]; set => depth.SellQty[2] = value; }
        public double Price5 { get => depth.SellPrice[2]; set => depth.SellPrice[2] = value; }
        public long Qty5 { get => depth.SellQty[2]; set => depth.SellQty[2] = value; }
        public double Price6 { get => depth.BuyPrice[2]; set => depth.BuyPrice[2] = value; }
        public long Qty6 { get => depth.BuyQty[2]; set => depth.BuyQty[2] = value; }
        public double Buy4 { get => depth.BuyPrice[3]; set => depth.BuyPrice[3] = value; }
        public long Buy4Qty { get => depth.BuyQty[3]; set => depth.BuyQty[3] = value; }
        public double Sell4 { get => depth.SellPrice[3]; set => depth.SellPrice[3] = value; }
        public long Sell4Qty { get => depth.SellQty[3]; set => depth.SellQty[3] = value; }
        public double B4Px { get => depth.BuyPrice[3]; set => depth.BuyPrice[3] = value; }
        public long B4Q { get => depth.BuyQty[3]; set => depth.BuyQty[3] = value; }
        public double S4Px { get => depth.SellPrice[3]; set => depth.SellPrice[3] = value; }
        public long S4Q { get => depth.SellQty[3]; set => depth.SellQty[3] = value; }
        public double bp4 { get => depth.BuyPrice[3]; set => depth.BuyPrice[3] = value; }
        public long bq4 { get => depth.BuyQty[3]; set => depth.BuyQty[3] = value; }
        public double sp4 { get => depth.SellPrice[3]; set => depth.SellPrice[3] = value; }
        public long sq4 { get => depth.SellQty[3]; set => depth.SellQty[3] = value; }
        public double buyPrice4 { get => depth.BuyPrice[3]; set => depth.BuyPrice[3] = value; }
        public long buyQty4 { get => depth.BuyQty[3]; set => depth.BuyQty[3] = value; }
        public double sellPrice4 { get => depth.SellPrice[3]; set => depth.SellPrice[3] = value; }
        public long sellQty4 { get => depth.SellQty[3]; set => depth.SellQty[3] = value; }
        public double Price7 { get => depth.SellPrice[3]; set => depth.SellPrice[3] = value; }
        public long Qty7 { get => depth.SellQty[3]; set => depth.SellQty[3] = value; }
        public double Price8 { get => depth.BuyPrice[3]; set => depth.BuyPrice[3] = value; }
        public long Qty8 { get => depth.BuyQty[3]; set => depth.BuyQty[3] = value; }
        public double Buy5 { get => depth.BuyPrice[4]; set => depth.BuyPrice[4] = value; }
        public long Buy5Qty { get => depth.BuyQty[4]; set => depth.BuyQty[4] = value; }
        public double Sell5 { get => depth.SellPrice[4]; set => depth.SellPrice[4] = value; }
        public long Sell5Qty { get => depth.SellQty[4]; set => depth.SellQty[4] = value; }
        public double B5Px { get => depth.BuyPrice[4]; set => depth.BuyPrice[4] = value; }
        public long B5Q { get => depth.BuyQty[4]; set => depth.BuyQty[4] = value; }
        public double S5Px { get => depth.SellPrice[4]; set => depth.SellPrice[4] = value; }
        public long S5Q { get => depth.SellQty[4]; set => depth.SellQty[4] = value; }
        public double bp5 { get => depth.BuyPrice[4]; set => depth.BuyPrice[4] = value; }
        public long bq5 { get => depth.BuyQty[4]; set => depth.BuyQty[4] = value; }
        public double sp5 { get => depth.SellPrice[4]; set => depth.SellPrice[4] = value; }
        public long sq5 { get => depth.SellQty[4]; set => depth.SellQty[4] = value; }
        public double buyPrice5 { get => depth.BuyPrice[4]; set => depth.BuyPrice[4] = value; }
        public long buyQty5 { get => depth.BuyQty[4]; set => depth.BuyQty[4] = value; }
        public double sellPrice5 { get => depth.SellPrice[4]; set => depth.SellPrice[4] = value; }
        public long sellQty5 { get => depth.SellQty[4]; set => depth.SellQty[4] = value; }
        public double Price9 { get => depth.SellPrice[4]; set => depth.SellPrice[4] = value; }
        public long Qty9 { get => depth.SellQty[4]; set => depth.SellQty[4] = value; }
        public double Price10 { get => depth.BuyPrice[4]; set => depth.BuyPrice[4] = value; }
        public long Qty10 { get => depth.BuyQty[4]; set => depth.BuyQty[4] = value; }
        public double BestBuyPrice { get => depth.BuyPrice[0]; set => depth.BuyPrice[0] = value; }
        public long BestBuyQuantity { get => depth.BuyQty[0]; set => depth.BuyQty[0] = value; }
        public double BestSellPrice { get => depth.SellPrice[0]; set => depth.SellPrice[0] = value; }
        public long BestSellQuantity { get => depth.SellQty[0]; set => depth.SellQty[0] = value; }
        public double BidRate5 { get => depth.BuyPrice[4]; set => depth.BuyPrice[4] = value; }
        public long BidDepthQty5 { get => depth.BuyQty[4]; set => depth.BuyQty[4] = value; }
        public double AskRate5 { get => depth.SellPrice[4]; set => depth.SellPrice[4] = value; }
        public long AskDepthQty5 { get => depth.SellQty[4]; set => depth.SellQty[4] = value; }

        /// <summary>
        /// Takes the tick of the market watch row of the scrip shown in the window.
        /// </summary>
        public void SetLTPTick(MarketWatchVO marketWatchVO)
        {
            tick = marketWatchVO.CurrentTick;
        }

        /// <summary>
        /// The book as one row a level: buy orders, buy quantity, buy price, sell price, sell quantity, sell orders.
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable table = new DataTable("MarketDepth");
            table.Columns.Add("BuyOrders", typeof(long));
            table.Columns.Add("BuyQty", typeof(long));
            table.Columns.Add("BuyPrice", typeof(double));
            table.Columns.Add("SellPrice", typeof(double));
            table.Columns.Add("SellQty", typeof(long));
            table.Columns.Add("SellOrders", typeof(long));
            for (int i = 0; i < Depth.Levels; i++)
            {
                table.Rows.Add(depth.BuyOrders[i], depth.BuyQty[i], depth.BuyPrice[i], depth.SellPrice[i], depth.SellQty[i], depth.SellOrders[i]);
            }
            return table;
        }
    }
}
