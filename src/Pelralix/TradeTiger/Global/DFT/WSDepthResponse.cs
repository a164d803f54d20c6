/*
 * Holds one five-level market depth snapshot for a scrip: totals, and for each of five buy and
 * five sell levels a price, a quantity and an order count. Raw values arrive through the lowercase
 * properties (exchange, ltt, buyPriceN, sellPriceN). Each of their setters runs only when the
 * value changes, and it fills the matching capitalised property with a converted form computed by
 * Utility. Price conversion reads Exchange at the moment a price is set, so exchange has to be
 * assigned before any price. ToString then flattens the converted values, not the raw ones, into a
 * single comma-separated line.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.DFT
{
    public class WSDepthResponse
    {
        #region Attributes

        /// <summary>
        /// Raw exchange text as last assigned; exchangeCode holds its parsed form. The two stay in
        /// step only through the exchange setter, because assigning Exchange directly leaves this
        /// text unchanged.
        /// </summary>
        private string exchangeValue;
        private ExchangeCode exchangeCode;
        /// <summary>
        /// Raw numeric time and its formatted text. ltt_date stays null until ltt is given a value
        /// different from the current one, so an instance whose ltt is only ever 0 reports a null
        /// LTT.
        /// </summary>
        private long lttValue;
        private string ltt_date;
        private int scripCode;
        private long totalBuyQuantity;
        private long totalSellQuantity;
        /// <summary>
        /// Each level's price is kept twice: the int as received and the float produced by
        /// Utility.ConvertToDecimalPrice. The float is written by the int setter, or directly
        /// through its own public setter, which bypasses conversion entirely.
        /// </summary>
        private int buyPrice1Value;
        private float buyPrice1in2Decimal;
        private int buyPrice2Value;
        private float buyPrice2in2Decimal;
        private int buyPrice3Value;
        private float buyPrice3in2Decimal;
        private int buyPrice4Value;
        private float buyPrice4in2Decimal;
        private int buyPrice5Value;
        private float buyPrice5in2Decimal;
        /// <summary>
        /// Quantities and order counts have no derived forms; they are stored exactly as assigned,
        /// with no range checks.
        /// </summary>
        private long buyQuanty1;
        private long buyQuanty2;
        private long buyQuanty3;
        private long buyQuanty4;
        private long buyQuanty5;
        private long buyNoOfOrder1;
        private long buyNoOfOrder2;
        private long buyNoOfOrder3;
        private long buyNoOfOrder4;
        private long buyNoOfOrder5;
        private int sellPrice1Value;
        private float sellPrice1in2Decimal;
        private int sellPrice2Value;
        private float sellPrice2in2Decimal;
        private int sellPrice3Value;
        private float sellPrice3in2Decimal;
        private int sellPrice4Value;
        private float sellPrice4in2Decimal;
        private int sellPrice5Value;
        private float sellPrice5in2Decimal;
        private long sellQuant1;
        private long sellQuant2;
        private long sellQuant3;
        private long sellQuant4;
        private long sellQuant5;
        private long sellNoOfOrder1;
        private long sellNoOfOrder2;
        private long sellNoOfOrder3;
        private long sellNoOfOrder4;
        private long sellNoOfOrder5;
        #endregion

        #region Properties

        /// <summary>
        /// The change check skips re-parsing when the same string is assigned again. Assigning null
        /// to a fresh instance is also skipped, because the field already holds null, and Exchange
        /// then stays at its default member.
        /// </summary>
        public string exchange
        {
            get { return this.exchangeValue; }
            set
            {
                if (this.exchangeValue != value)
                {
                    this.exchangeValue = value;
                    // Changing the exchange here does not recompute any price that was already
                    // converted. Prices set earlier keep the values produced under the previous
                    // Exchange.
                    this.Exchange = Utility.ParseEnumValue<ExchangeCode>(this.exchangeValue, true);
                }
            }
        }

        /// <summary>
        /// This can be set directly, bypassing the exchange text and the parse. Every price setter
        /// reads this value at the moment it converts.
        /// </summary>
        [SkipProperty]
        public ExchangeCode Exchange
        {
            get { return exchangeCode; }
            set { exchangeCode = value; }
        }

        /// <summary>
        /// Formatting with Constants.TimeFormat runs only when the raw value changes, so assigning
        /// the same timestamp repeatedly leaves LTT untouched.
        /// </summary>
        public long ltt
        {
            get { return lttValue; }
            set
            {
                if (lttValue != value)
                {
                    lttValue = value;
                    this.LTT = Utility.ConvertToTimeString(lttValue, Constants.TimeFormat);
                }
            }
        }

        /// <summary>
        /// The setter is private, so only the ltt setter can write this text.
        /// </summary>
        [SkipProperty]
        public String LTT
        {
            get { return ltt_date; }
            private set { ltt_date = value; }
        }

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        public long TotalBuyQuantity
        {
            get { return totalBuyQuantity; }
            set { totalBuyQuantity = value; }
        }

        public long TotalSellQuantity
        {
            get { return totalSellQuantity; }
            set { totalSellQuantity = value; }
        }

        /// <summary>
        /// Conversion happens inside the change check and uses the Exchange current at that moment.
        /// For example, on a new instance, buyPrice1 = 0 equals the default field, so no conversion
        /// runs and BuyPrice1 stays 0. A later buyPrice1 = 12345 converts once under whatever
        /// Exchange is set then.
        /// </summary>
        public int buyPrice1
        {
            get { return buyPrice1Value; }
            set
            {
                if (buyPrice1Value != value)
                {
                    buyPrice1Value = value;
                    // The getter here returns the value just stored on the line above, so the
                    // conversion always sees the new raw price.
                    this.BuyPrice1 = Utility.ConvertToDecimalPrice(this.Exchange, this.buyPrice1);
                }
            }
        }

        [SkipProperty]
        public float BuyPrice1
        {
            get { return buyPrice1in2Decimal; }
            set { buyPrice1in2Decimal = value; }
        }

        /// <summary>
        /// Levels 2 to 5 repeat the level 1 pattern with their own fields; changing one level never
        /// touches another level's values.
        /// </summary>
        public int buyPrice2
        {
            get { return buyPrice2Value; }
            set
            {
                if (buyPrice2Value != value)
                {
                    buyPrice2Value = value;
                    this.BuyPrice2 = Utility.ConvertToDecimalPrice(this.Exchange, this.buyPrice2);
                }
            }
        }

        [SkipProperty]
        public float BuyPrice2
        {
            get { return buyPrice2in2Decimal; }
            set { buyPrice2in2Decimal = value; }
        }

        public int buyPrice3
        {
            get { return buyPrice3Value; }
            set
            {
                if (buyPrice3Value != value)
                {
                    buyPrice3Value = value;
                    this.BuyPrice3 = Utility.ConvertToDecimalPrice(this.Exchange, this.buyPrice3);
                }
            }
        }

        [SkipProperty]
        public float BuyPrice3
        {
            get { return buyPrice3in2Decimal; }
            set { buyPrice3in2Decimal = value; }
        }

        public int buyPrice4
        {
            get { return buyPrice4Value; }
            set
            {
                if (buyPrice4Value != value)
                {
                    buyPrice4Value = value;
                    this.BuyPrice4 = Utility.ConvertToDecimalPrice(this.Exchange, this.buyPrice4);
                }
            }
        }

        [SkipProperty]
        public float BuyPrice4
        {
            get { return buyPrice4in2Decimal; }
            set { buyPrice4in2Decimal = value; }
        }

        public int buyPrice5
        {
            get { return buyPrice5Value; }
            set
            {
                if (buyPrice5Value != value)
                {
                    buyPrice5Value = value;
                    this.BuyPrice5 = Utility.ConvertToDecimalPrice(this.Exchange, this.buyPrice5);
                }
            }
        }

        [SkipProperty]
        public float BuyPrice5
        {
            get { return buyPrice5in2Decimal; }
            set { buyPrice5in2Decimal = value; }
        }

        public long BuyQuanty1
        {
            get { return buyQuanty1; }
            set { buyQuanty1 = value; }
        }

        public long BuyQuanty2
        {
            get { return buyQuanty2; }
            set { buyQuanty2 = value; }
        }

        public long BuyQuanty3
        {
            get { return buyQuanty3; }
            set { buyQuanty3 = value; }
        }

        public long BuyQuanty4
        {
            get { return buyQuanty4; }
            set { buyQuanty4 = value; }
        }

        public long BuyQuanty5
        {
            get { return buyQuanty5; }
            set { buyQuanty5 = value; }
        }

        public long BuyNoOfOrder1
        {
            get { return buyNoOfOrder1; }
            set { buyNoOfOrder1 = value; }
        }

        public long BuyNoOfOrder2
        {
            get { return buyNoOfOrder2; }
            set { buyNoOfOrder2 = value; }
        }

        public long BuyNoOfOrder3
        {
            get { return buyNoOfOrder3; }
            set { buyNoOfOrder3 = value; }
        }

        public long BuyNoOfOrder4
        {
            get { return buyNoOfOrder4; }
            set { buyNoOfOrder4 = value; }
        }

        public long BuyNoOfOrder5
        {
            get { return buyNoOfOrder5; }
            set { buyNoOfOrder5 = value; }
        }

        /// <summary>
        /// The sell side mirrors the buy side: the same change check, and the same dependence on
        /// Exchange being set first.
        /// </summary>
        public int sellPrice1
        {
            get { return sellPrice1Value; }
            set
            {
                if (sellPrice1Value != value)
                {
                    sellPrice1Value = value;
                    this.SellPrice1 = Utility.ConvertToDecimalPrice(this.Exchange, this.sellPrice1);
                }
            }
        }

        [SkipProperty]
        public float SellPrice1
        {
            get { return sellPrice1in2Decimal; }
            set { sellPrice1in2Decimal = value; }
        }

        public int sellPrice2
        {
            get { return sellPrice2Value; }
            set
            {
                if (sellPrice2Value != value)
                {
                    sellPrice2Value = value;
                    this.SellPrice2 = Utility.ConvertToDecimalPrice(this.Exchange, this.sellPrice2);
                }
            }
        }

        [SkipProperty]
        public float SellPrice2
        {
            get { return sellPrice2in2Decimal; }
            set { sellPrice2in2Decimal = value; }
        }

        public int sellPrice3
        {
            get { return sellPrice3Value; }
            set
            {
                if (sellPrice3Value != value)
                {
                    sellPrice3Value = value;
                    this.SellPrice3 = Utility.ConvertToDecimalPrice(this.Exchange, this.sellPrice3);
                }
            }
        }

        [SkipProperty]
        public float SellPrice3
        {
            get { return sellPrice3in2Decimal; }
            set { sellPrice3in2Decimal = value; }
        }

        public int sellPrice4
        {
            get { return sellPrice4Value; }
            set
            {
                if (sellPrice4Value != value)
                {
                    sellPrice4Value = value;
                    this.SellPrice4 = Utility.ConvertToDecimalPrice(this.Exchange, this.sellPrice4);
                }
            }
        }

        [SkipProperty]
        public float SellPrice4
        {
            get { return sellPrice4in2Decimal; }
            set { sellPrice4in2Decimal = value; }
        }

        public int sellPrice5
        {
            get { return sellPrice5Value; }
            set
            {
                if (sellPrice5Value != value)
                {
                    sellPrice5Value = value;
                    this.SellPrice5 = Utility.ConvertToDecimalPrice(this.Exchange, this.sellPrice5);
                }
            }
        }

        [SkipProperty]
        public float SellPrice5
        {
            get { return sellPrice5in2Decimal; }
            set { sellPrice5in2Decimal = value; }
        }

        public long SellQuant1
        {
            get { return sellQuant1; }
            set { sellQuant1 = value; }
        }

        public long SellQuant2
        {
            get { return sellQuant2; }
            set { sellQuant2 = value; }
        }

        public long SellQuant3
        {
            get { return sellQuant3; }
            set { sellQuant3 = value; }
        }

        public long SellQuant4
        {
            get { return sellQuant4; }
            set { sellQuant4 = value; }
        }

        public long SellQuant5
        {
            get { return sellQuant5; }
            set { sellQuant5 = value; }
        }

        public long SellNoOfOrder1
        {
            get { return sellNoOfOrder1; }
            set { sellNoOfOrder1 = value; }
        }

        public long SellNoOfOrder2
        {
            get { return sellNoOfOrder2; }
            set { sellNoOfOrder2 = value; }
        }

        public long SellNoOfOrder3
        {
            get { return sellNoOfOrder3; }
            set { sellNoOfOrder3 = value; }
        }

        public long SellNoOfOrder4
        {
            get { return sellNoOfOrder4; }
            set { sellNoOfOrder4 = value; }
        }

        public long SellNoOfOrder5
        {
            get { return sellNoOfOrder5; }
            set { sellNoOfOrder5 = value; }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// The empty constructor leaves every number at zero, both texts null and Exchange at its
        /// default member. Values arrive only through the setters.
        /// </summary>
        public WSDepthResponse()
        { }
        #endregion

        /// <summary>
        /// Builds one comma-joined line. It starts with a fixed header carrying the context text,
        /// then Exchange, LTT, the context text again and an empty field. Next come ScripCode and
        /// both totals. Then, for buy levels 1 to 5 and after them sell levels 1 to 5, it writes
        /// price, quantity and order count, and it ends with a trailing comma. A null LTT appends
        /// nothing, leaving that field empty.
        /// </summary>
        public override string ToString()
        {
            try
            {
                String context = "while formatting WSDepthResponse ";
                var sb = new StringBuilder();
                // The literal pieces give every line the same leading fields, so positions are
                // fixed. For example, the output begins
                // "sym,=<context>,=Exchange,<Exchange>,<LTT>,<context>,,<ScripCode>", which makes
                // ScripCode the eighth comma-separated field and BuyPrice1 the eleventh.
                sb.Append("sym").Append(",").Append("=").Append(context)
                    .Append(",").Append("=").Append("Exchange")
                    .Append(",").Append(Exchange)
                    .Append(",").Append(LTT)
                    .Append(",").Append(context)
                    .Append(",")
                    .Append(",").Append(ScripCode)
                    .Append(",").Append(TotalBuyQuantity)
                    .Append(",").Append(TotalSellQuantity)
                    .Append(",").Append(BuyPrice1)
                    .Append(",").Append(BuyQuanty1)
                    .Append(",").Append(BuyNoOfOrder1)
                    .Append(",").Append(BuyPrice2)
                    .Append(",").Append(BuyQuanty2)
                    .Append(",").Append(BuyNoOfOrder2)
                    .Append(",").Append(BuyPrice3)
                    .Append(",").Append(BuyQuanty3)
                    .Append(",").Append(BuyNoOfOrder3)
                    .Append(",").Append(BuyPrice4)
                    .Append(",").Append(BuyQuanty4)
                    .Append(",").Append(BuyNoOfOrder4)
                    .Append(",").Append(BuyPrice5)
                    .Append(",").Append(BuyQuanty5)
                    .Append(",").Append(BuyNoOfOrder5)
                    .Append(",").Append(SellPrice1)
                    .Append(",").Append(SellQuant1)
                    .Append(",").Append(SellNoOfOrder1)
                    .Append(",").Append(SellPrice2)
                    .Append(",").Append(SellQuant2)
                    .Append(",").Append(SellNoOfOrder2)
                    .Append(",").Append(SellPrice3)
                    .Append(",").Append(SellQuant3)
                    .Append(",").Append(SellNoOfOrder3)
                    .Append(",").Append(SellPrice4)
                    .Append(",").Append(SellQuant4)
                    .Append(",").Append(SellNoOfOrder4)
                    .Append(",").Append(SellPrice5)
                    .Append(",").Append(SellQuant5)
                    .Append(",").Append(SellNoOfOrder5)
                    .Append(",");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any exception raised while formatting is logged together with this instance, and
                // the caller receives an empty string instead of the exception.
                GeneralFailures.Log(GeneralEvents.Reference, this, ex);
                return string.Empty;
            }
        }
    }
}
