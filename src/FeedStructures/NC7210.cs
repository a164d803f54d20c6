/*
 * Holds one record made of a header, an exchange code, a timestamp, a transaction code, a segment,
 * a security code, total buy and sell quantities, and five buy and five sell levels, each with a
 * price, a quantity and an order count. It converts that record to and from two forms. SetValue
 * fills the fields from a pipe-separated text line, and ToString writes them back in the same
 * order. ByteToStruct reads a length-prefixed binary buffer, and StructToByteArray builds one with
 * the same layout. The Header object is created in the constructor, and each of the four
 * conversions hands it its own part before handling the record's fields; any exception is logged
 * through FeedStructuresLogger and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FeedStructures
{
    /// <summary>
    /// Fields are plain backing values behind properties. All four conversion methods walk them in
    /// one fixed order: exchange, time, transaction code, segment, security, two totals, buy levels
    /// 1 to 5, then sell levels 1 to 5. Adding, removing or moving a field means changing all four
    /// methods together.
    /// </summary>
    [Serializable]
    public class NC7210 : I7210
    {
        #region Constructor

        /// <summary>
        /// Total byte length of the binary form, counting itself and the header-length field.
        /// ByteToStruct takes it from the buffer, and StructToByteArray recomputes it from the
        /// buffer it allocates.
        /// </summary>
        private Int32 Size; //4
        /// <summary>
        /// Header must exist before any conversion runs, because all four call into it directly.
        /// Assigning null through the Header property afterwards makes each of them throw
        /// NullReferenceException.
        /// </summary>
        public NC7210()
        {
            Header = new Header();
        }

        #endregion

        #region IStructImplementation

        /// <summary>
        /// Builds the text form: the header text comes first, followed directly by the exchange
        /// code with no separator added between them. Each later field is followed by
        /// Constants.PipeSeperator, and the line ends with Constants.EndDelimiter. The time goes
        /// through Utility.GetDateTime and the ten prices through Utility.GetPrice instead of being
        /// appended as stored.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // A failure in Header.ToString() or a Utility formatter is logged with its stack trace
            // and rethrown with a bare throw, so the caller keeps the original exception and
            // stack.
            try
            {
                sb.Append(Header.ToString()).Append(Exchange).Append(Constants.PipeSeperator).Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator).Append(TranCode).Append(Constants.PipeSeperator).Append(SegmentId).Append(Constants.PipeSeperator).Append(SecurityCode).Append(Constants.PipeSeperator).Append(TotalBuyQuantity).Append(Constants.PipeSeperator).Append(TotalSellQuantity).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BuyPrice1)).Append(Constants.PipeSeperator).Append(Buyquantity1).Append(Constants.PipeSeperator).Append(BuyNoofOrders1).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BuyPrice2)).Append(Constants.PipeSeperator).Append(Buyquantity2).Append(Constants.PipeSeperator).Append(BuyNoofOrders2).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BuyPrice3)).Append(Constants.PipeSeperator).Append(Buyquantity3).Append(Constants.PipeSeperator).Append(BuyNoofOrders3).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BuyPrice4)).Append(Constants.PipeSeperator).Append(Buyquantity4).Append(Constants.PipeSeperator).Append(BuyNoofOrders4).Append(Constants.PipeSeperator).Append(Utility.GetPrice(BuyPrice5)).Append(Constants.PipeSeperator).Append(Buyquantity5).Append(Constants.PipeSeperator).Append(BuyNoofOrders5).Append(Constants.PipeSeperator).Append(Utility.GetPrice(SellPrice1)).Append(Constants.PipeSeperator).Append(Sellquantity1).Append(Constants.PipeSeperator).Append(SellNoofOrders1).Append(Constants.PipeSeperator).Append(Utility.GetPrice(SellPrice2)).Append(Constants.PipeSeperator).Append(Sellquantity2).Append(Constants.PipeSeperator).Append(SellNoofOrders2).Append(Constants.PipeSeperator).Append(Utility.GetPrice(SellPrice3)).Append(Constants.PipeSeperator).Append(Sellquantity3).Append(Constants.PipeSeperator).Append(SellNoofOrders3).Append(Constants.PipeSeperator).Append(Utility.GetPrice(SellPrice4)).Append(Constants.PipeSeperator).Append(Sellquantity4).Append(Constants.PipeSeperator).Append(SellNoofOrders4).Append(Constants.PipeSeperator).Append(Utility.GetPrice(SellPrice5)).Append(Constants.PipeSeperator).Append(Sellquantity5).Append(Constants.PipeSeperator).Append(SellNoofOrders5).Append(Constants.PipeSeperator).Append(Constants.EndDelimiter);

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7210.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses a pipe-separated line into this record. It returns the number of non-empty tokens
        /// in the whole line, not the number of tokens it read. The record's own 37 fields are read
        /// from token 5 onward, so the line needs at least 42 non-empty tokens; otherwise an
        /// IndexOutOfRangeException is logged and rethrown.
        /// </summary>
        public int SetValue(string data)
        {
            // Token index passed to Header.SetValue as its starting position.
            int nextPos = 1;
            // Initialized before the try so it is definitely assigned where its Length is returned
            // after the block.
            string[] indiData = new string[] { };
            try
            {
                // RemoveEmptyEntries drops empty fields, so every field in the line must be
                // non-empty. An empty value would move each later value one index down and out of
                // line with the fixed positions read below.
                indiData = data.Split(Constants.PipeSymbol, StringSplitOptions.RemoveEmptyEntries);
                // The header gets the unsplit line together with start index 1, not the token
                // array.
                Header.SetValue(data, nextPos);
                // Skips four tokens for the header, so the record's own fields begin at index 5:
                // Exchange is token 5, DateTime 6, TranCode 7, and so on up to TotalSellQuantity
                // at 11.
                nextPos = nextPos + 4;
                Exchange = indiData[nextPos++];
                // The timestamp text is turned into the double that the DateTime property stores.
                DateTime = Utility.GetDateTimeInt64(indiData[nextPos++]);
                TranCode = Utility.GetInt32(indiData[nextPos++]);
                SegmentId = Utility.GetInt16(indiData[nextPos++]);
                SecurityCode = Utility.GetInt32(indiData[nextPos++]);
                TotalBuyQuantity = Utility.GetDouble(indiData[nextPos++]);
                TotalSellQuantity = Utility.GetDouble(indiData[nextPos++]);
                // Each level takes three consecutive tokens: a price parsed by
                // Utility.GetPriceInt32, then a quantity, then an order count. Buy level 1 is
                // tokens 12 to 14, and buy level n starts at 12 + 3 × (n − 1), so buy level 5 is
                // tokens 24 to 26.
                BuyPrice1 = Utility.GetPriceInt32(indiData[nextPos++]);
                Buyquantity1 = Utility.GetInt32(indiData[nextPos++]);
                BuyNoofOrders1 = Utility.GetInt16(indiData[nextPos++]);
                BuyPrice2 = Utility.GetPriceInt32(indiData[nextPos++]);
                Buyquantity2 = Utility.GetInt32(indiData[nextPos++]);
                BuyNoofOrders2 = Utility.GetInt16(indiData[nextPos++]);
                BuyPrice3 = Utility.GetPriceInt32(indiData[nextPos++]);
                Buyquantity3 = Utility.GetInt32(indiData[nextPos++]);
                BuyNoofOrders3 = Utility.GetInt16(indiData[nextPos++]);
                BuyPrice4 = Utility.GetPriceInt32(indiData[nextPos++]);
                Buyquantity4 = Utility.GetInt32(indiData[nextPos++]);
                BuyNoofOrders4 = Utility.GetInt16(indiData[nextPos++]);
                BuyPrice5 = Utility.GetPriceInt32(indiData[nextPos++]);
                Buyquantity5 = Utility.GetInt32(indiData[nextPos++]);
                BuyNoofOrders5 = Utility.GetInt16(indiData[nextPos++]);
                // Sell levels follow the buy levels directly. Sell level 1 is tokens 27 to 29 and
                // sell level 5 is tokens 39 to 41, the highest index read.
                SellPrice1 = Utility.GetPriceInt32(indiData[nextPos++]);
                Sellquantity1 = Utility.GetInt32(indiData[nextPos++]);
                SellNoofOrders1 = Utility.GetInt16(indiData[nextPos++]);
                SellPrice2 = Utility.GetPriceInt32(indiData[nextPos++]);
                Sellquantity2 = Utility.GetInt32(indiData[nextPos++]);
                SellNoofOrders2 = Utility.GetInt16(indiData[nextPos++]);
                SellPrice3 = Utility.GetPriceInt32(indiData[nextPos++]);
                Sellquantity3 = Utility.GetInt32(indiData[nextPos++]);
                SellNoofOrders3 = Utility.GetInt16(indiData[nextPos++]);
                SellPrice4 = Utility.GetPriceInt32(indiData[nextPos++]);
                Sellquantity4 = Utility.GetInt32(indiData[nextPos++]);
                SellNoofOrders4 = Utility.GetInt16(indiData[nextPos++]);
                SellPrice5 = Utility.GetPriceInt32(indiData[nextPos++]);
                Sellquantity5 = Utility.GetInt32(indiData[nextPos++]);
                SellNoofOrders5 = Utility.GetInt16(indiData[nextPos++]);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7210.SetValue() Msg : {0} Trace : {1} Data: {2}", ex.Message, ex.StackTrace, data));
                throw;
            }
            // Returns the token count of the entire line; any tokens past index 41 are counted but
            // not read.
            return (indiData.Length);
        }

        /// <summary>
        /// Reads the binary layout that StructToByteArray writes: a total size, a header length,
        /// the header bytes, then the fields in the same order as the text form. BitConverter reads
        /// in the machine's byte order, so the buffer must come from a machine with the same
        /// endianness.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int nextPos = 0;

                // Size is stored but never compared with byteData.Length. A buffer shorter than
                // the offsets reached makes BitConverter throw, and that exception is logged and
                // rethrown.
                Size = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                // The header length alone decides how far to skip, so this method needs no
                // knowledge of the header's own layout. A wrong value here misaligns every field
                // after it.
                Int32 headerLength = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                // Hands headerLength bytes, starting right after the two length fields, to
                // Header.ByteToStruct. With 4-byte length fields and a 20-byte header, the
                // exchange code then starts at offset 28.
                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, nextPos, headerLength));
                nextPos += headerLength;
                // Exchange is exactly two ASCII bytes; StructToByteArray writes it through
                // Utility.ConvertCharFrom16to8bit with length 2 to match.
                Exchange = Encoding.ASCII.GetString(byteData, nextPos, 2);
                nextPos += 2;
                // The timestamp is the raw 8-byte double, whereas the text form formats it first.
                DateTime = BitConverter.ToDouble(byteData, nextPos);
                nextPos += Constants.DoubleLength;
                TranCode = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                SegmentId = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                SecurityCode = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                TotalBuyQuantity = BitConverter.ToDouble(byteData, nextPos);
                nextPos += Constants.DoubleLength;
                TotalSellQuantity = BitConverter.ToDouble(byteData, nextPos);
                nextPos += Constants.DoubleLength;
                // Each level is 10 bytes: a 4-byte price, a 4-byte quantity and a 2-byte order
                // count. Prices stay as the stored integers here, without the conversion the text
                // form applies.
                BuyPrice1 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Buyquantity1 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                BuyNoofOrders1 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                BuyPrice2 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Buyquantity2 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                BuyNoofOrders2 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                BuyPrice3 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Buyquantity3 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                BuyNoofOrders3 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                BuyPrice4 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Buyquantity4 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                BuyNoofOrders4 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                BuyPrice5 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Buyquantity5 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                BuyNoofOrders5 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                // Sell level 1 starts 50 bytes after buy level 1, once all five 10-byte buy levels
                // are passed.
                SellPrice1 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Sellquantity1 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                SellNoofOrders1 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                SellPrice2 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Sellquantity2 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                SellNoofOrders2 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                SellPrice3 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Sellquantity3 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                SellNoofOrders3 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                SellPrice4 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Sellquantity4 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                SellNoofOrders4 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
                SellPrice5 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                Sellquantity5 = BitConverter.ToInt32(byteData, nextPos);
                nextPos += Constants.IntLength;
                SellNoofOrders5 = BitConverter.ToInt16(byteData, nextPos);
                nextPos += Constants.ShortLength;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7210.ToString() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Builds the binary form. It allocates one buffer sized for both length fields, the header
        /// and a fixed 136-byte body, records that size in Size, and copies each field's bytes into
        /// the buffer in sequence. The copy order and the read order in ByteToStruct must stay in
        /// step, and adding a field means changing both methods and the 136.
        /// </summary>
        public byte[] StructToByteArray()
        {
            int nextPos = 0;

            try
            {
                List<byte[]> listOfByteStructures = new List<byte[]>();
                // This first header serialization is used only to learn the header's length for
                // sizing the buffer.
                byte[] headerArray = Header.StructToByteArray();
                int headerLength = headerArray.Length;
                // The 136-byte body is exchange 2, DateTime 8, TranCode 4, SegmentId 2,
                // SecurityCode 4 and two totals of 8 each, giving 36, plus ten levels of 10 bytes,
                // giving 100. With a 4-byte IntLength and a 20-byte header, the buffer is 4 + 4 +
                // 20 + 136 = 164 bytes.
                byte[] data = new byte[Constants.IntLength + Constants.IntLength + headerLength + 136];
                // Size counts the whole buffer, including its own four bytes and the header-length
                // field.
                Size = data.Length;
                listOfByteStructures.Add(BitConverter.GetBytes(Size));
                listOfByteStructures.Add(BitConverter.GetBytes(headerLength));
                // The header is serialized a second time here, and this call must return as many
                // bytes as headerArray did. More bytes would make the copy run past the buffer and
                // BlockCopy throw; fewer would shift later fields and leave zero bytes at the end.
                listOfByteStructures.Add(Header.StructToByteArray());
                // The exchange code is narrowed to two bytes, and the 136-byte body assumes
                // exactly two come back.
                listOfByteStructures.Add(Utility.ConvertCharFrom16to8bit(Exchange,2));
                // BitConverter.GetBytes takes its width from each field's type, so changing a
                // field's type, such as Int16 to int, changes the layout and the 136 as well.
                listOfByteStructures.Add(BitConverter.GetBytes(DateTime));
                listOfByteStructures.Add(BitConverter.GetBytes(TranCode));
                listOfByteStructures.Add(BitConverter.GetBytes(SegmentId));
                listOfByteStructures.Add(BitConverter.GetBytes(SecurityCode));
                listOfByteStructures.Add(BitConverter.GetBytes(TotalBuyQuantity));
                listOfByteStructures.Add(BitConverter.GetBytes(TotalSellQuantity));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyPrice1));
                listOfByteStructures.Add(BitConverter.GetBytes(Buyquantity1));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyNoofOrders1));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyPrice2));
                listOfByteStructures.Add(BitConverter.GetBytes(Buyquantity2));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyNoofOrders2));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyPrice3));
                listOfByteStructures.Add(BitConverter.GetBytes(Buyquantity3));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyNoofOrders3));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyPrice4));
                listOfByteStructures.Add(BitConverter.GetBytes(Buyquantity4));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyNoofOrders4));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyPrice5));
                listOfByteStructures.Add(BitConverter.GetBytes(Buyquantity5));
                listOfByteStructures.Add(BitConverter.GetBytes(BuyNoofOrders5));
                listOfByteStructures.Add(BitConverter.GetBytes(SellPrice1));
                listOfByteStructures.Add(BitConverter.GetBytes(Sellquantity1));
                listOfByteStructures.Add(BitConverter.GetBytes(SellNoofOrders1));
                listOfByteStructures.Add(BitConverter.GetBytes(SellPrice2));
                listOfByteStructures.Add(BitConverter.GetBytes(Sellquantity2));
                listOfByteStructures.Add(BitConverter.GetBytes(SellNoofOrders2));
                listOfByteStructures.Add(BitConverter.GetBytes(SellPrice3));
                listOfByteStructures.Add(BitConverter.GetBytes(Sellquantity3));
                listOfByteStructures.Add(BitConverter.GetBytes(SellNoofOrders3));
                listOfByteStructures.Add(BitConverter.GetBytes(SellPrice4));
                listOfByteStructures.Add(BitConverter.GetBytes(Sellquantity4));
                listOfByteStructures.Add(BitConverter.GetBytes(SellNoofOrders4));
                listOfByteStructures.Add(BitConverter.GetBytes(SellPrice5));
                listOfByteStructures.Add(BitConverter.GetBytes(Sellquantity5));
                listOfByteStructures.Add(BitConverter.GetBytes(SellNoofOrders5));

                // Copies each piece at a running offset, so the order of the list is the order of
                // the bytes in the buffer.
                foreach (byte[] listItem in listOfByteStructures)
                {
                    Buffer.BlockCopy(listItem, 0, data, nextPos, listItem.Length);
                    nextPos += listItem.Length;
                }
                // The buffer's length comes from the sizes computed above rather than from the
                // copied pieces, so it matches exactly only while the layout and those sizes
                // agree.
                return data;

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in NC7210.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }
        #endregion

        #region PrivateMember

        /// <summary>
        /// Starts null and is replaced by the constructor.
        /// </summary>
        private Header header = default(Header);
        /// <summary>
        /// Defaults to null; StringBuilder.Append writes nothing for a null string in ToString.
        /// </summary>
        private string exchange = default(string);
        /// <summary>
        /// Timestamp stored as a double, formatted through Utility for text and carried as its 8
        /// raw bytes in the binary form.
        /// </summary>
        private double dateTime = default(double);
        private int tranCode = default(int);
        private Int16 segmentId = default(Int16);
        private int securityCode = default(int);
        /// <summary>
        /// The totals are doubles and take 8 bytes each in the binary form, while per-level
        /// quantities are ints and take 4.
        /// </summary>
        private double totalBuyQuantity = default(double);
        private double totalSellQuantity = default(double);
        /// <summary>
        /// Prices are held as integers. The text form converts them with Utility.GetPrice and
        /// Utility.GetPriceInt32, and the binary form copies them unchanged.
        /// </summary>
        private int buyPrice1 = default(int);
        private int buyquantity1 = default(int);
        private Int16 buyNoofOrders1 = default(Int16);
        private int buyPrice2 = default(int);
        private int buyquantity2 = default(int);
        private Int16 buyNoofOrders2 = default(Int16);
        private int buyPrice3 = default(int);
        private int buyquantity3 = default(int);
        private Int16 buyNoofOrders3 = default(Int16);
        private int buyPrice4 = default(int);
        private int buyquantity4 = default(int);
        private Int16 buyNoofOrders4 = default(Int16);
        private int buyPrice5 = default(int);
        private int buyquantity5 = default(int);
        private Int16 buyNoofOrders5 = default(Int16);
        private int sellPrice1 = default(int);
        private int sellquantity1 = default(int);
        private Int16 sellNoofOrders1 = default(Int16);
        private int sellPrice2 = default(int);
        private int sellquantity2 = default(int);
        private Int16 sellNoofOrders2 = default(Int16);
        private int sellPrice3 = default(int);
        private int sellquantity3 = default(int);
        private Int16 sellNoofOrders3 = default(Int16);
        private int sellPrice4 = default(int);
        private int sellquantity4 = default(int);
        private Int16 sellNoofOrders4 = default(Int16);
        private int sellPrice5 = default(int);
        private int sellquantity5 = default(int);
        private Int16 sellNoofOrders5 = default(Int16);
        #endregion

        #region Properties

        /// <summary>
        /// Setting this replaces the object that all four conversions delegate to.
        /// </summary>
        public Header Header
        {
            get { return header; }
            set { header = value; }
        }

        public string Exchange
        {
            get { return exchange; }
            set { exchange = value; }
        }

        /// <summary>
        /// Because this property is named DateTime, inside this class the simple name resolves to
        /// this double rather than to the System.DateTime type, so that type has to be written
        /// fully qualified there.
        /// </summary>
        public double DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        public int TranCode
        {
            get { return tranCode; }
            set { tranCode = value; }
        }

        public Int16 SegmentId
        {
            get { return segmentId; }
            set { segmentId = value; }
        }

        public Int32 SecurityCode
        {
            get { return securityCode; }
            set { securityCode = value; }
        }

        public double TotalBuyQuantity
        {
            get { return totalBuyQuantity; }
            set { totalBuyQuantity = value; }
        }

        public double TotalSellQuantity
        {
            get { return totalSellQuantity; }
            set { totalSellQuantity = value; }
        }

        /// <summary>
        /// Depth properties come in groups of price, quantity and order count for levels 1 to 5 on
        /// each side, and the level numbers line up in all four conversions.
        /// </summary>
        public Int32 BuyPrice1
        {
            get { return buyPrice1; }
            set { buyPrice1 = value; }
        }

        public Int32 Buyquantity1
        {
            get { return buyquantity1; }
            set { buyquantity1 = value; }
        }

        public Int16 BuyNoofOrders1
        {
            get { return buyNoofOrders1; }
            set { buyNoofOrders1 = value; }
        }

        public Int32 BuyPrice2
        {
            get { return buyPrice2; }
            set { buyPrice2 = value; }
        }

        public Int32 Buyquantity2
        {
            get { return buyquantity2; }
            set { buyquantity2 = value; }
        }

        public Int16 BuyNoofOrders2
        {
            get { return buyNoofOrders2; }
            set { buyNoofOrders2 = value; }
        }

        public Int32 BuyPrice3
        {
            get { return buyPrice3; }
            set { buyPrice3 = value; }
        }

        public Int32 Buyquantity3
        {
            get { return buyquantity3; }
            set { buyquantity3 = value; }
        }

        public Int16 BuyNoofOrders3
        {
            get { return buyNoofOrders3; }
            set { buyNoofOrders3 = value; }
        }

        public Int32 BuyPrice4
        {
            get { return buyPrice4; }
            set { buyPrice4 = value; }
        }

        public Int32 Buyquantity4
        {
            get { return buyquantity4; }
            set { buyquantity4 = value; }
        }

        public Int16 BuyNoofOrders4
        {
            get { return buyNoofOrders4; }
            set { buyNoofOrders4 = value; }
        }

        public Int32 BuyPrice5
        {
            get { return buyPrice5; }
            set { buyPrice5 = value; }
        }

        public Int32 Buyquantity5
        {
            get { return buyquantity5; }
            set { buyquantity5 = value; }
        }

        public Int16 BuyNoofOrders5
        {
            get { return buyNoofOrders5; }
            set { buyNoofOrders5 = value; }
        }

        public Int32 SellPrice1
        {
            get { return sellPrice1; }
            set { sellPrice1 = value; }
        }

        public Int32 Sellquantity1
        {
            get { return sellquantity1; }
            set { sellquantity1 = value; }
        }

        public Int16 SellNoofOrders1
        {
            get { return sellNoofOrders1; }
            set { sellNoofOrders1 = value; }
        }

        public Int32 SellPrice2
        {
            get { return sellPrice2; }
            set { sellPrice2 = value; }
        }

        public Int32 Sellquantity2
        {
            get { return sellquantity2; }
            set { sellquantity2 = value; }
        }

        public Int16 SellNoofOrders2
        {
            get { return sellNoofOrders2; }
            set { sellNoofOrders2 = value; }
        }

        public Int32 SellPrice3
        {
            get { return sellPrice3; }
            set { sellPrice3 = value; }
        }

        public Int32 Sellquantity3
        {
            get { return sellquantity3; }
            set { sellquantity3 = value; }
        }

        public Int16 SellNoofOrders3
        {
            get { return sellNoofOrders3; }
            set { sellNoofOrders3 = value; }
        }

        public Int32 SellPrice4
        {
            get { return sellPrice4; }
            set { sellPrice4 = value; }
        }

        public Int32 Sellquantity4
        {
            get { return sellquantity4; }
            set { sellquantity4 = value; }
        }

        public Int16 SellNoofOrders4
        {
            get { return sellNoofOrders4; }
            set { sellNoofOrders4 = value; }
        }

        public Int32 SellPrice5
        {
            get { return sellPrice5; }
            set { sellPrice5 = value; }
        }

        public Int32 Sellquantity5
        {
            get { return sellquantity5; }
            set { sellquantity5 = value; }
        }

        public Int16 SellNoofOrders5
        {
            get { return sellNoofOrders5; }
            set { sellNoofOrders5 = value; }
        }
        #endregion
    }
}
