/*
 * Holds one tick record as a set of raw byte arrays and converts it to and from a fixed-layout
 * binary frame. Each value is kept as the bytes it takes on the wire. Int properties convert four
 * bytes through BitConverter. String properties decode ASCII and strip NUL characters, and they
 * encode through APIConstants using the width held in a matching Length property. StructToByte and
 * ByteToStruct walk the same field order with a running offset, so both depend on the Length
 * values matching at both ends, and the constructors set those values before any parsing. ToString
 * and GetStructInfo build diagnostic text from the same arrays and skip any that are still null.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
   /// <summary>
   /// Members used here but not declared here (dataLength, TransCode, DataLengthsLength, reserved,
   /// Reserved, ReservedLength, ExchangeStruct) are inherited from BaseStructure. The frame is a
   /// length prefix, a 2-byte TransCode, the field block, then the reserved block. With the default
   /// widths the field block is 278 bytes: 150 bytes of strings plus 32 ints of 4 bytes.
   /// </summary>
   public class TickResponse : BaseStructure
    {
        /// <summary>
        /// Raw wire bytes for each value, public so callers can read or fill them directly. Each
        /// stays null until its property setter or ByteToStruct assigns it. StructToByte skips a
        /// null array and leaves its slot as zero bytes, while that value's getter throws on it,
        /// because BitConverter and Encoding both reject a null array.
        /// </summary>
        public byte[] exchange;
        public byte[] changeIndicator;
        public byte[] scripCode;
        /// <summary>
        /// Arrays behind int properties hold exactly the 4 bytes BitConverter produces; their
        /// widths come from read-only Length properties that return 4.
        /// </summary>
        public byte[] totalTradedQty;
        public byte[] ltPrice;
        public byte[] ltQty;
        public byte[] avgTrdPrice;
        public byte[] bidQty;
        public byte[] bidPrice;
        public byte[] offerQty;
        public byte[] offerPrice;
        public byte[] close;
        public byte[] open;
        public byte[] high;
        public byte[] low;
        public byte[] yearlyHigh;
        public byte[] yearlyLow;
        public byte[] upperCkt;
        public byte[] lowerCkt;
        /// <summary>
        /// ltDate is text, not an int, though it sits among numeric values; its width comes from
        /// LTDateLength, not a fixed 4.
        /// </summary>
        public byte[] ltDate;
        public byte[] perChange;
        public byte[] turnOver;
        public byte[] tradedQuantity;
        public byte[] difference;
        public byte[] costofCarry1;
        public byte[] costOfCarry2;
        public byte[] spotPrice;
        /// <summary>
        /// oiTime is a text field, 20 bytes by default, placed between spotPrice and oI on the
        /// wire.
        /// </summary>
        public byte[] oiTime;
        public byte[] oI;
        public byte[] oiHigh;
        public byte[] oiLow;
        public byte[] totalTrades;
        public byte[] tradeValueFlag;
        public byte[] trend;
        public byte[] sunFlag;
        public byte[] allnoneFlag;
        public byte[] tender;
        public byte[] priceQuotation;
        public byte[] totalBuyQty;
        public byte[] totalSellQty;
        public byte[] segmentId;
       /// <summary>
       /// The last two ints on the wire; they come right before the reserved block.
       /// </summary>
       public byte[] oiDifference;
       public byte[] oiDiffPercentage;
        /// <summary>
        /// Widths in bytes of the string fields, the only widths that can change. The same values
        /// drive the offsets in StructToByte and ByteToStruct and the array size requested by each
        /// string setter, so one change moves every later field in the frame.
        /// </summary>
        private short exchangeLength;
        private short changeIndicatorLength;
        private short scripCodeLength;
        private short ltDateLength;
        private short oiTimeLength;
        private short tradeValueFlagLength;
        private short trendLength;
        private short sunFlagLength;
        private short allnoneFlagLength;
        private short priceQuotationLength;
        private short segmentIdLength;

        // Constructor
      public TickResponse()
      {
        // Default string widths add up to 150 bytes: 5+10+25+10+20+20+10+10+10+10+20. These have
        // to match the layout the other end uses, because the offset of every later field shifts
        // with any change here.
        this.ExchangeLength = 5;
        this.ChangeIndicatorLength = 10;
        this.ScripCodeLength = 25;
        this.LTDateLength = 10;
        this.OITimeLength = 20;
        this.TradeValueFlagLength = 20;
        this.TrendLength = 10;
        this.SunFlagLength = 10;
        this.AllnoneFlagLength = 10;
        this.PriceQuotationLength = 10;
        this.SegmentIdLength = 20;
      }

      /// <summary>
      /// Parses a received frame at once. Chaining to this() sets the widths first; without it
      /// every string Length would be 0 and the offsets would be computed as if the string fields
      /// took no space.
      /// </summary>
      public TickResponse(byte[] data)
        : this()
      {
        // Fills every array from the buffer, so all getters can be used right after this
        // constructor returns.
        this.ByteToStruct(data);
      }

      #region Property
        /// <summary>
        /// The getter decodes the stored bytes as ASCII and trims NUL characters from both ends
        /// only, so spaces stay; for example bytes 'A','B','C',0,0 give "ABC". The setter encodes
        /// through APIConstants with the current ExchangeLength, so set the width before the value.
        /// </summary>
        public string Exchange
        {
            get { return Encoding.ASCII.GetString(exchange).Trim(new char[] { '\0' }); }
            set { exchange = APIConstants.GetPreciseArrayForString(value, ExchangeLength); }
        }

        /// <summary>
        /// Plain backing for the exchange width. Changing it does not resize an array already
        /// stored, and StructToByte then copies the new count from that old array.
        /// </summary>
        public short ExchangeLength
        {
          get
          {
            return this.exchangeLength;
          }
          set
          {
            this.exchangeLength = value;
          }
        }

        /// <summary>
        /// Declared second, but on the wire changeIndicator comes after costOfCarry2, 10 bytes by
        /// default.
        /// </summary>
        public string ChangeIndicator
        {
            get { return Encoding.ASCII.GetString(changeIndicator).Trim(new char[] { '\0' }); }
            set { changeIndicator = APIConstants.GetPreciseArrayForString(value, ChangeIndicatorLength); }
        }

        public short ChangeIndicatorLength
        {
          get
          {
            return this.changeIndicatorLength;
          }
          set
          {
            this.changeIndicatorLength = value;
          }
        }

        /// <summary>
        /// Widest string field, 25 bytes by default; on the wire it comes right after exchange.
        /// </summary>
        public string ScripCode
        {
            get { return Encoding.ASCII.GetString(scripCode).Trim(new char[] { '\0' }); }
            set { scripCode = APIConstants.GetPreciseArrayForString(value, ScripCodeLength); }
        }

        public short ScripCodeLength
        {
          get
          {
            return this.scripCodeLength;
          }
          set
          {
            this.scripCodeLength = value;
          }
        }

        /// <summary>
        /// The getter reads the first four bytes in the machine's byte order through BitConverter,
        /// so both ends must use the same endianness. The setter always stores a new 4-byte array,
        /// so the width check in StructToByte holds for any value set here.
        /// </summary>
        public int TotalTradedQty
        {
            get { return BitConverter.ToInt32(totalTradedQty, 0); }
            set { totalTradedQty = BitConverter.GetBytes(value); }
        }
      
        /// <summary>
        /// Fixed at 4 to match BitConverter's int size; it has no setter, unlike the string widths.
        /// </summary>
        public short TotalTradedQtyLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Returned as the raw int; this class applies no decimal scaling to prices, so any
        /// conversion is left to callers.
        /// </summary>
        public int LTPrice
        {
            get { return BitConverter.ToInt32(ltPrice, 0); }
            set { ltPrice = BitConverter.GetBytes(value); }
        }

        public short LTPriceLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Same 4-byte int pattern; on the wire it follows LTPrice and comes before LTDate.
        /// </summary>
        public int LTQty
        {
            get { return BitConverter.ToInt32(ltQty, 0); }
            set { ltQty = BitConverter.GetBytes(value); }
        }

        public short LTQtyLength
        {
            get { return 4; }
        }


        public int AvgTrdPrice
        {
            get { return BitConverter.ToInt32(avgTrdPrice, 0); }
            set { avgTrdPrice = BitConverter.GetBytes(value); }
        }

        public short AvgTrdPriceLength
        {
            get { return 4; }
        }

        /// <summary>
        /// On the wire BidPrice comes before BidQty, the reverse of the declaration order here;
        /// only the StructToByte and ByteToStruct order counts.
        /// </summary>
        public int BidQty
        {
            get { return BitConverter.ToInt32(bidQty, 0); }
            set { bidQty = BitConverter.GetBytes(value); }
        }

        public short BidQtyLength
        {
            get { return 4; }
        }

        public int BidPrice
        {
            get { return BitConverter.ToInt32(bidPrice, 0); }
            set { bidPrice = BitConverter.GetBytes(value); }
        }

        public short BidPriceLength
        {
            get { return 4; }
        }

        public int OfferQty
        {
            get { return BitConverter.ToInt32(offerQty, 0); }
            set { offerQty = BitConverter.GetBytes(value); }
        }

        public short OfferQtyLength
        {
            get { return 4; }
        }

        public int OfferPrice
        {
            get { return BitConverter.ToInt32(offerPrice, 0); }
            set { offerPrice = BitConverter.GetBytes(value); }
        }


        public short OfferPriceLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Close goes on the wire after Open, High and Low, not where it is declared.
        /// </summary>
        public int Close
        {
            get { return BitConverter.ToInt32(close, 0); }
            set { close = BitConverter.GetBytes(value); }
        }

        public short CloseLength
        {
            get { return 4; }
        }


        public int Open
        {
            get { return BitConverter.ToInt32(open, 0); }
            set { open = BitConverter.GetBytes(value); }
        }

        public short OpenLength
        {
            get { return 4; }
        }

        public int High
        {
            get { return BitConverter.ToInt32(high, 0); }
            set { high = BitConverter.GetBytes(value); }
        }

        public short HighLength
        {
            get { return 4; }
        }

        public int Low
        {
            get { return BitConverter.ToInt32(low, 0); }
            set { low = BitConverter.GetBytes(value); }
        }

        public short LowLength
        {
            get { return 4; }
        }

        public int YearlyHigh
        {
            get { return BitConverter.ToInt32(yearlyHigh, 0); }
            set { yearlyHigh = BitConverter.GetBytes(value); }
        }

        public short YearlyHighLength
        {
            get { return 4; }
        }

        public int YearlyLow
        {
            get { return BitConverter.ToInt32(yearlyLow, 0); }
            set { yearlyLow = BitConverter.GetBytes(value); }
        }

        public short YearlyLowLength
        {
            get { return 4; }
        }

        public int UpperCkt
        {
            get { return BitConverter.ToInt32(upperCkt, 0); }
            set { upperCkt = BitConverter.GetBytes(value); }
        }

        public short UpperCktLength
        {
            get { return 4; }
        }

        public int LowerCkt
        {
            get { return BitConverter.ToInt32(lowerCkt, 0); }
            set { lowerCkt = BitConverter.GetBytes(value); }
        }

        public short LowerCktLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Decoded and encoded like Exchange, with LTDateLength (10 by default) as the width passed
        /// to APIConstants.
        /// </summary>
        public string LTDate
        {
            get { return Encoding.ASCII.GetString(ltDate).Trim(new char[] { '\0' }); }
            set { ltDate = APIConstants.GetPreciseArrayForString(value, LTDateLength); }
        }

        public short LTDateLength
        {
          get
          {
            return this.ltDateLength;
          }
          set
          {
            this.ltDateLength = value;
          }
        }

        /// <summary>
        /// Held as a whole int; this class does no percentage or decimal conversion.
        /// </summary>
        public int PerChange
        {
            get { return BitConverter.ToInt32(perChange, 0); }
            set { perChange = BitConverter.GetBytes(value); }
        }

        public short PerChangeLength
        {
            get { return 4; }
        }

        public int TurnOver
        {
            get { return BitConverter.ToInt32(turnOver, 0); }
            set { turnOver = BitConverter.GetBytes(value); }
        }

        public short TurnOverLength
        {
            get { return 4; }
        }

        public int TradedQuantity
        {
            get { return BitConverter.ToInt32(tradedQuantity, 0); }
            set { tradedQuantity = BitConverter.GetBytes(value); }
        }

        public short TradedQuantityLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Difference comes right after LowerCkt on the wire and before the two cost-of-carry ints.
        /// </summary>
        public int Difference
        {
            get { return BitConverter.ToInt32(difference, 0); }
            set { difference = BitConverter.GetBytes(value); }
        }

        public short DifferenceLength
        {
            get { return 4; }
        }

        public int CostOfCarry1
        {
            get { return BitConverter.ToInt32(costofCarry1, 0); }
            set { costofCarry1 = BitConverter.GetBytes(value); }
        }

        public short CostOfCarry1Length
        {
            get { return 4; }
        }

        public int CostOfCarry2
        {
            get { return BitConverter.ToInt32(costOfCarry2, 0); }
            set { costOfCarry2 = BitConverter.GetBytes(value); }
        }

        public short CostOfCarry2Length
        {
            get { return 4; }
        }

        /// <summary>
        /// SpotPrice comes after ChangeIndicator on the wire, at header + 138 with the default
        /// widths.
        /// </summary>
        public int SpotPrice
        {
            get { return BitConverter.ToInt32(spotPrice, 0); }
            set { spotPrice = BitConverter.GetBytes(value); }
        }

        public short SpotPriceLength
        {
            get { return 4; }
        }

        public string OITime
        {
          get
          {
            // Trim(new char[1]) passes a one-element array whose element is the default '\0', so
            // this trims NUL exactly as the Exchange getter does.
            return Encoding.ASCII.GetString(this.oiTime).Trim(new char[1]);
          }
          set
          {
            // Encoded to OITimeLength bytes, 20 by default, the same width that StructToByte
            // copies.
            this.oiTime = APIConstants.GetPreciseArrayForString(value, this.OITimeLength);
          }
        }

        public short OITimeLength
        {
          get
          {
            return this.oiTimeLength;
          }
          set
          {
            this.oiTimeLength = value;
          }
        }

        /// <summary>
        /// A 4-byte int like the other numeric fields; its slot follows oiTime, and OIHigh and
        /// OILow follow it.
        /// </summary>
        public int OI
        {
            get { return BitConverter.ToInt32(oI, 0); }
            set { oI = BitConverter.GetBytes(value); }
        }


        public short OILength
        {
            get { return 4; }
        }

        public int OIHigh
        {
            get { return BitConverter.ToInt32(oiHigh, 0); }
            set { oiHigh = BitConverter.GetBytes(value); }
        }

        public short OIHighLength
        {
            get { return 4; }
        }

        public int OILow
        {
            get { return BitConverter.ToInt32(oiLow, 0); }
            set { oiLow = BitConverter.GetBytes(value); }
        }

        public short OILowLength
        {
            get { return 4; }
        }

        /// <summary>
        /// TotalTrades is the last int before the run of text flags on the wire.
        /// </summary>
        public int TotalTrades
        {
            get { return BitConverter.ToInt32(totalTrades, 0); }
            set { totalTrades = BitConverter.GetBytes(value); }
        }

        public short TotalTradesLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Begins the run of four text flags; its 20-byte default is wider than the 10 bytes used
        /// by Trend, SunFlag and AllnoneFlag.
        /// </summary>
        public string TradeValueFlag
        {
          get
          {
            return Encoding.ASCII.GetString(this.tradeValueFlag).Trim(new char[1]);
          }
          set
          {
            this.tradeValueFlag = APIConstants.GetPreciseArrayForString(value, this.TradeValueFlagLength);
          }
        }

        public short TradeValueFlagLength
        {
          get
          {
            return this.tradeValueFlagLength;
          }
          set
          {
            this.tradeValueFlagLength = value;
          }
        }

        public string Trend
        {
          get
          {
            return Encoding.ASCII.GetString(this.trend).Trim(new char[1]);
          }
          set
          {
            this.trend = APIConstants.GetPreciseArrayForString(value, this.TrendLength);
          }
        }

        public short TrendLength
        {
          get
          {
            return this.trendLength;
          }
          set
          {
            this.trendLength = value;
          }
        }

        public string SunFlag
        {
          get
          {
            return Encoding.ASCII.GetString(this.sunFlag).Trim(new char[1]);
          }
          set
          {
            this.sunFlag = APIConstants.GetPreciseArrayForString(value, this.SunFlagLength);
          }
        }

        public short SunFlagLength
        {
          get
          {
            return this.sunFlagLength;
          }
          set
          {
            this.sunFlagLength = value;
          }
        }

        public string AllnoneFlag
        {
          get
          {
            return Encoding.ASCII.GetString(this.allnoneFlag).Trim(new char[1]);
          }
          set
          {
            this.allnoneFlag = APIConstants.GetPreciseArrayForString(value, this.AllnoneFlagLength);
          }
        }

        public short AllnoneFlagLength
        {
          get
          {
            return this.allnoneFlagLength;
          }
          set
          {
            this.allnoneFlagLength = value;
          }
        }

        /// <summary>
        /// A 4-byte int placed between AllnoneFlag and PriceQuotation on the wire.
        /// </summary>
        public int Tender
        {
            get { return BitConverter.ToInt32(tender, 0); }
            set { tender = BitConverter.GetBytes(value); }
        }

        public short TenderLength
        {
            get { return 4; }
        }

        /// <summary>
        /// Text, 10 bytes by default; TotalBuyQty and TotalSellQty follow it.
        /// </summary>
        public string PriceQuotation
        {
          get
          {
            return Encoding.ASCII.GetString(this.priceQuotation).Trim(new char[1]);
          }
          set
          {
            this.priceQuotation = APIConstants.GetPreciseArrayForString(value, this.PriceQuotationLength);
          }
        }

        public short PriceQuotationLength
        {
          get
          {
            return this.priceQuotationLength;
          }
          set
          {
            this.priceQuotationLength = value;
          }
        }

        public int TotalBuyQty
        {
            get { return BitConverter.ToInt32(totalBuyQty, 0); }
            set { totalBuyQty = BitConverter.GetBytes(value); }
        }

        public short TotalBuyQtyLength
        {
            get { return 4; }
        }

        public int TotalSellQty
        {
            get { return BitConverter.ToInt32(totalSellQty, 0); }
            set { totalSellQty = BitConverter.GetBytes(value); }
        }

        public short TotalSellQtyLength
        {
            get { return 4; }
        }



        /// <summary>
        /// Text, 20 bytes by default; with default widths it spans header + 250 to header + 270.
        /// </summary>
        public string SegmentId
        {
          get
          {
            return Encoding.ASCII.GetString(this.segmentId).Trim(new char[1]);
          }
          set
          {
            this.segmentId = APIConstants.GetPreciseArrayForString(value, this.SegmentIdLength);
          }
        }

        public short SegmentIdLength
        {
          get
          {
            return this.segmentIdLength;
          }
          set
          {
            this.segmentIdLength = value;
          }
        }

      /// <summary>
      /// Uses the same BitConverter round trip as the other ints; it is the second-to-last value
      /// before reserved.
      /// </summary>
      public int OIDifference
      {
        get
        {
          return BitConverter.ToInt32(this.oiDifference, 0);
        }
        set
        {
          this.oiDifference = BitConverter.GetBytes(value);
        }
      }

      public short OIDifferenceLength
      {
        get
        {
          return 4;
        }
      }

      /// <summary>
      /// The last value before reserved; with default widths it spans header + 274 to header + 278.
      /// </summary>
      public int OIDiffPercentage
      {
        get
        {
          return BitConverter.ToInt32(this.oiDiffPercentage, 0);
        }
        set
        {
          this.oiDiffPercentage = BitConverter.GetBytes(value);
        }
      }

      public short OIDiffPercentageLength
      {
        get
        {
          return 4;
        }
      }
        #endregion


        #region Public Methods

        /*This function converts TickResponse into array of byte*/
        public override byte[] StructToByte()
        {
            try
            {
              // num is the running write offset. Every field moves it forward by its width whether
              // or not the array is null, so each value always lands at the same position.
              int num = 0;
              // Total frame size, including the length prefix and the 2-byte TransCode. With the
              // default widths this is DataLengthsLength + 2 + 278 + ReservedLength. Every field
              // must appear in the sum exactly once, or the buffer size will not match the bytes
              // written below.
              this.dataLength = this.DataLengthsLength + 2 + this.ExchangeLength + this.ChangeIndicatorLength + this.ScripCodeLength + this.TotalTradedQtyLength + this.LTPriceLength + this.LTQtyLength + this.AvgTrdPriceLength + this.BidQtyLength + this.BidPriceLength + this.OfferQtyLength + this.OfferPriceLength + this.CloseLength + this.OpenLength + this.HighLength + this.LowLength + this.YearlyHighLength + this.YearlyLowLength + this.UpperCktLength + this.LowerCktLength + this.LTDateLength + this.PerChangeLength + this.TurnOverLength + this.TradedQuantityLength + this.DifferenceLength + this.CostOfCarry1Length + this.CostOfCarry2Length + this.SpotPriceLength + this.OITimeLength + this.OILength + this.OIHighLength + this.OILowLength + this.TotalTradesLength + this.TradeValueFlagLength + this.TrendLength + this.SunFlagLength + this.AllnoneFlagLength + this.TenderLength + this.PriceQuotationLength + this.TotalBuyQtyLength + this.TotalSellQtyLength + this.SegmentIdLength + this.OIDifferenceLength + this.OIDiffPercentageLength + this.ReservedLength;
              // A new buffer starts as all zeros, so any field left null is sent as zero bytes. It
              // is also stored in ExchangeStruct, which the method returns.
              this.ExchangeStruct = new byte[this.dataLength];
              // Writes the computed size first; only DataLengthsLength bytes of its BitConverter
              // form are copied.
              Buffer.BlockCopy(BitConverter.GetBytes(this.dataLength), 0, this.ExchangeStruct, num, this.DataLengthsLength);
              num = num + this.DataLengthsLength;
              // TransCode takes exactly 2 bytes; ByteToStruct reads it back with ToInt16 at the
              // same offset.
              Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, this.ExchangeStruct, num, 2);
              num += 2;

              // Wire order starts here and differs from declaration order: exchange, scripCode,
              // the last-trade values, bid/offer, quantities, then the day values. This sequence
              // must stay identical to ByteToStruct.
              if (exchange != null) { Buffer.BlockCopy(exchange, 0, ExchangeStruct, num, ExchangeLength); }

              num += ExchangeLength;

              if (scripCode != null)
              {
                  // Copies exactly ScripCodeLength bytes. If the stored array is shorter,
                  // BlockCopy throws and the catch below returns null.
                  Buffer.BlockCopy(scripCode, 0, ExchangeStruct, num, ScripCodeLength);
              }
              num += ScripCodeLength;
              if (ltPrice != null)
              {
                  Buffer.BlockCopy(ltPrice, 0, ExchangeStruct, num, LTPriceLength);
              }
              num += LTPriceLength;
              
              if (ltQty != null)
              {
                  Buffer.BlockCopy(ltQty, 0, ExchangeStruct, num, LTQtyLength);
              }
              num += LTQtyLength;
              
              if (ltDate != null)
              {
                  // ltDate follows the two last-trade ints, at header + 38 with the default
                  // widths.
                  Buffer.BlockCopy(ltDate, 0, ExchangeStruct, num, LTDateLength);
              }
              num += LTDateLength;
              
              if (bidPrice != null)
              {
                  Buffer.BlockCopy(bidPrice, 0, ExchangeStruct, num, BidPriceLength);
              }
              num += BidPriceLength;
              
              if (bidQty != null)
              {
                  Buffer.BlockCopy(bidQty, 0, ExchangeStruct, num, BidQtyLength);
              }
              num += BidQtyLength;
              
              if (offerPrice != null)
              {
                  Buffer.BlockCopy(offerPrice, 0, ExchangeStruct, num, OfferPriceLength);
              }
              num += OfferPriceLength;
              
              if (offerQty != null)
              {
                  Buffer.BlockCopy(offerQty, 0, ExchangeStruct, num, OfferQtyLength);
              }
              num += OfferQtyLength;
              
              // totalTradedQty comes before tradedQuantity here, and ByteToStruct reads them in
              // the same order.
              if (totalTradedQty != null)
              {
                  Buffer.BlockCopy(totalTradedQty, 0, ExchangeStruct, num, TotalTradedQtyLength);
              }
              num += TotalTradedQtyLength;
              if (tradedQuantity != null)
              {
                  Buffer.BlockCopy(tradedQuantity, 0, ExchangeStruct, num, TradedQuantityLength);
              }
              num += TradedQuantityLength;
              
              if (avgTrdPrice != null)
              {
                  Buffer.BlockCopy(avgTrdPrice, 0, ExchangeStruct, num, AvgTrdPriceLength);
              }
              num += AvgTrdPriceLength;
              
              // Open, High, Low, Close follow in that order, each 4 bytes, starting at header + 76
              // by default.
              if (open != null)
              {
                  Buffer.BlockCopy(open, 0, ExchangeStruct, num, OpenLength);
              }
              num += OpenLength;
              
              if (high != null)
              {
                  Buffer.BlockCopy(high, 0, ExchangeStruct, num, HighLength);
              }
              num += HighLength;
              
              if (low != null)
              {
                  Buffer.BlockCopy(low, 0, ExchangeStruct, num, LowLength);
              }
              num += LowLength;
              
              if (close != null)
              {
                  Buffer.BlockCopy(close, 0, ExchangeStruct, num, CloseLength);
              }
              num += CloseLength;
              
              if (perChange != null)
              {
                  Buffer.BlockCopy(perChange, 0, ExchangeStruct, num, PerChangeLength);
              }
              num += PerChangeLength;
              
              if (turnOver != null)
              {
                  Buffer.BlockCopy(turnOver, 0, ExchangeStruct, num, TurnOverLength);
              }
              num += TurnOverLength;
             
              // Yearly values and the two Ckt values come next, four ints spanning header + 100 to
              // header + 116 by default.
              if (yearlyHigh != null)
              {
                  Buffer.BlockCopy(yearlyHigh, 0, ExchangeStruct, num, YearlyHighLength);
              }
              num += YearlyHighLength;
              
              if (yearlyLow != null)
              {
                  Buffer.BlockCopy(yearlyLow, 0, ExchangeStruct, num, YearlyLowLength);
              }
              num += YearlyLowLength;
              
              if (upperCkt != null)
              {
                  Buffer.BlockCopy(upperCkt, 0, ExchangeStruct, num, UpperCktLength);
              }
              num += UpperCktLength;
              
              if (lowerCkt != null)
              {
                  Buffer.BlockCopy(lowerCkt, 0, ExchangeStruct, num, LowerCktLength);
              }
              num += LowerCktLength;
              
              if (difference != null)
              {
                  Buffer.BlockCopy(difference, 0, ExchangeStruct, num, DifferenceLength);
              }
              num += DifferenceLength;
              
              if (costofCarry1 != null)
              {
                  Buffer.BlockCopy(costofCarry1, 0, ExchangeStruct, num, CostOfCarry1Length);
              }
              num += CostOfCarry1Length;
              
              if (costOfCarry2 != null)
              {
                  Buffer.BlockCopy(costOfCarry2, 0, ExchangeStruct, num, CostOfCarry2Length);
              }
              num += CostOfCarry2Length;
              // changeIndicator goes here, after the carry values, at header + 128 with default
              // widths.
              if (changeIndicator != null)
              {
                  Buffer.BlockCopy(changeIndicator, 0, ExchangeStruct, num, ChangeIndicatorLength);
              }
              num += ChangeIndicatorLength;
              
              if (spotPrice != null)
              {
                  Buffer.BlockCopy(spotPrice, 0, ExchangeStruct, num, SpotPriceLength);
              }
              num += SpotPriceLength;
              
              // oiTime is copied with its string width, 20 bytes by default, at header + 142.
              if (oiTime != null)
              {
                  Buffer.BlockCopy(oiTime, 0, ExchangeStruct, num, OITimeLength);
              }
              num += OITimeLength;
              
              if (oI != null)
              {
                  Buffer.BlockCopy(oI, 0, ExchangeStruct, num, OILength);
              }
              num += OILength;
              
              if (oiHigh != null)
              {
                  Buffer.BlockCopy(oiHigh, 0, ExchangeStruct, num, OIHighLength);
              }
              num += OIHighLength;
              
              if (oiLow != null)
              {
                  Buffer.BlockCopy(oiLow, 0, ExchangeStruct, num, OILowLength);
              }
              num += OILowLength;
              
              if (totalTrades != null)
              {
                  Buffer.BlockCopy(totalTrades, 0, ExchangeStruct, num, TotalTradesLength);
              }
              num += TotalTradesLength;
              
              // The four text flags follow in a row, 20, 10, 10 and 10 bytes by default, spanning
              // header + 178 to header + 228.
              if (tradeValueFlag != null)
              {
                  Buffer.BlockCopy(tradeValueFlag, 0, ExchangeStruct, num, TradeValueFlagLength);
              }
              num += TradeValueFlagLength;
              
              if (trend != null)
              {
                  Buffer.BlockCopy(trend, 0, ExchangeStruct, num, TrendLength);
              }
              num += TrendLength;
              
              if (sunFlag != null)
              {
                  Buffer.BlockCopy(sunFlag, 0, ExchangeStruct, num, SunFlagLength);
              }
              num += SunFlagLength;
              
              if (allnoneFlag != null)
              {
                  Buffer.BlockCopy(allnoneFlag, 0, ExchangeStruct, num, AllnoneFlagLength);
              }
              num += AllnoneFlagLength;
              
              // tender sits between the text flags and priceQuotation, at header + 228 by default.
              if (tender != null)
              {
                  Buffer.BlockCopy(tender, 0, ExchangeStruct, num, TenderLength);
              }
              num += TenderLength;
              
              if (priceQuotation != null)
              {
                  Buffer.BlockCopy(priceQuotation, 0, ExchangeStruct, num, PriceQuotationLength);
              }
              num += PriceQuotationLength;
              
              if (totalBuyQty != null)
              {
                  Buffer.BlockCopy(totalBuyQty, 0, ExchangeStruct, num, TotalBuyQtyLength);
              }
              num += TotalBuyQtyLength;
              
              if (totalSellQty != null)
              {
                  Buffer.BlockCopy(totalSellQty, 0, ExchangeStruct, num, TotalSellQtyLength);
              }
              num += TotalSellQtyLength;
              
              // segmentId is copied at header + 250 by default and ends at header + 270.
              if (segmentId != null)
              {
                  Buffer.BlockCopy(segmentId, 0, ExchangeStruct, num, SegmentIdLength);
              }
              num += SegmentIdLength;
              
              if (oiDifference != null)
              {
                  Buffer.BlockCopy(oiDifference, 0, ExchangeStruct, num, OIDifferenceLength);
              }
              num += OIDifferenceLength;
              if (oiDiffPercentage != null)
              {
                // The casts to Array only match BlockCopy's parameter types; the copy works like
                // the others.
                Buffer.BlockCopy((Array) this.oiDiffPercentage, 0, (Array) this.ExchangeStruct, num, this.OIDiffPercentageLength);
              }
              num += this.OIDiffPercentageLength;
              // reserved is the last block, at header + 278 by default. num is not moved forward
              // afterward because nothing follows it.
              if (reserved != null)
              {
                  Buffer.BlockCopy(reserved, 0, ExchangeStruct, num, ReservedLength);
              }
              // ExchangeStruct is exactly dataLength bytes long, because every offset above
              // advances by a width that was included in the sum.
              return ExchangeStruct;
            }
            catch (Exception)
            {
                // Any copy failure, such as an array shorter than its width, makes the method
                // return null, though ExchangeStruct keeps the partly filled buffer. Callers must
                // check for null.
                return null;
            }
        }

      /*This function converts array of byte into TickResponse*/
      public override void ByteToStruct(byte[] ByteStructure)
      {
        // Reads fields at the same offsets StructToByte writes them, using the widths set by the
        // constructor. Each startIndexN is the previous offset plus the previous field's width.
        // There is no try/catch, so any exception from the reads reaches the caller.
        int startIndex = 0;
        // The length prefix is read as a 4-byte int while the offset moves forward by
        // DataLengthsLength, so those two must agree. The value is stored but not used to limit
        // the reads below.
        this.dataLength = BitConverter.ToInt32(ByteStructure, startIndex);
        int num = startIndex + this.DataLengthsLength;
        // TransCode is read as a 2-byte short, matching the 2 bytes written by StructToByte.
        this.TransCode = BitConverter.ToInt16(ByteStructure, num);
        int startIndex1 = num + 2;
        // Each value is cut out by APIConstants.GetByteArrayFromStructure from the given offset
        // and width. With the default widths, exchange starts at DataLengthsLength + 2 and
        // scripCode starts 5 bytes later.
        this.exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex1, (int) this.ExchangeLength);
        int startIndex2 = startIndex1 + this.ExchangeLength;
        this.scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex2, (int) this.ScripCodeLength);
        int startIndex3 = startIndex2 + this.ScripCodeLength;
        // With the default widths ltPrice starts at header + 30, that is 5 bytes of exchange plus
        // 25 of scripCode.
        this.ltPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex3, (int) this.LTPriceLength);
        int startIndex4 = startIndex3 + this.LTPriceLength;
        this.ltQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex4, (int) this.LTQtyLength);
        int startIndex5 = startIndex4 + this.LTQtyLength;
        // ltDate starts at header + 38 (30 + 4 + 4) and takes LTDateLength bytes.
        this.ltDate = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex5, (int) this.LTDateLength);
        int startIndex6 = startIndex5 + this.LTDateLength;
        this.bidPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex6, (int) this.BidPriceLength);
        int startIndex7 = startIndex6 + this.BidPriceLength;
        this.bidQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex7, (int) this.BidQtyLength);
        int startIndex8 = startIndex7 + this.BidQtyLength;
        this.offerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex8, (int) this.OfferPriceLength);
        int startIndex9 = startIndex8 + this.OfferPriceLength;
        this.offerQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex9, (int) this.OfferQtyLength);
        int startIndex10 = startIndex9 + this.OfferQtyLength;
        // totalTradedQty starts at header + 64 by default, after the four bid/offer ints.
        this.totalTradedQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex10, (int) this.TotalTradedQtyLength);
        int startIndex11 = startIndex10 + this.TotalTradedQtyLength;
        this.tradedQuantity = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex11, (int) this.TradedQuantityLength);
        int startIndex12 = startIndex11 + this.TradedQuantityLength;
        this.avgTrdPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex12, (int) this.AvgTrdPriceLength);
        int startIndex13 = startIndex12 + this.AvgTrdPriceLength;
        this.open = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex13, (int) this.OpenLength);
        int startIndex14 = startIndex13 + this.OpenLength;
        this.high = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex14, (int) this.HighLength);
        int startIndex15 = startIndex14 + this.HighLength;
        this.low = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex15, (int) this.LowLength);
        int startIndex16 = startIndex15 + this.LowLength;
        // close starts at header + 88 by default, after open, high and low.
        this.close = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex16, (int) this.CloseLength);
        int startIndex17 = startIndex16 + this.CloseLength;
        this.perChange = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex17, (int) this.PerChangeLength);
        int startIndex18 = startIndex17 + this.PerChangeLength;
        this.turnOver = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex18, (int) this.TurnOverLength);
        int startIndex19 = startIndex18 + this.TurnOverLength;
        this.yearlyHigh = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex19, (int) this.YearlyHighLength);
        int startIndex20 = startIndex19 + this.YearlyHighLength;
        this.yearlyLow = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex20, (int) this.YearlyLowLength);
        int startIndex21 = startIndex20 + this.YearlyLowLength;
        this.upperCkt = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex21, (int) this.UpperCktLength);
        int startIndex22 = startIndex21 + this.UpperCktLength;
        this.lowerCkt = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex22, (int) this.LowerCktLength);
        int startIndex23 = startIndex22 + this.LowerCktLength;
        // difference starts at header + 116 by default; the two carry values follow at 120 and
        // 124.
        this.difference = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex23, (int) this.DifferenceLength);
        int startIndex24 = startIndex23 + this.DifferenceLength;
        this.costofCarry1 = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex24, (int) this.CostOfCarry1Length);
        int startIndex25 = startIndex24 + this.CostOfCarry1Length;
        this.costOfCarry2 = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex25, (int) this.CostOfCarry2Length);
        int startIndex26 = startIndex25 + this.CostOfCarry2Length;
        // With the default widths changeIndicator begins at header + 128, after 24 earlier fields.
        this.changeIndicator = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex26, (int) this.ChangeIndicatorLength);
        int startIndex27 = startIndex26 + this.ChangeIndicatorLength;
        this.spotPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex27, (int) this.SpotPriceLength);
        int startIndex28 = startIndex27 + this.SpotPriceLength;
        // oiTime begins at header + 142 and takes 20 bytes by default, so oI starts at header +
        // 162.
        this.oiTime = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex28, (int) this.OITimeLength);
        int startIndex29 = startIndex28 + this.OITimeLength;
        this.oI = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex29, (int) this.OILength);
        int startIndex30 = startIndex29 + this.OILength;
        this.oiHigh = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex30, (int) this.OIHighLength);
        int startIndex31 = startIndex30 + this.OIHighLength;
        this.oiLow = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex31, (int) this.OILowLength);
        int startIndex32 = startIndex31 + this.OILowLength;
        this.totalTrades = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex32, (int) this.TotalTradesLength);
        int startIndex33 = startIndex32 + this.TotalTradesLength;
        // The text flags begin at header + 178 by default; their widths come from the flag Length
        // properties.
        this.tradeValueFlag = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex33, (int) this.TradeValueFlagLength);
        int startIndex34 = startIndex33 + this.TradeValueFlagLength;
        this.trend = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex34, (int) this.TrendLength);
        int startIndex35 = startIndex34 + this.TrendLength;
        this.sunFlag = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex35, (int) this.SunFlagLength);
        int startIndex36 = startIndex35 + this.SunFlagLength;
        this.allnoneFlag = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex36, (int) this.AllnoneFlagLength);
        int startIndex37 = startIndex36 + this.AllnoneFlagLength;
        this.tender = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex37, (int) this.TenderLength);
        int startIndex38 = startIndex37 + this.TenderLength;
        this.priceQuotation = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex38, (int) this.PriceQuotationLength);
        int startIndex39 = startIndex38 + this.PriceQuotationLength;
        this.totalBuyQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex39, (int) this.TotalBuyQtyLength);
        int startIndex40 = startIndex39 + this.TotalBuyQtyLength;
        this.totalSellQty = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex40, (int) this.TotalSellQtyLength);
        int startIndex41 = startIndex40 + this.TotalSellQtyLength;
        // segmentId begins at header + 250 by default; the two trailing ints follow at 270 and
        // 274.
        this.segmentId = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex41, (int) this.SegmentIdLength);
        int startIndex42 = startIndex41 + this.SegmentIdLength;
        this.oiDifference = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex42, (int) this.OIDifferenceLength);
        int startIndex43 = startIndex42 + this.OIDifferenceLength;
        this.oiDiffPercentage = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex43, (int) this.OIDiffPercentageLength);
        int startIndex44 = startIndex43 + this.OIDiffPercentageLength;
        // reserved begins at header + 278 with the default widths and is the last read.
        this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, startIndex44, ReservedLength);
      }

        /// <summary>
        /// Builds a debugging line: dataLength in parentheses, TransCode, then each value preceded
        /// by a literal "(n)" marker. The markers are fixed text, not read from the Length
        /// properties, so changing a width does not change them. Some markers appear back to back
        /// with no value between them, before Tender and before TotalBuyQty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("(");
            builder.Append(dataLength.ToString());
            builder.Append(")");
            builder.Append(TransCode);
            builder.Append("(5)");
            // Each value is appended only when its array is not null, because the getters throw on
            // a null array. A missing value leaves just the markers around it.
            if (exchange != null)
            {
                builder.Append(Exchange);
            }
            builder.Append("(10)");
            if (scripCode != null)
            {
                builder.Append(ScripCode);
            }
            builder.Append("(20)");
            if (ltPrice != null)
            {
                // Int values are appended as their decimal text through the property, unscaled.
                builder.Append(LTPrice);
            }
            builder.Append("(10)");
            if (ltQty != null)
            {
                builder.Append(LTQty);
            }
            builder.Append("(10)");
            if (ltDate != null)
            {
                builder.Append(LTDate);
            }
            builder.Append("(25)");
            if (bidPrice != null)
            {
                builder.Append(BidPrice);
            }
            builder.Append("(10)");
            if (bidQty != null)
            {
                builder.Append(BidQty);
            }
            builder.Append("(10)");
            if (offerPrice != null)
            {
                builder.Append(OfferPrice);
            }
            builder.Append("(10)");
            if (offerQty != null)
            {
                builder.Append(OfferQty);
            }
            builder.Append("(10)");
            if (totalTradedQty != null)
            {
                builder.Append(TotalTradedQty);
            }
            builder.Append("(10)");
            if (tradedQuantity != null)
            {
                builder.Append(TradedQuantity);
            }
            builder.Append("(10)");
            if (avgTrdPrice != null)
            {
                builder.Append(AvgTrdPrice);
            }
            builder.Append("(10)");
            if (open != null)
            {
                builder.Append(Open);
            }
            builder.Append("(10)");
            if (high != null)
            {
                builder.Append(High);
            }
            builder.Append("(10)");
            if (low != null)
            {
                builder.Append(Low);
            }
            builder.Append("(10)"); 
            if (close != null)
            {
                builder.Append(Close);
            }
            builder.Append("(10)");
            if (perChange != null)
            {
                builder.Append(PerChange);
            }
            builder.Append("(10)");
            if (turnOver != null)
            {
                builder.Append(TurnOver);
            }
            builder.Append("(10)");
            if (yearlyHigh != null)
            {
                builder.Append(YearlyHigh);
            }
            builder.Append("(10)");
            if (yearlyLow != null)
            {
                builder.Append(YearlyLow);
            }
            builder.Append("(10)");
            if (upperCkt != null)
            {
                builder.Append(UpperCkt);
            }
            builder.Append("(10)");
            if (lowerCkt != null)
            {
                builder.Append(LowerCkt);
            }
            builder.Append("(10)");
            if (difference != null)
            {
                builder.Append(Difference);
            }
            builder.Append("(10)");
            if (costofCarry1 != null)
            {
                builder.Append(CostOfCarry1);
            }
            builder.Append("(10)");
            if (costOfCarry2 != null)
            {
                builder.Append(CostOfCarry2);
            }
            builder.Append("(10)");
            if (changeIndicator != null)
            {
                builder.Append(ChangeIndicator);
            }
            builder.Append("(5)");
            if (spotPrice != null)
            {
                builder.Append(SpotPrice);
            }
            builder.Append("(10)");
            if (oiTime != null)
            {
                // String values are appended after NUL trimming, so trailing zero padding does not
                // show up.
                builder.Append(OITime);
            }
            builder.Append("(10)");
            if (oI != null)
            {
                builder.Append(OI);
            }
            builder.Append("(10)");
            if (oiHigh != null)
            {
                builder.Append(OIHigh);
            }
            builder.Append("(10)");
            if (oiLow != null)
            {
                builder.Append(OILow);
            }
            builder.Append("(10)");
            if (totalTrades != null)
            {
                builder.Append(TotalTrades);
            }
            builder.Append("(10)");
            if (tradeValueFlag != null)
            {
                builder.Append(TradeValueFlag);
            }
            builder.Append("(10)");
            if (trend != null)
            {
                builder.Append(Trend);
            }
            builder.Append("(10)");
            if (sunFlag != null)
            {
                builder.Append(SunFlag);
            }
            builder.Append("(10)");
            if (allnoneFlag != null)
            {
                builder.Append(AllnoneFlag);
            }
            builder.Append("(10)");
            builder.Append("(10)");
            if (tender != null)
            {
                builder.Append(Tender);
            }
            builder.Append("(10)");
            if (priceQuotation != null)
            {
                builder.Append(PriceQuotation);
            }
            builder.Append("(20)");
            builder.Append("(10)");
            if (totalBuyQty != null)
            {
                builder.Append(TotalBuyQty);
            }
            builder.Append("(10)");
            if (totalSellQty != null)
            {
                builder.Append(TotalSellQty);
            }
            builder.Append("(15)");
            if (segmentId != null)
            {
                builder.Append(SegmentId);
            }
            builder.Append("(20)");
            if (oiDifference != null)
            {
                builder.Append(OIDifference);
            }
            builder.Append("(15)");
            if (oiDiffPercentage != null)
            {
                builder.Append(OIDiffPercentage);
            }
            builder.Append("(10)");
            // The reserved block is labelled in text and appended through the Reserved property
            // only when the array is not null.
            builder.Append("Reserved ");
            if (reserved != null)
                builder.Append(Reserved);
            builder.Append("(16)");
            // The result has no separators between markers and values, so it is meant for logging
            // rather than parsing.
            return builder.ToString();
        }

        /// <summary>
        /// Short summary: dataLength, TransCode, the exchange text when present, then a fixed "
        /// (27) " suffix. Unlike ToString it shows no other field, and it skips exchange when that
        /// array is null so the getter never throws.
        /// </summary>
        public override string GetStructInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("( ").Append(dataLength).Append(" )").Append(TransCode).Append(" (5) ");
            if (exchange != null)
            { sb.Append(Exchange); }
            sb.Append("_").Append(" (27) ");
            return sb.ToString();
        }
        #endregion
    }
}
