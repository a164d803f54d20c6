using Microsoft.Win32;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    # region OrderConfirmationItem
    /// <summary>
    /// OrderConfirmationItem structure.
    /// </summary>
    public class OrderConfirmationItem : BaseStructure
    {
        public static readonly short BlkOrderConfirmLength;

        # region Members and Properties

        private short statusCodeLength = 0;           
        private byte[] statusCode;         
        private short messageLength = 0;            
        private byte[] message;       
        private short pelralixOrderIDLength = 0;
        private byte[] pelralixOrderID;       
        private short coverOrderIDLength = 0;
        private byte[] coverOrderID;     
        private short orderDateTimeLength = 0;
        /// <summary>
        /// The exchange date-time is sized by orderDateTimeLength, since it has no length field of
        /// its own.
        /// </summary>
        private byte[] exchangeDateTime;
        private short rMSCodeLength = 0;
        private byte[] rMSCode;

        /// <summary>
        /// Gets or sets the Status Code length
        /// </summary>
        public short StatusCodeLength
        {
            get { return statusCodeLength; }
            set { statusCodeLength = value; }
        }

        /// <summary>
        /// Gets or sets the Status Code
        /// </summary>
        public string StatusCode
        {
            // The getter throws while the array is null. Trim strips the NUL padding.
            get { return Encoding.ASCII.GetString(statusCode).Trim('\0'); }
            // Set StatusCodeLength before the value, because the text is encoded to that many
            // bytes.
            set
            {
                //args -- string, number of bytes of input to allocate as output bytes
                statusCode = APIConstants.GetPreciseArrayForString(value, StatusCodeLength);
            }
        }

        /// <summary>
        /// Gets or sets the Message length
        /// </summary>
        public short MessageLength
        {
            get { return messageLength; }
            set { messageLength = value; }
        }

        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message
        {
            get { return Encoding.ASCII.GetString(message).Trim('\0'); }
            set
            {
                message = APIConstants.GetPreciseArrayForString(value, MessageLength);
            }
        }

        /// <summary>
        /// Gets or sets the PelralixOrderID length
        /// </summary>
        public short PelralixOrderIDLength
        {
            get { return pelralixOrderIDLength; }
            set { pelralixOrderIDLength = value; }
        }

        /// <summary>
        /// Gets or sets the PelralixOrderID
        /// </summary>
        public string PelralixOrderID
        {
            get { return Encoding.ASCII.GetString(pelralixOrderID).Trim('\0'); }
            set
            {
                // args -- string, number of bytes of input to allocate as output bytes
                pelralixOrderID = APIConstants.GetPreciseArrayForString(value, PelralixOrderIDLength);
            }
        }

        /// <summary>
        /// Gets or sets the CoverOrderID length
        /// </summary>
        public short CoverOrderIDLength
        {
            get { return coverOrderIDLength; }
            set { coverOrderIDLength = value; }
        }

        /// <summary>
        /// Gets or sets the CoverOrderID
        /// </summary>
        public string CoverOrderID
        {
            get { return Encoding.ASCII.GetString(coverOrderID).Trim('\0'); }
            set
            {
                coverOrderID = APIConstants.GetPreciseArrayForString(value, CoverOrderIDLength);
            }
        }

        /// <summary>
        /// Gets or sets the OrderDateTime length
        /// </summary>
        public short OrderDateTimeLength
        {
            get { return orderDateTimeLength; }
            set { orderDateTimeLength = value; }
        }

        /// <summary>
        /// Gets or sets the ExchangeDateTime
        /// </summary>
        public string ExchangeDateTime
        {
            get { return Encoding.ASCII.GetString(exchangeDateTime).Trim('\0'); }
            set
            {
                // args -- string, number of bytes of input to allocate as output bytes
                exchangeDateTime = APIConstants.GetPreciseArrayForString(value, OrderDateTimeLength);
            }
        }

        /// <summary>
        /// Gets or sets the RMSCode length
        /// </summary>
        public short RMSCodeLength
        {
            get { return rMSCodeLength; }
            set { rMSCodeLength = value; }
        }

        /// <summary>
        /// Gets or sets the RMSCode
        /// </summary>
        public string RMSCode
        {
            get { return Encoding.ASCII.GetString(rMSCode).Trim('\0'); }
            set
            {
                // args -- string, number of bytes of input to allocate as output bytes
                rMSCode = APIConstants.GetPreciseArrayForString(value, RMSCodeLength);
            }
        }

        # endregion

        # region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public OrderConfirmationItem()
        {
            // These default slot sizes fix the wire layout and must match the sender's.
            this.StatusCodeLength = 25;
            this.MessageLength = 250;
            this.PelralixOrderIDLength = 25;
            this.CoverOrderIDLength = 15;
            this.OrderDateTimeLength = 20;
            this.RMSCodeLength = 20;
        }

        /// <summary>
        /// Constructor with a byte array for filling in the details about this OrderConfirmationItem structure.
        /// </summary>
        /// <param name="data">The byte array with which to fill in the details about this OrderConfirmationItem structure.</param>
        public OrderConfirmationItem(byte[] data) : this()
        {
            // this() runs first so the slot lengths exist before the buffer is sliced.
            this.ByteToStruct(data);
        }

        # endregion

        #region Public Methods 

        /// <summary>
        /// Returns this OrderConfirmationItem structure encoded into a byte array.
        /// </summary>
        /// <returns>The byte array representation of this OrderConfirmationItem structure.</returns>
        public override byte[] StructToByte()
        {
            int index;
            byte[] output = null;
            try
            {
                index = 0;

                // This record has no TransCode. With the defaults it is Length + 25 + 250 + 25 +
                // 20 + 20 + 15 = Length + 355 + ReservedLength, and the sum has to fit a short.
                dataLength = (Int16)((Int32)this.DataLengthsLength + (Int32)this.StatusCodeLength + (Int32)this.MessageLength + 
                    (Int32)this.PelralixOrderIDLength + (Int32)this.OrderDateTimeLength +
                    (Int32)this.RMSCodeLength + (Int32)this.CoverOrderIDLength + (Int32)this.ReservedLength);
                this.ExchangeStruct = new byte[dataLength];

                // Setting the transaction length in the byte structure
                BitConverter.GetBytes(dataLength).CopyTo(this.ExchangeStruct, index);
                // The cursor moves by Length, so Length must match the width of the prefix just
                // written.
                index += (Int32)this.DataLengthsLength;

                // Setting the byte structure in the output variable
                if (this.statusCode != null)
                    this.statusCode.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.StatusCodeLength;
                if (this.message != null)
                    this.message.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.MessageLength;
                if (this.pelralixOrderID != null)
                    this.pelralixOrderID.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.PelralixOrderIDLength;
                // The wire order is status, message, order id, date-time, RMS code, cover order
                // id, reserved. This differs from declaration order, and ByteToStruct must read in
                // this same order.
                if (this.exchangeDateTime != null)
                    this.exchangeDateTime.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.OrderDateTimeLength;
                if (this.rMSCode != null)
                    this.rMSCode.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.RMSCodeLength;
                if (this.coverOrderID != null)
                    this.coverOrderID.CopyTo(this.ExchangeStruct, index);
                index += (Int32)this.CoverOrderIDLength;
                if (this.reserved != null)
                    this.reserved.CopyTo(this.ExchangeStruct, index);

                // On any exception the error is logged and null is returned instead of the buffer.
                output = this.ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(this, ex);
            }

            return output;
        }

        /// <summary>
        /// Fills in the details about this OrderConfirmationItem from the given byte array.
        /// </summary>
        /// <param name="ByteStructure">The byte array which has the details about this OrderConfirmationItem structure.</param>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            // Failures are logged and swallowed, so fields read before the error keep their new
            // values.
            try
            {
                Int32 index = 0;

                // Converting from ByteArray to Class Variables
                dataLength = BitConverter.ToInt32(ByteStructure, index);
                index += (Int32)this.DataLengthsLength;

                this.statusCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.StatusCodeLength);
                index += (Int32)this.StatusCodeLength;

                this.message = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.MessageLength);
                index += (Int32)this.MessageLength;

                this.pelralixOrderID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.PelralixOrderIDLength);
                index += (Int32)this.PelralixOrderIDLength;

                this.exchangeDateTime = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.OrderDateTimeLength);
                index += (Int32)this.OrderDateTimeLength;

                this.rMSCode = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.RMSCodeLength);
                index += (Int32)this.RMSCodeLength;

                this.coverOrderID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.CoverOrderIDLength);
                index += (Int32)this.CoverOrderIDLength;

                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(this, ex);
            }
        }
        /// <summary>
        /// Returns the string representation of this OrderConfirmationItem structure.
        /// </summary>
        /// <returns>The string representation of this OrderConfirmationItem structure</returns>
        public override string ToString()
        {
            // Every field is null-checked here, so a partly filled item still prints.
            StringBuilder structInfo = new StringBuilder();
            structInfo.Append("DataLength : " + dataLength).Append("StatusCode : ");
            if (this.statusCode != null)
                structInfo.Append(this.StatusCode);
            structInfo.Append("Message : ");
            if (this.message != null)
                structInfo.Append(this.Message);
            structInfo.Append("PelralixOrderID : ");
            if (this.pelralixOrderID != null)
                structInfo.Append(this.PelralixOrderID);
            structInfo.Append("ExchDateTime : ");
            if (this.exchangeDateTime != null)
                structInfo.Append(this.ExchangeDateTime);
            structInfo.Append("RMSCode : ");
            if (this.rMSCode != null)
                structInfo.Append(this.RMSCode);
            structInfo.Append("CoverOrderID : ");
            if (this.coverOrderID != null)
                structInfo.Append(this.CoverOrderID);
            structInfo.Append("Reserved : ");
            if (this.reserved != null)
                structInfo.Append(this.Reserved);

            structInfo.Append(Environment.NewLine);

            return structInfo.ToString();
        }

        /// <summary>
        /// Gets the details about this OrderConfirmationItem. This method is to be used for logging purpose only.
        /// </summary>
        /// <returns>The details about this OrderConfirmationItem structure.</returns>
        public override string GetStructInfo()
        {
            // This short form for logs holds only the length, status code and RMS code.
            StringBuilder structInfo = new StringBuilder();
            structInfo.Append("DataLength : ").Append(dataLength).Append("StatusCode : ");
            if (this.statusCode != null)
                structInfo.Append(this.StatusCode);
            structInfo.Append("RMSCode : ");
            if (this.rMSCode != null)
                structInfo.Append(this.RMSCode);

            structInfo.Append(Environment.NewLine);

            return structInfo.ToString();
        }
        #endregion
    }
    #endregion
}
