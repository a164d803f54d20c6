/*
 * Holds one commodity scrip master record and converts it to and from a byte buffer of fixed-width
 * fields. The constructors fix the three text widths at 20, 15 and 10 through private setters, so
 * only this class can change them; the four integer fields are four bytes each. StructToByte and
 * ByteToStruct walk the same order: length prefix, scrip code, scrip name, display lot size,
 * display lot type, expiry date, lot size, lot type, multiplier, price tick, then reserved bytes.
 * Properties convert between those raw bytes and ints or NUL-trimmed ASCII strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{

    ///<Summary>
    ///This Class contains Scrip Master Information of Commodities
    ///</Summary>    
    public class CommScripMasterItem : ScripMasterBase
    {

        /// <summary>
        /// Initialise DisplayLotType Length to 20, ExpiryDate Length to 15 and LotType Length To 10.
        /// </summary>
        public CommScripMasterItem()
        {
            this.DisplayLotTypeLength = 20;
            this.ExpiryDateLength = 15;
            this.LotTypeLength = 10;
        }

        /// <summary>
        /// Constructor Which Converts byte array to structure member
        /// </summary>
        /// <param name="data"></param>
        public CommScripMasterItem(byte[] data)
        {
            this.DisplayLotTypeLength = 20;
            this.ExpiryDateLength = 15;
            this.LotTypeLength = 10;
            // Widths are set first because ByteToStruct slices the buffer by them.
            this.ByteToStruct(data);
        }

        #region structMemebers
        /// <summary>
        /// Raw four-byte BitConverter encoding of DisplayLotSize; like the other backing arrays
        /// here, it is null until set or parsed.
        /// </summary>
        byte[] _displayLotSize;
        byte[] _displayLotType;
        short displayLotTypeLengthShort;
        byte[] _expDate;
        short expiryDateLengthShort;
        byte[] _lotSize;
        byte[] _lotType;
        short lotTypeLengthShort;
        byte[] _multiplier;
        byte[] _priceTick;

        /// <summary>
        /// Reading before the value is set or parsed passes null to ToInt32, which throws
        /// ArgumentNullException; the same holds for LotSize, Multipler and PriceTick.
        /// </summary>
        public int DisplayLotSize
        {
            /// <summary>
            /// Converts Byte to Int
            /// </summary>
            get { return BitConverter.ToInt32(this._displayLotSize, 0); }
            /// <summary>
            ///  Converts int to Byte
            /// </summary>
            set { this._displayLotSize = BitConverter.GetBytes(value); }
        }
        /// <summary>
        /// Width of the DisplayLotSize field in the layout, not of DisplayLotType.
        /// </summary>
        public short DisplayLength
        {
            get { return 4; }
        }

        public string DisplayLotType
        {
            // NUL padding is trimmed on read; like the other text getters, this throws
            // ArgumentNullException when nothing was set or parsed.
            get { return Encoding.ASCII.GetString(this._displayLotType).Trim('\0'); }
            // The text is fitted to DisplayLotTypeLength bytes by GetPreciseArrayForString, and
            // StructToByte later copies exactly that many bytes.
            set { this._displayLotType = APIConstants.GetPreciseArrayForString(value, this.DisplayLotTypeLength); }

        }

        public short DisplayLotTypeLength
        {
            get { return displayLotTypeLengthShort; }
            private set { displayLotTypeLengthShort = value; }
        }

        public string ExpiryDate
        {
            get { return Encoding.ASCII.GetString(this._expDate).Trim('\0'); }

            set
            {
                // Stored as text fitted to ExpiryDateLength bytes; no date parsing or format check
                // is done here.
                this._expDate = APIConstants.GetPreciseArrayForString(value, this.ExpiryDateLength);
            }
        }

        public short ExpiryDateLength
        {
            get { return expiryDateLengthShort; }
            private set { expiryDateLengthShort = value; }
        }

        public int LotSize
        {
            /// <summary>
            /// Converts Byte to Int
            /// </summary>
            get { return BitConverter.ToInt32(this._lotSize, 0); }
            /// <summary>
            ///  Converts int to Byte
            /// </summary>
            set { this._lotSize = BitConverter.GetBytes(value); }
        }

        public short LotSizeLength
        {
            get { return 4; }
        }

        public string LotType
        {
            get { return Encoding.ASCII.GetString(this._lotType).Trim('\0'); }
            set { this._lotType = APIConstants.GetPreciseArrayForString(value, this.LotTypeLength); }
        }

        public short LotTypeLength
        {
            get { return lotTypeLengthShort; }
            private set { lotTypeLengthShort = value; }
        }

        /// <summary>
        /// The four bytes are stored in the machine's byte order by BitConverter, the order the
        /// getter reads back.
        /// </summary>
        public int Multipler
        {
            /// <summary>
            /// Converts Byte to Int
            /// </summary>
            get { return BitConverter.ToInt32(this._multiplier, 0); }
            /// <summary>
            ///  Converts int to Byte
            /// </summary>
            set { this._multiplier = BitConverter.GetBytes(value); }
        }

        public short MultiplerLength
        {
            get { return 4; }
        }

        public int PriceTick
        {
            /// <summary>
            /// Converts Byte to Int
            /// </summary>
            get { return BitConverter.ToInt32(this._priceTick, 0); }
            /// <summary>
            ///  Converts int to Byte
            /// </summary>
            set { this._priceTick = BitConverter.GetBytes(value); }
        }

        public short PriceTickLength
        {
            get { return 4; }
        }
        #endregion

        /// <summary>
        /// Marshal class to Structure and returns Byte Array
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            try
            {
                int pos = 0;
                // Example: the non-scrip fields add 4 + 20 + 15 + 4 + 10 + 4 + 4 = 61 bytes, so
                // the total is DataLengthsLength + ScripCodeLength + ScripNameLength +
                // ReservedLength + 61.
                int tempLength = this.DataLengthsLength + this.ScripCodeLength + this.ScripNameLength + this.DisplayLength + this.DisplayLotTypeLength + this.ExpiryDateLength + this.LotSizeLength + this.LotTypeLength + this.MultiplerLength + this.PriceTickLength + this.ReservedLength;
                // Totals above 32767 make Convert.ToInt16 throw, and the method then returns null.
                this.DataLength = Convert.ToInt16(tempLength);

                ExchangeStruct = new byte[tempLength];
                // The int total is written as the leading length field.
                System.Buffer.BlockCopy(BitConverter.GetBytes(tempLength), 0, ExchangeStruct, pos, this.DataLengthsLength);
                pos = pos + this.DataLengthsLength;

                // Every field up to price tick is copied without a null check, so all of them must
                // be set or parsed before calling; one missing field makes BlockCopy throw, and
                // the catch logs it and returns null.
                System.Buffer.BlockCopy(scripCode, 0, ExchangeStruct, pos, ScripCodeLength);
                pos = pos + this.ScripCodeLength;

                System.Buffer.BlockCopy(scripName, 0, ExchangeStruct, pos, ScripNameLength);
                pos = pos + this.ScripNameLength;

                // Display lot size is written before display lot type, matching the read order in
                // ByteToStruct.
                System.Buffer.BlockCopy(this._displayLotSize, 0, ExchangeStruct, pos, DisplayLength);
                pos = pos + this.DisplayLength;

                System.Buffer.BlockCopy(_displayLotType, 0, ExchangeStruct, pos, DisplayLotTypeLength);
                pos = pos + this.DisplayLotTypeLength;

                System.Buffer.BlockCopy(_expDate, 0, ExchangeStruct, pos, ExpiryDateLength);
                pos = pos + this.ExpiryDateLength;

                System.Buffer.BlockCopy(_lotSize, 0, ExchangeStruct, pos, LotSizeLength);
                pos = pos + this.LotSizeLength;

                System.Buffer.BlockCopy(_lotType, 0, ExchangeStruct, pos, LotTypeLength);
                pos = pos + this.LotTypeLength;

                System.Buffer.BlockCopy(this._multiplier, 0, ExchangeStruct, pos, MultiplerLength);
                pos = pos + this.MultiplerLength;

                System.Buffer.BlockCopy(this._priceTick, 0, ExchangeStruct, pos, PriceTickLength);
                pos = pos + this.PriceTickLength;

                // Reserved bytes are optional; when absent the tail stays zero.
                if (reserved != null)
                {
                    System.Buffer.BlockCopy(reserved, 0, ExchangeStruct, pos, ReservedLength);
                }
                pos = pos + this.ReservedLength;


                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, " | Exception occurred while marshalling of class member | " + ex.StackTrace + " | " + ex.Message);
            }

            return null;

        }

        /// <summary>
        /// UnMarshal Structure to class and populate Structure member variable
        /// </summary>
        /// <param name="ByteStructure"></param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int pos = 0;
                // The prefix goes to dataLength and is not compared with the buffer length or with
                // DataLength.
                this.dataLength = BitConverter.ToInt32(ByteStructure, pos);

                pos = pos + this.DataLengthsLength;
                // Scrip code and name are read with the inherited widths, since these constructors
                // do not set them.
                this.scripCode = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ScripCodeLength);
                pos = pos + this.ScripCodeLength;
                this.scripName = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ScripNameLength);
                pos = pos + this.ScripNameLength;
                // Each read takes the field's width from its length property and pos moves past
                // it, so these widths must equal those used in StructToByte.
                this._displayLotSize = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.DisplayLength);
                pos = pos + this.DisplayLength;
                this._displayLotType = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.DisplayLotTypeLength);
                pos = pos + this.DisplayLotTypeLength;
                this._expDate = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ExpiryDateLength);
                pos = pos + this.ExpiryDateLength;
                this._lotSize = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.LotSizeLength);
                pos = pos + this.LotSizeLength;
                this._lotType = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.LotTypeLength);
                pos = pos + this.LotTypeLength;
                this._multiplier = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.MultiplerLength);
                pos = pos + this.MultiplerLength;
                this._priceTick = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.PriceTickLength);
                pos = pos + this.PriceTickLength;
                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ReservedLength);
            }
            catch (Exception ex)
            {
                // Failures go to RaiseOnException instead of the logger used by StructToByte, and
                // are not rethrown; fields read before the failure keep their new values.
                GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// GetStructInfo to get Member Value
        /// </summary>
        /// <returns></returns>
        public override string GetStructInfo()
        {
            StringBuilder info = new StringBuilder();
            info.Append("Length=" + this.DataLengthsLength);
            info.Append("||Data Length=" + this.ScripCode);
            info.Append("|");
            return info.ToString();
        }

        /// <summary>
        /// Convert To Structure Member Value to String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Every getter is called, so on an item that was never parsed or fully set this throws
            // instead of returning text.
            StringBuilder sb = new StringBuilder();
            sb.Append("DataLengthMember=" + this.DataLengthsLength);
            sb.Append("||ScripCode=" + this.ScripCode);
            sb.Append("||ScripName=" + this.ScripName);
            sb.Append("||DisplayLotSize=" + this.DisplayLotSize);
            sb.Append("||DisplayLotType=" + this.DisplayLotType);
            sb.Append("||ExpiryDate=" + this.ExpiryDate);
            sb.Append("||LotSize=" + this.LotSize);
            sb.Append("||LotType=" + this.LotType);
            sb.Append("||Multipler=" + this.Multipler);
            sb.Append("||PriceTick=" + this.PriceTick);
            // The Reserved label is written with no value after it.
            sb.Append("||Reserved=");
            return sb.ToString();

        }

    }
}
