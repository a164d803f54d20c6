/*
 * Defines plain data holders for order responses. CObject bundles a single-leg order response, a
 * value of type OrderTrade, a two-leg spread response and a value of type OrderRMSResp1Leg,
 * together with an object-type tag. OrderResp1Leg and OrderResp2Leg expose each reported value
 * through a get/set property over a private field. No member validates or converts anything, so
 * whatever a producer assigns is read back unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Concurrent;
using System.Security.Cryptography;


namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Envelope with one slot per message kind plus a type tag. Nothing here links type to the slot
    /// that is filled, so consumers should check type before choosing a field. Any slot a producer
    /// did not set stays null.
    /// </summary>
    public class CObject
    {
        public OrderResp1Leg Order;
        public OrderTrade Trade;
        public OrderResp2Leg SpreadOrder;
        public OrderRMSResp1Leg RMSConf;
        public Constants.objecttype type;
    }

    /// <summary>
    /// Single-leg order response whose every property is a plain get/set over its own private
    /// field. There are no initializers, so strings start null and numeric fields start at zero
    /// until assigned.
    /// </summary>
    public class OrderResp1Leg
    {
        /// <summary>
        /// SheruId (int) and TTSheruId (string) are separate fields, and setting one does not
        /// update the other.
        /// </summary>
        private int sheru_id;
        private string TT_Sheru_id;
        private long exch_id;
        private string rms_code;
        private string exchange;
        private string segment;
        private string symbol;
        private int token;
        private string option_type;
        /// <summary>
        /// StrikePrice is an int while ExecutedPrice is a double, and the class performs no
        /// conversion between them.
        /// </summary>
        private int strike_price;
        private int buy_sell_indicator;
        private int executed_qty;
        private double executed_price;
        private int cancelled_qty;
        private string exch_error_code;
        private string rms_error_code;
        private string err_msg;
        private int order_status;

        public int SheruId
        {
            get { return sheru_id; }
            set { sheru_id = value; }
        }

        public string TTSheruId
        {
            get { return TT_Sheru_id; }
            set { TT_Sheru_id = value; }
        }

        public long ExchID
        {
            get { return exch_id; }
            set { exch_id = value; }
        }

        public string objRMSCode
        {
            get { return rms_code; }
            set { rms_code = value; }
        }

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

        public string Segment
        {
            get { return segment; }
            set { segment = value; }
        }

        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public int Token
        {
            get { return token; }
            set { token = value; }
        }

        public string OptionType
        {
            get { return option_type; }
            set { option_type = value; }
        }

        public int StrikePrice
        {
            get { return strike_price; }
            set { strike_price = value; }
        }

        public int BuySellIndicator
        {
            get { return buy_sell_indicator; }
            set { buy_sell_indicator = value; }
        }

        public int ExecutedQty
        {
            get { return executed_qty; }
            set { executed_qty = value; }
        }

        public double ExecutedPrice
        {
            get { return executed_price; }
            set { executed_price = value; }
        }

        public int CancelledQty
        {
            get { return cancelled_qty; }
            set { cancelled_qty = value; }
        }

        public string ExchErrorCode
        {
            get { return exch_error_code; }
            set { exch_error_code = value; }
        }

        public string RMSErrorCode
        {
            get { return rms_error_code; }
            set { rms_error_code = value; }
        }

        public string ErrMsg
        {
            get { return err_msg; }
            set { err_msg = value; }
        }
        public int OrderStatus
        {
            get { return order_status; }
            set { order_status = value; }
        }
    }

    /// <summary>
    /// Two-leg order response that holds one shared id, exchange id and RMS code, then the same set
    /// of values for each leg.
    /// </summary>
    public class OrderResp2Leg
    {
        private int sheru_id;
        private long exch_id;
        private string rms_code;
        private string exchange;
        private string segment;
        private string symbol;
        private int token;
        private string option_type;
        private int strike_price;
        private int buy_sell_indicator;
        private int executed_qty;
        private double executed_price;
        private int cancelled_qty;
        /// <summary>
        /// The fields with the 1 suffix hold leg two and back the ...2 properties. The unsuffixed
        /// fields above back the ...1 properties.
        /// </summary>
        private string exchange1;
        private string segment1;
        private string symbol1;
        private int token1;
        private string option_type1;
        private int strike_price1;
        private int buy_sell_indicator1;
        private int executed_qty1;
        private double executed_price1;
        private int cancelled_qty1;
        /// <summary>
        /// These three are public fields rather than properties, unlike in OrderResp1Leg, so code
        /// that enumerates properties will not find them. This class also has no ErrMsg.
        /// </summary>
        public string ExchErrorCode;
        public string RMSErrorCode;
        public int OrderStatus;


        public int SheruId
        {
            get { return sheru_id; }
            set { sheru_id = value; }
        }

        public long ExchID
        {
            get { return exch_id; }
            set { exch_id = value; }
        }

        public string objRMSCode
        {
            get { return rms_code; }
            set { rms_code = value; }
        }

        /// <summary>
        /// Leg-one properties carry a 1 suffix but read and write the unsuffixed fields; for
        /// example, Exchange1 stores into exchange.
        /// </summary>
        public string Exchange1
        {
            get { return exchange; }
            set { exchange = value; }
        }

        public string Segment1
        {
            get { return segment; }
            set { segment = value; }
        }

        public string Symbol1
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public int Token1
        {
            get { return token; }
            set { token = value; }
        }

        public string OptionType1
        {
            get { return option_type; }
            set { option_type = value; }
        }

        public int StrikePrice1
        {
            get { return strike_price; }
            set { strike_price = value; }
        }

        public int BuySellIndicator1
        {
            get { return buy_sell_indicator; }
            set { buy_sell_indicator = value; }
        }

        public int ExecutedQty1
        {
            get { return executed_qty; }
            set { executed_qty = value; }
        }

        public double ExecutedPrice1
        {
            get { return executed_price; }
            set { executed_price = value; }
        }

        public int CancelledQty1
        {
            get { return cancelled_qty; }
            set { cancelled_qty = value; }
        }


        /// <summary>
        /// Leg-two properties map onto the fields suffixed 1; for example, Exchange2 stores into
        /// exchange1 and CancelledQty2 into cancelled_qty1. Keep this off-by-one naming consistent
        /// when adding a field.
        /// </summary>
        public string Exchange2
        {
            get { return exchange1; }
            set { exchange1 = value; }
        }

        public string Segment2
        {
            get { return segment1; }
            set { segment1 = value; }
        }

        public string Symbol2
        {
            get { return symbol1; }
            set { symbol1 = value; }
        }

        public int Token2
        {
            get { return token1; }
            set { token1 = value; }
        }

        public string OptionType2
        {
            get { return option_type1; }
            set { option_type1 = value; }
        }

        public int StrikePrice2
        {
            get { return strike_price1; }
            set { strike_price1 = value; }
        }

        public int BuySellIndicator2
        {
            get { return buy_sell_indicator1; }
            set { buy_sell_indicator1 = value; }
        }

        public int ExecutedQty2
        {
            get { return executed_qty1; }
            set { executed_qty1 = value; }
        }

        public double ExecutedPrice2
        {
            get { return executed_price1; }
            set { executed_price1 = value; }
        }

        public int CancelledQty2
        {
            get { return cancelled_qty1; }
            set { cancelled_qty1 = value; }
        }
    }
}
