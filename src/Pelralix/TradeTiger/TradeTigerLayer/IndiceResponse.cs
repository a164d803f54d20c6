/*
 * Maps an index quote message between a fixed-layout byte array and typed properties. Text fields
 * are stored as byte arrays sized by per-field length values set in the constructor, and numeric
 * fields as four-byte integers; properties convert between these arrays and strings or ints on
 * access. StructToByte walks the fields in one fixed order with a running cursor to build
 * ExchangeStruct, and ByteToStruct walks the same order to slice a received array back into the
 * fields, so the two must change together. Both catch every exception and pass it to GeneralEvents
 * instead of throwing.
 */
using Microsoft.Win32;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    # region IndiceResponse
    /// <summary>
    /// IndiceResponse structure
    /// </summary>
    public class IndiceResponse : BaseStructure
    {
        # region Members and Properties

        /// <summary>
        /// Each short length field sets how many bytes its text field takes in the layout. They all
        /// start at 0, and the constructor assigns the real widths. Encoding and decoding both use
        /// these widths as offsets.
        /// </summary>
        private short indexCodeLength = 0;
        /// <summary>
        /// Holds raw ASCII bytes, either as built by the setter or as decoded. It stays null until
        /// one of those happens, and reading IndexCode while it is null throws from
        /// Encoding.ASCII.GetString.
        /// </summary>
        private byte[] indexCode;
        private short exchangeNameLength = 0;
        private byte[] exchangeName;
        private short indiceNameLength = 0;
        private byte[] indiceName;
        /// <summary>
        /// Numeric fields hold the four bytes produced by BitConverter, so their byte order is the
        /// machine's. Each stays null until it is set or decoded.
        /// </summary>
        private byte[] indiceValue;
        private byte[] open;
        private byte[] high;
        private byte[] low;
        private byte[] close;
        private byte[] percentChange;
        private byte[] yearHigh;
        private byte[] yearLow;
        private byte[] noOfUpMove;
        private byte[] noOfDownMove;
        private byte[] turnOver;
        private short changeIndLength = 0;
        private byte[] changeInd;
        private short lTDateLength = 0;
        public byte[] lTDate;

        /// <summary>
        /// Gets or sets the Index Code length
        /// </summary>
        public short IndexCodeLength
        {
            get { return indexCodeLength; }
            set { indexCodeLength = value; }
        }

        /// <summary>
        /// Gets or sets the Index Code
        /// </summary>
        public string IndexCode
        {
            // NUL bytes are trimmed from both ends. For example, a slot holding "ABC" followed by
            // seven zero bytes reads back as "ABC".
            get { return Encoding.ASCII.GetString(indexCode).Trim('\0'); }
            // The setter reads IndexCodeLength, so the length must be set before the value.
            // Changing the length later does not resize the array already stored.
            set
            {
                //args -- string, number of bytes of input to allocate as output bytes
                indexCode = APIConstants.GetPreciseArrayForString(value, IndexCodeLength);
            }
        }

        /// <summary>
        /// Gets or sets the Exchange Name length
        /// </summary>
        public short ExchangeNameLength
        {
            get { return exchangeNameLength; }
            set { exchangeNameLength = value; }
        }

        /// <summary>
        /// Gets or sets the Exchange Name
        /// </summary>
        public string ExchangeName
        {
            get { return Encoding.ASCII.GetString(exchangeName).Trim('\0'); }
            set
            {
                //args -- string, number of bytes of input to allocate as output bytes
                exchangeName = APIConstants.GetPreciseArrayForString(value, ExchangeNameLength);
            }
        }

        /// <summary>
        /// Gets or sets the Indice Name length
        /// </summary>
        public short IndiceNameLength
        {
            get { return indiceNameLength; }
            set { indiceNameLength = value; }
        }

        /// <summary>
        /// Gets or sets the Indice Name
        /// </summary>
        public string IndiceName
        {
            get { return Encoding.ASCII.GetString(indiceName).Trim('\0'); }
            set
            {
                //args -- string, number of bytes of input to allocate as output bytes
                indiceName = APIConstants.GetPreciseArrayForString(value, IndiceNameLength);
            }
        }

        /// <summary>
        /// Gets the size of a Indices Value
        /// </summary>
        public short IndiceValueLength
        {
            // Fixed at 4 because each numeric field is an Int32. The layout has eleven such
            // fields, 44 bytes in all.
            get { return 4; }
        }

        /// <summary>
        /// Gets or sets the Indices Value
        /// </summary>
        public int IndiceValue
        {
            // Throws ArgumentNullException if the field was never set or decoded, and
            // ArgumentException if it holds fewer than four bytes.
            get { return BitConverter.ToInt32(this.indiceValue, 0); }
            set { this.indiceValue = BitConverter.GetBytes(value); }
        }

        public short OpenLength
        {
            get { return 4; }
        }

        public int Open
        {
            get { return BitConverter.ToInt32(this.open, 0); }
            set { this.open = BitConverter.GetBytes(value); }
        }

        public short HighLength
        {
            get { return 4; }
        }

        public int High
        {
            get { return BitConverter.ToInt32(this.high, 0); }
            set { this.high = BitConverter.GetBytes(value); }
        }

        public short LowLength
        {
            get { return 4; }
        }

        public int Low
        {
            get { return BitConverter.ToInt32(this.low, 0); }
            set { this.low = BitConverter.GetBytes(value); }
        }

        public short CloseLength
        {
            get { return 4; }
        }

        public int Close
        {
            get { return BitConverter.ToInt32(this.close, 0); }
            set { this.close = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the Percent Change
        /// </summary>
        public short PercentChangeLength
        {
            get { return 4; }
        }
        public int PercentChange
        {
            get { return BitConverter.ToInt32(this.percentChange, 0); }
            set { this.percentChange = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the Year High
        /// </summary>
        public short YearHighLength
        {
            get { return 4; }
        }

        public int YearHigh
        {
            get { return BitConverter.ToInt32(this.yearHigh, 0); }
            set { this.yearHigh = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the Year Low
        /// </summary>
        public short YearLowLength
        {
            get { return 4; }
        }
        public int YearLow
        {
            get { return BitConverter.ToInt32(this.yearLow, 0); }
            set { this.yearLow = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the NoOfUpMove
        /// </summary>
        public short NoOfUpMoveLength
        {
            get { return 4; }
        }
        public int NoOfUpMove
        {
            get { return BitConverter.ToInt32(this.noOfUpMove, 0); }
            set { this.noOfUpMove = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the NoOfDownMove
        /// </summary>
        public short NoOfDownMoveLength
        {
            get { return 4; }
        }

        public int NoOfDownMove
        {
            get { return BitConverter.ToInt32(this.noOfDownMove, 0); }
            set { this.noOfDownMove = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the TurnOver
        /// </summary>
        public short TurnOverLength
        {
            get { return 4; }
        }

        public int TurnOver
        {
            get { return BitConverter.ToInt32(this.turnOver, 0); }
            set { this.turnOver = BitConverter.GetBytes(value); }
        }

        /// <summary>
        /// Gets or sets the Change Indicator length
        /// </summary>
        public short ChangeIndLength
        {
            get { return changeIndLength; }
            set { changeIndLength = value; }
        }
        public string ChangeInd
        {
            get { return Encoding.ASCII.GetString(changeInd).Trim('\0'); }
            set
            {
                //args -- string, number of bytes of input to allocate as output bytes
                changeInd = APIConstants.GetPreciseArrayForString(value, ChangeIndLength);
            }
        }

        /// <summary>
        /// Gets or sets the LTDate
        /// </summary>
        public string LTDate
        {
            get { return Encoding.ASCII.GetString(lTDate).Trim('\0'); }
            set
            {
                //args -- string, number of bytes of input to allocate as output bytes
                lTDate = APIConstants.GetPreciseArrayForString(value, LTDateLength);
            }
        }

        /// <summary>
        /// Gets or sets the LTDate Length
        /// </summary>
        public short LTDateLength
        {
            get { return lTDateLength; }
            set { lTDateLength = value; }
        }
        # endregion

        # region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public IndiceResponse()
        {
            // These widths give the text fields 10 + 10 + 25 + 8 + 25 = 78 bytes of the layout.
            // They must match the peer's layout, since the message itself never carries them.
            this.IndexCodeLength = 10;
            this.ExchangeNameLength = 10;
            this.IndiceNameLength = 25;
            this.ChangeIndLength = 8;
            this.LTDateLength = 25;
        }

        /// <summary>
        /// Constructor with a byte array for filling in the details about this IndiceResponse structure.
        /// </summary>
        /// <param name="data">The byte array with which to fill in the details about this IndiceResponse structure.</param>
        public IndiceResponse(byte[] data) : this()
        {
            // Runs after this(), so the field widths are in place before ByteToStruct uses them as
            // offsets during its cursor walk.
            this.ByteToStruct(data);
        }

        # endregion

        # region Public Methods

        /// <summary>
        /// Returns this IndiceResponse structure encoded into a byte array.
        /// </summary>
        /// <returns>The byte array representation of this IndiceResponse structure.</returns>
        public override byte[] StructToByte()
        {
            int index;
            int offset;
            byte[] output = null;
            try
            {
                index = 0;

                // The total is the header length, 2 bytes of TransCode, 78 bytes of text, 44 bytes
                // of integers and ReservedLength, giving 124 + DataLengthsLength + ReservedLength.
                // For example, with DataLengthsLength at 4 and ReservedLength at 0 the total is
                // 128.
                offset = (Int32)this.DataLengthsLength + 2 + (Int32)this.IndexCodeLength + (Int32)this.ExchangeNameLength + (Int32)this.IndiceNameLength
                    + (Int32)this.IndiceValueLength + (Int32)this.OpenLength + (Int32)this.HighLength + (Int32)this.LowLength
                    + (Int32)this.CloseLength + (Int32)this.PercentChangeLength + (Int32)this.YearHighLength + (Int32)this.YearLowLength
                    + (Int32)this.NoOfUpMoveLength + (Int32)this.NoOfDownMoveLength + (Int32)this.TurnOverLength + (Int32)this.ChangeIndLength + (Int32)this.LTDateLength + (Int32)this.ReservedLength;

                // The size is stored in dataLength after a cast to short, so a total above 32767
                // would wrap. The default widths stay far below that.
                this.dataLength = (Int16)offset;

                // A new array is zero-filled, so any field left null below goes out as zero bytes
                // rather than as data from an earlier call.
                this.ExchangeStruct = new byte[offset];

                // Setting the transaction length in the byte structure
                BitConverter.GetBytes(this.dataLength).CopyTo(this.ExchangeStruct, index);
                // The cursor moves by DataLengthsLength, while the bytes written just above come
                // from BitConverter on dataLength. The two sizes must agree, or the TransCode
                // write overlaps the size or leaves a gap.
                index += (Int32)this.DataLengthsLength;

                // using small-Endian
                BitConverter.GetBytes(this.TransCode).CopyTo(this.ExchangeStruct, index);
                // TransCode takes two bytes, the same width that ByteToStruct reads back with
                // ToInt16.
                index += 2;

                // Setting the byte structure in the output variable
                if (this.indexCode != null)
                    this.indexCode.CopyTo(this.ExchangeStruct, index);
                // The cursor moves by the declared width even when the field is null, which keeps
                // every later offset fixed. Each array must be no longer than its width, or CopyTo
                // writes into the next field or throws at the end of the buffer.
                index += (Int32)this.IndexCodeLength;
                if (this.exchangeName != null)
                    this.exchangeName.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.ExchangeNameLength;
                if (this.indiceName != null)
                    this.indiceName.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.IndiceNameLength;
                if (this.indiceValue != null)
                    this.indiceValue.CopyTo(this.ExchangeStruct, index);
                // Arrays set through the int properties come from BitConverter.GetBytes and are
                // exactly four bytes, so they fill their slot exactly.
                index += (Int32)this.IndiceValueLength;
                if (this.open != null)
                    this.open.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.OpenLength;
                if (this.high != null)
                    this.high.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.HighLength;
                if (this.low != null)
                    this.low.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.LowLength;
                if (this.close != null)
                    this.close.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.CloseLength;
                if (this.percentChange != null)
                    this.percentChange.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.PercentChangeLength;
                if (this.yearHigh != null)
                    this.yearHigh.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.YearHighLength;
                if (this.yearLow != null)
                    this.yearLow.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.YearLowLength;
                if (this.noOfUpMove != null)
                    this.noOfUpMove.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.NoOfUpMoveLength;
                if (this.noOfDownMove != null)
                    this.noOfDownMove.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.NoOfDownMoveLength;
                if (this.turnOver != null)
                    this.turnOver.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.TurnOverLength;
                if (this.changeInd != null)
                    this.changeInd.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.ChangeIndLength;
                if (this.lTDate != null)
                    this.lTDate.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.LTDateLength;
                // Reserved bytes from the base class come last, in a slot of ReservedLength bytes.
                if (this.reserved != null)
                    this.reserved.CopyTo(this.ExchangeStruct, index);

                index += (Int32)this.ReservedLength;

                // Output is assigned only after every copy succeeds. On an exception the caller
                // gets null, while ExchangeStruct may still hold a partly filled array.
                output = this.ExchangeStruct;
            }
            catch (Exception ex)
            {
                // The exception is reported through GeneralEvents and is not rethrown.
                GeneralEvents.Reference.RaiseOnException(this, ex);
            }

            return output;
        }

        /// <summary>
        /// Fills in the details about this IndiceResponse from the given byte array.
        /// </summary>
        /// <param name="ByteStructure">The byte array which has the details about this IndiceResponse structure.</param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                Int32 index = 0;

                // Converting from ByteArray to Class Variables
                this.dataLength = BitConverter.ToInt32(ByteStructure, index);
                // Fields are read in exactly the order StructToByte writes them. Each step moves
                // the cursor by the same width that encoding used for that field.
                index += (Int32)this.DataLengthsLength;

                // TransCode is two bytes, read as Int16.
                this.TransCode = BitConverter.ToInt16(ByteStructure, index);
                index += 2;


                // Each text field is taken at the cursor with its declared width. A sender using
                // other widths misaligns every field that follows.
                this.indexCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.IndexCodeLength);
                index += (Int32)this.IndexCodeLength;

                this.exchangeName = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.ExchangeNameLength);
                index += (Int32)this.ExchangeNameLength;

                this.indiceName = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.IndiceNameLength);
                index += (Int32)this.IndiceNameLength;

                // Numeric fields are taken as four-byte slices, which the int getters later
                // convert with BitConverter.
                this.indiceValue = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.IndiceValueLength);
                index += (Int32)this.IndiceValueLength;

                this.open = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.OpenLength);
                index += (Int32)this.OpenLength;

                this.high = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.HighLength);
                index += (Int32)this.HighLength;

                this.low = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.LowLength);
                index += (Int32)this.LowLength;

                this.close = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.CloseLength);
                index += (Int32)this.CloseLength;

                this.percentChange = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.PercentChangeLength);
                index += (Int32)this.PercentChangeLength;

                this.yearHigh = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.YearHighLength);
                index += (Int32)this.YearHighLength;

                this.yearLow = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.YearLowLength);
                index += (Int32)this.YearLowLength;

                this.noOfUpMove = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.NoOfUpMoveLength);
                index += (Int32)this.NoOfUpMoveLength;

                this.noOfDownMove = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.NoOfDownMoveLength);
                index += (Int32)this.NoOfDownMoveLength;

                this.turnOver = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.TurnOverLength);
                index += (Int32)this.TurnOverLength;

                this.changeInd = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.ChangeIndLength);
                index += (Int32)this.ChangeIndLength;

                this.lTDate = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.LTDateLength);
                index += (Int32)this.LTDateLength;

                // Reserved closes the layout, so no cursor step follows it.
                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.ReservedLength);
            }
            catch (Exception ex)
            {
                // On failure, fields read before the error keep their new values and later ones
                // keep their old values. The exception goes to GeneralEvents and the method
                // returns normally.
                GeneralEvents.Reference.RaiseOnException(this, ex);
            }
        }

        /// <summary>
        /// Gets the details about this IndiceResponse. This method is to be used for logging purpose only.
        /// </summary>
        /// <returns>The details about this IndiceResponse structure.</returns>
        public override string GetStructInfo()
        {
            StringBuilder structInfo = new StringBuilder();
            // Labels are joined with no separators, so the result is one run of text ending in a
            // newline.
            structInfo.Append("DataLength : " + this.dataLength.ToString());
            structInfo.Append("TransactionCode : " + this.TransCode);
            // There is no catch here, so a null indiceName makes the getter throw straight to the
            // caller.
            structInfo.Append("IndiceName : " + this.IndiceName.ToString());

            structInfo.Append(Environment.NewLine);

            return structInfo.ToString();
        }

        /// <summary>
        /// Returns the string representation of this Index Response structure.
        /// </summary>
        /// <returns>The string representation of this Index Response structure</returns>
        public override string ToString()
        {
            StringBuilder structInfo;
            try
            {
                structInfo = new StringBuilder();
                structInfo.Append("DataLength : " + this.dataLength.ToString());
                structInfo.Append("TransactionCode : " + this.TransCode);
                structInfo.Append("IndexCode : " + this.IndexCode.ToString());
                structInfo.Append("ExchangeName : " + this.ExchangeName);
                structInfo.Append("IndiceName : " + this.IndiceName);
                // Numeric fields are read straight from the raw arrays. A null array throws, and
                // the catch below turns that into a null result.
                structInfo.Append("Indice : " + BitConverter.ToInt32(indiceValue, 0));
                structInfo.Append("Open : " + BitConverter.ToInt32(open, 0));
                structInfo.Append("High : " + BitConverter.ToInt32(high, 0));
                structInfo.Append("Low : " + BitConverter.ToInt32(low, 0));
                structInfo.Append("Close : " + BitConverter.ToInt32(close, 0));
                structInfo.Append("PercentChange : " + BitConverter.ToInt32(percentChange, 0));
                structInfo.Append("YearHigh : " + BitConverter.ToInt32(yearHigh, 0));
                structInfo.Append("YearLow : " + BitConverter.ToInt32(yearLow, 0));
                structInfo.Append("NoOfUpMove : " + BitConverter.ToInt32(noOfUpMove, 0));
                structInfo.Append("NoOfDownMove : " + BitConverter.ToInt32(noOfDownMove, 0));
                structInfo.Append("TurnOver : " + BitConverter.ToInt32(turnOver, 0));
                structInfo.Append("ChangeInd : " + this.ChangeInd);
                structInfo.Append("LTDate : ");

                // LTDate is appended only when its bytes exist. An undecoded date therefore leaves
                // the label empty instead of ending the method through the catch.
                if (this.lTDate != null)
                    structInfo.Append(this.LTDate);
                structInfo.Append("DTDate : ");
                structInfo.Append(Environment.NewLine);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(this, ex);
                // Returns null instead of a partial string when any field cannot be formatted.
                return null;
            }
            return structInfo.ToString();
        }
        # endregion
    }
    #endregion
}
