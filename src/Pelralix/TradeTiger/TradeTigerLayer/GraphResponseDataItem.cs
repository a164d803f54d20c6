/// <summary>
/// GraphResponseData Packet Structure
/// Messag Code 520
/// </summary> 

using Pelralix.TradeTiger.Global;
using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Holds one fixed-layout record: a four-byte length header, a 4-byte Date, a TimeLength-wide
    /// text Time, seven 4-byte integers and the reserved tail. Each field is kept as raw bytes and
    /// decoded only when its property is read. StructToByte and ByteToStruct walk the fields in the
    /// same order, so any field added or moved must be changed in both and in the constructor's
    /// total.
    /// </summary>
    public class GraphResponseDataItem : BaseStructure
    {
        /// <summary>
        /// Every field is stored already encoded; a null field means it was never set or parsed,
        /// and StructToByte leaves zeros in its slot.
        /// </summary>
        private byte[] date;
        /// <summary>
        /// timeLength is zero until the constructor sets it, and it decides both how many bytes the
        /// Time slot occupies and how many bytes the Time setter produces.
        /// </summary>
        private short timeLength; private byte[] time;
        private byte[] open;
        private byte[] high;
        private byte[] low;
        private byte[] close;
        private byte[] average;
        private byte[] trdValue;
        private byte[] quantity;

        /// <summary>
        /// The value to initialize various structure sizes and data length value
        /// </summary>
        public GraphResponseDataItem()
        {
            //Assigning Length for Corresponding field
            TimeLength = 25;


            //Assigning Total Length
            dataLength = DataLengthsLength + DateLength + TimeLength + OpenLength + HighLength + LowLength + CloseLength + AverageLength + TrdValueLength + QuantityLength + ReservedLength;   //For Data length itself reservedLength also needs to add

        }//End of Class Contructor                                                              

        /// <summary>
        /// The value to initialize various structure sizes and data length value along with recieved byte array into structure
        /// </summary>
        /// <param name="data"></param>
        public GraphResponseDataItem(byte[] data)
            : this()
        {
            // Runs after this(), so TimeLength is already 25; with a zero width the Time slot
            // would be read as no bytes and every later field would shift 25 bytes earlier.
            this.ByteToStruct(data);

        }//End of Class Contructor

        public short DateLength { get { return 4; } }
        public int Date
        {
            // Reads four bytes from offset 0 of the stored array; ByteToStruct gives it exactly
            // DateLength bytes.
            get { return Endian.BigEndian.ToInt32(date, 0); }
            set { date = Endian.GetBytes(value); }
        }

        /// <summary>
        /// Changing this after Time was assigned leaves the stored bytes at the old width while
        /// StructToByte copies the new width, so set it before assigning Time or parsing.
        /// </summary>
        public short TimeLength
        {
            get { return timeLength; }
            set { timeLength = value; }
        }
        public String Time
        {
            // NUL padding is trimmed, so a value shorter than the 25-byte slot comes back without
            // its padding.
            get { return Encoding.ASCII.GetString(time).Trim('\0'); }
            // The bytes are produced for the width in force at the moment of assignment;
            // StructToByte later copies exactly TimeLength bytes from this array, so it must hold
            // at least that many.
            set { time = Endian.TruncatingCopy(value, TimeLength); }
        }

        /// <summary>
        /// Open through Quantity all follow this pattern: a fixed width of 4 and an int property
        /// that decodes and encodes the stored bytes through Endian.
        /// </summary>
        public short OpenLength { get { return 4; } }

        public int Open
        {
            get { return Endian.BigEndian.ToInt32(open, 0); }
            set { open = Endian.GetBytes(value); }
        }

        public short HighLength { get { return 4; } }

        public int High
        {
            get { return Endian.BigEndian.ToInt32(high, 0); }
            set { high = Endian.GetBytes(value); }
        }

        public short LowLength { get { return 4; } }

        public int Low
        {
            get { return Endian.BigEndian.ToInt32(low, 0); }
            set { low = Endian.GetBytes(value); }
        }

        public short CloseLength { get { return 4; } }

        public int Close
        {
            get { return Endian.BigEndian.ToInt32(close, 0); }
            set { close = Endian.GetBytes(value); }
        }

        public short AverageLength { get { return 4; } }

        public int Average
        {
            get { return Endian.BigEndian.ToInt32(average, 0); }
            set { average = Endian.GetBytes(value); }
        }


        public short TrdValueLength { get { return 4; } }
        public int TrdValue
        {
            get { return Endian.BigEndian.ToInt32(trdValue, 0); }
            set { trdValue = Endian.GetBytes(value); }
        }

        public short QuantityLength { get { return 4; } }
        public int Quantity
        {
            get { return Endian.BigEndian.ToInt32(quantity, 0); }
            set { quantity = Endian.GetBytes(value); }
        }

        /// <summary>
        /// Will convert STRUCTURE into BYTE array
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            // Any exception, such as a stored array shorter than its declared width, is logged and
            // the method returns null rather than a partly filled buffer.
            try
            {
                //Creating Length of the structure and initialize other parameter that required to convertion of Structure to Byte
                int index = 0;
                // With the fixed sizes this is DataLengthsLength + 4 + 25 + 4*7 + ReservedLength,
                // that is DataLengthsLength + 57 + ReservedLength bytes.
                int lengthOfByteArr = DataLengthsLength + DateLength + TimeLength + OpenLength + HighLength + LowLength + CloseLength + AverageLength + TrdValueLength + QuantityLength + ReservedLength;
                // Round-tripping through a string yields the same integer, so dataLength ends up
                // equal to the buffer size written into the header.
                dataLength = Convert.ToInt32(lengthOfByteArr.ToString());

                // A new array is zero-filled, so every slot whose field is null is sent as zeros.
                ExchangeStruct = new byte[lengthOfByteArr];   //Create byte array of lenghth = data Packet length value 

                /**********************************Header Fill**********************************/
                Buffer.BlockCopy(Endian.GetBytes(lengthOfByteArr), 0, ExchangeStruct, index, DataLengthsLength);
                // Offsets counted from the end of the header, with the fixed widths: Date 0, Time
                // 4, Open 29, High 33, Low 37, Close 41, Average 45, TrdValue 49, Quantity 53,
                // reserved 57.
                index += DataLengthsLength;

                if (date != null)
                {
                    //Date
                    Buffer.BlockCopy(date, 0, ExchangeStruct, index, DateLength);
                }
                // index advances even when the field is skipped, which keeps each later field at
                // its fixed offset.
                index += DateLength;

                if (time != null)
                {
                    //Time
                    Buffer.BlockCopy(time, 0, ExchangeStruct, index, TimeLength);
                }
                index += TimeLength;

                if (open != null)
                {
                    //Open
                    Buffer.BlockCopy(open, 0, ExchangeStruct, index, OpenLength);
                }
                index += OpenLength;

                if (high != null)
                {
                    //High
                    Buffer.BlockCopy(high, 0, ExchangeStruct, index, HighLength);
                }
                index += HighLength;

                if (low != null)
                {
                    //Low
                    Buffer.BlockCopy(low, 0, ExchangeStruct, index, LowLength);
                }
                index += LowLength;

                if (close != null)
                {
                    //Close
                    Buffer.BlockCopy(close, 0, ExchangeStruct, index, CloseLength);
                }
                index += CloseLength;

                if (average != null)
                {
                    //Average
                    Buffer.BlockCopy(average, 0, ExchangeStruct, index, AverageLength);
                }
                index += AverageLength;

                if (trdValue != null)
                {
                    //TrdValue
                    Buffer.BlockCopy(trdValue, 0, ExchangeStruct, index, TrdValueLength);
                }
                index += TrdValueLength;

                if (quantity != null)
                {
                    //Quantity
                    Buffer.BlockCopy(quantity, 0, ExchangeStruct, index, QuantityLength);
                }
                index += QuantityLength;

                if (reserved != null)
                {
                    //Reserved
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength);
                }
                index += ReservedLength;

                // ExchangeStruct is replaced by a new array on each call, so an array returned
                // earlier is not overwritten.
                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null,
                  "StructToBytes -> GraphResponseDataItem : " + ex.StackTrace + ", " + ex.Message);
            }

            return null;
        }//End of StructToByte()

        /// <summary>
        /// Will convert BYTE into STRUCTURE
        /// </summary>
        /// <param name="ByteStructure"></param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            // Parsing relies on TimeLength having been set before the call. If any read fails, the
            // exception is logged, and the fields read so far keep their new values while the rest
            // keep their previous ones.
            try
            {

                //initialize intex to ZERO
                int index = 0;
                //Calculating data length from received byte array
                dataLength = Endian.BigEndian.ToInt32(ByteStructure, index);
                // The header value is stored as received and is not compared with the layout size;
                // the slots are located by the fixed widths alone.
                index += DataLengthsLength;


                //Date
                this.date = APIConstants.GetByteArrayFromStructure(ByteStructure, index, DateLength);

                index += DateLength;

                // Time is read as TimeLength raw bytes with its padding included; the NUL trimming
                // happens only in the Time getter.
                time = APIConstants.GetByteArrayFromStructure(ByteStructure, index, TimeLength);

                index += TimeLength;

                open = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OpenLength);

                index += OpenLength;

                high = APIConstants.GetByteArrayFromStructure(ByteStructure, index, HighLength);

                index += HighLength;

                low = APIConstants.GetByteArrayFromStructure(ByteStructure, index, LowLength);

                index += LowLength;

                close = APIConstants.GetByteArrayFromStructure(ByteStructure, index, CloseLength);

                index += CloseLength;


                average = APIConstants.GetByteArrayFromStructure(ByteStructure, index, AverageLength);

                index += AverageLength;


                trdValue = APIConstants.GetByteArrayFromStructure(ByteStructure, index, TrdValueLength);

                index += TrdValueLength;


                quantity = APIConstants.GetByteArrayFromStructure(ByteStructure, index, QuantityLength);

                index += QuantityLength;

                // The reserved slot comes last; any input bytes past it are ignored.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "ByteToStruct -> GraphResponseDataItem : " + ex.StackTrace + ", " + ex.Message);
            }

        }//End of ByteToStruct()

        public override string GetStructInfo()
        {
            // Returns an empty string, whereas Login and LoginResponse report the message length
            // and message code here.
            return "";
        }//End of GetStructInfo()

        /// <summary>
        /// Will return all information of the structure into STRING on request format
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //Send only request part. This function will be used for sending all structure packets
            StringBuilder strBuilder = new StringBuilder();
            // Each decode below reads its stored array, so this output is meant for an instance
            // that has been parsed or fully populated.
            strBuilder.Append("[DataLength : (" + this.DataLength.ToString());
            strBuilder.Append("), Date : (" + this.Date.ToString());
            strBuilder.Append("), Time : (" + this.Time);
            strBuilder.Append("), Open : (" + Open.ToString());
            strBuilder.Append("), High : (" + High.ToString());
            strBuilder.Append("), Low : (" + Low.ToString());
            strBuilder.Append("), Close : (" + Close.ToString());
            strBuilder.Append("), Average : (" + Average.ToString());
            strBuilder.Append("), TrdValue : (" + TrdValue.ToString());
            strBuilder.Append("), Quantity : (" + Quantity.ToString());
            // The reserved bytes are not printed; only an empty label is written.
            strBuilder.Append("), Reserved : (");
            strBuilder.Append(")]");

            return (strBuilder).ToString();
        }//End of ToString()

    }
}//End of Namespace
