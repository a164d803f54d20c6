/*
 * Holds one market-depth record and converts it to and from a fixed buffer of 145 bytes with the
 * default reserved width. The layout is a 4-byte length, a 2-byte transaction code, a 5-byte
 * exchange, a 10-byte scrip code, six 4-byte integers and the reserved block. The constructor
 * fixes the two text widths, which StructToByte, ByteToStruct and the Exchange and ScripCode
 * setters all rely on. The integer properties convert their 4-byte arrays with BitConverter on
 * each access, and both conversion methods report exceptions through
 * GeneralEvents.RaiseOnException instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// This class defines data structure to recieve best 5 bid and best 5 offer data (also known as  Level 2 Data)
    /// </summary>
    public class BidOffer :BaseStructure
    {
        #region DataMembers
        /// <summary>
        /// exchange
        /// </summary>
         public byte[] exchange;
         /// <summary>
         /// Width of the exchange field. StructToByte and ByteToStruct copy exactly this many bytes
         /// and the Exchange setter passes it as the width, so it should stay at the value the
         /// constructor sets.
         /// </summary>
         short _exchangelength;

         public byte[] scripCode;
         short _scripLength;

         /// <summary>
         /// Each numeric field holds the 4 bytes of an Int32 in BitConverter's platform byte order,
         /// and the matching property getter throws while the array is null.
         /// </summary>
         public byte[] bidQty;
         
         public byte[] bidPrice;
         
         public byte[] offerQty;
        
         public byte[] offerPrice;
         
         public byte[] totalBuyQty;
         
         public byte[] totalSellQty;
        #endregion

        #region constructor
        public BidOffer()
        {
            // These widths must be set before any parse or setter call, which is why the
            // byte-array constructor chains here first.
            this.ExchangeLength = 5;
            this.ScripCodeLength = 10;
        }

       /// <summary>
       /// Chaining to this() sets the widths before ByteToStruct slices the buffer.
       /// </summary>
       public BidOffer(byte [] data):this()
        {
            this.ByteToStruct(data);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Gets or sets the exchange
        /// </summary>
        public string Exchange
        {
            get
            {
                // Trim drops NUL padding at either end of the decoded bytes.
                return Encoding.ASCII.GetString(exchange).Trim('\0');
            }
            set
            {
                exchange = APIConstants.GetPreciseArrayForString(value, this.ExchangeLength);
            }
        }

        public Int16 ExchangeLength
        {
            get
            {
                return _exchangelength;
            }
            set
            {
                _exchangelength = value;
            }
        }



        /// <summary>
        ///  Gets or sets the ScripCode 
        /// </summary>
        public string ScripCode
        {
            get
            {
                return Encoding.ASCII.GetString(scripCode).Trim('\0');

            }
            set
            {
                scripCode = APIConstants.GetPreciseArrayForString(value, this.ScripCodeLength);
            }
        }

        public Int16 ScripCodeLength
        {
            get
            {
                return _scripLength;
            }
            set
            {
                _scripLength = value;
            }
        }


        /// <summary>
        ///  Gets or sets the BidQty 
        /// </summary>
        public Int32 BidQty
        {
            get
            {
                return BitConverter.ToInt32(bidQty, 0);
            }
            set
            {
                // Stores the value's 4 bytes in platform order; all six numeric fields follow the
                // same pattern.
                bidQty = BitConverter.GetBytes(value);
            }
        }
        public Int16 BidQtyLength
        {
            // Fixed at 4 bytes, the size of an Int32.
            get { return Convert.ToInt16(4); }
        }
        /// <summary>
        ///  Gets or sets the BidPrice 
        /// </summary>
        public Int32 BidPrice
        {
            get
            {
                return BitConverter.ToInt32(bidPrice, 0);
            }
            set
            {
                bidPrice = BitConverter.GetBytes(value);
            }
        }
        public Int16 BidPriceLength
        {
            get { return Convert.ToInt16(4); }
        }
        /// <summary>
        ///  Gets or sets the OfferQty 
        /// </summary>
        public Int32 OfferQty
        {
            get
            {
                return BitConverter.ToInt32(offerQty, 0);
            }
            set
            {
                offerQty = BitConverter.GetBytes(value);
            }
        }
        public Int16 OfferQtyLength
        {
            get { return Convert.ToInt16(4); }
        }
        /// <summary>
        ///  Gets or sets the OfferPrice 
        /// </summary>
        public Int32 OfferPrice
        {
            get
            {
                return BitConverter.ToInt32(offerPrice, 0);
            }
            set
            {
                offerPrice = BitConverter.GetBytes(value);
            }
        }
        public Int16 OfferPriceLength
        {
            get { return Convert.ToInt16(4); }
        }
        /// <summary>
        ///  Gets or sets the TotalBuyQty 
        /// </summary>
        public Int32 TotalBuyQty
        {
            get
            {
                return BitConverter.ToInt32(totalBuyQty, 0);
            }
            set
            {
                totalBuyQty = BitConverter.GetBytes(value);
            }
        }
        public Int16 TotalBuyQtyLength
        {
            get { return Convert.ToInt16(4); }
        }
        /// <summary>
        ///  Gets or sets the TotalSellQty 
        /// </summary>
        public Int32 TotalSellQty
        {
            get
            {
                return BitConverter.ToInt32(totalSellQty, 0);
            }
            set
            {
                totalSellQty = BitConverter.GetBytes(value);
            }
        }
        public Int16 TotalSellQtyLength
        {
            get { return Convert.ToInt16(4); }
        }
        #endregion

        #region Methods
        
        public override byte[] StructToByte()
        {
            try
            {
                Int32 Pos = 0;//Position in ExchangeStruct array
                // Sums the field widths; with the constructor's widths and the default reserved
                // block this is 4 + 2 + 5 + 10 + 6 × 4 + 100 = 145.
                this.dataLength = this.DataLengthsLength +
                              2 +
                              this.ExchangeLength +
                              this.ScripCodeLength +
                              this.BidQtyLength +
                              this.BidPriceLength +
                              this.OfferQtyLength +
                              this.OfferPriceLength +
                              this.TotalBuyQtyLength +
                              this.TotalSellQtyLength +
                              this.ReservedLength;

                ExchangeStruct = new byte[dataLength];
                
                // The 4-byte length goes first, followed by the 2-byte transaction code.
                Buffer.BlockCopy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, Pos, this.DataLengthsLength);
                Pos += this.DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(TransCode)), 0, ExchangeStruct, Pos, 2);
                Pos += 2;

                // A null field is skipped but Pos still advances, so its slot stays zero and later
                // fields keep their offsets.
                if (exchange != null)
                {
                    Buffer.BlockCopy(exchange, 0, ExchangeStruct, Pos, this.ExchangeLength);
                }
                Pos += this.ExchangeLength;

                if (scripCode != null)
                {
                    Buffer.BlockCopy(scripCode, 0, ExchangeStruct, Pos, this.ScripCodeLength);
                }
                Pos += this.ScripCodeLength;

                // Price is written before quantity, the same order ByteToStruct reads; the length
                // sum lists quantity first, but the total is the same because both are 4 bytes.
                if (bidPrice != null)
                {
                    Buffer.BlockCopy(bidPrice, 0, ExchangeStruct, Pos, this.BidPriceLength);
                }
                Pos += this.BidPriceLength;

                if (bidQty != null)
                {
                    Buffer.BlockCopy(bidQty, 0, ExchangeStruct, Pos, this.BidQtyLength);
                }
                Pos += this.BidQtyLength;

                if (offerPrice != null)
                {
                    Buffer.BlockCopy(offerPrice, 0, ExchangeStruct, Pos, this.OfferPriceLength);
                }
                Pos += this.OfferPriceLength;

                if (offerQty != null)
                {
                    Buffer.BlockCopy(offerQty, 0, ExchangeStruct, Pos, this.OfferQtyLength);
                }
                Pos += this.OfferQtyLength;

                if (totalBuyQty != null)
                {
                    Buffer.BlockCopy(totalBuyQty, 0, ExchangeStruct, Pos, this.TotalBuyQtyLength);
                }
                Pos += this.TotalBuyQtyLength;
                
                if (totalSellQty != null)
                {
                    Buffer.BlockCopy(totalSellQty, 0, ExchangeStruct, Pos, this.TotalSellQtyLength);
                }
                Pos += this.TotalSellQtyLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, Pos, this.ReservedLength);
                }

                return ExchangeStruct;

            }
            catch (Exception Err)
            {
                // Reports the failure with the current method and returns null, so callers must
                // check before sending.
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), Err);

                return null;
            }



        }


        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {

                int Pos = 0;
                // The length read here is only stored; the slices that follow use the fixed
                // widths, not this value.
                this.dataLength = BitConverter.ToInt32(ByteStructure, Pos);
                Pos += this.DataLengthsLength;
                this.TransCode = BitConverter.ToInt16(ByteStructure, Pos);
                Pos += 2;
                exchange = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.ExchangeLength);
                Pos += this.ExchangeLength;

                scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.ScripCodeLength);
                Pos += this.ScripCodeLength;

                // Same price-then-quantity order as StructToByte.
                bidPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.BidPriceLength);
                Pos += this.BidPriceLength;

                bidQty = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.BidQtyLength);
                Pos += this.BidQtyLength;

                offerPrice = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.OfferPriceLength);
                Pos += this.OfferPriceLength;

                offerQty = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.OfferQtyLength);
                Pos += this.OfferQtyLength;

                totalBuyQty = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.TotalBuyQtyLength);
                Pos += this.TotalBuyQtyLength;

                totalSellQty = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.TotalSellQtyLength);
                Pos += this.TotalSellQtyLength;

                // Reads ReservedLength bytes after the last numeric field, ending at offset 145
                // with the default widths.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, Pos, this.ReservedLength);


            }
            catch (Exception Err)
            {
                // The failure is reported, not thrown, and fields parsed before it keep their new
                // values.
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), Err);

            }

        }

        public override string ToString()
        {
            // Each value is appended only when its array is set, so a partly filled record prints
            // empty values instead of throwing.
            StringBuilder strMessage = new StringBuilder();

            try
            {

                strMessage.Append("Length = ");
                strMessage.Append(dataLength.ToString());
                strMessage.Append(" Transcode = ");
                strMessage.Append(TransCode);
                strMessage.Append(" Exchange = ");
                if (exchange != null)
                {
                    strMessage.Append(this.Exchange);
                }
                strMessage.Append(" ScripCode = ");
                if (scripCode != null)
                {
                    strMessage.Append(this.ScripCode);
                }
                strMessage.Append(" BidPrice = ");
                if (bidPrice != null)
                {
                    strMessage.Append(this.BidPrice);
                }
                strMessage.Append(" BidQty = ");
                if (bidQty != null)
                {
                    strMessage.Append(this.BidQty);
                }
                strMessage.Append(" OfferPrice = ");
                if (offerPrice != null)
                {
                    strMessage.Append(this.OfferPrice);
                }
                strMessage.Append(" OfferQty = ");
                if (offerQty != null)
                {
                    strMessage.Append(this.OfferQty);
                }
                strMessage.Append(" TotalBuyQty = ");
                if (totalBuyQty != null)
                {
                    strMessage.Append(this.TotalBuyQty);
                }
                strMessage.Append(" TotalSellQty = ");
                if (totalSellQty != null)
                {
                    strMessage.Append(this.TotalSellQty);
                }
                strMessage.Append(" Reserved = ");
                if (reserved != null)
                {
                    strMessage.Append(this.Reserved);
                }
                strMessage.Append(" ~ ");
                return strMessage.ToString();
            }
            catch (Exception Err)
            {
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), Err);

                // Returns an empty string if formatting fails.
                return string.Empty;
            }


        }

        public override string GetStructInfo()
        {
            // Builds a short summary with the length, transaction code and, when set, the
            // exchange.
            StringBuilder strMessage = new StringBuilder();
            strMessage.Append(" Length = "); strMessage.Append(dataLength); strMessage.Append(" Transcode = "); strMessage.Append(TransCode);
            strMessage.Append(" Exchange = ");
            if (exchange != null)
                strMessage.Append(this.Exchange);
            strMessage.Append(" OrderCount = "); strMessage.Append(" RequestId = ");
            return strMessage.ToString();

        }

        #endregion
    }
}
