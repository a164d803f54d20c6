using Microsoft.Win32;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Preference;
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
                statusCode = EncodingHelper.GetBytes(value, StatusCodeLength);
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
                message = EncodingHelper.GetBytes(value, MessageLength);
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
                pelralixOrderID = EncodingHelper.GetBytes(value, PelralixOrderIDLength);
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
                coverOrderID = EncodingHelper.GetBytes(value, CoverOrderIDLength);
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
                exchangeDateTime = EncodingHelper.GetBytes(value, OrderDateTimeLength);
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
                rMSCode = EncodingHelper.GetBytes(value, RMSCodeLength);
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
                dataLength = (Int16)((Int32)this.Length + (Int32)this.StatusCodeLength + (Int32)this.MessageLength + 
                    (Int32)this.PelralixOrderIDLength + (Int32)this.OrderDateTimeLength +
                    (Int32)this.RMSCodeLength + (Int32)this.CoverOrderIDLength + (Int32)this.ReservedLength);
                this.ExchangeStruct = new byte[dataLength];

                // Setting the transaction length in the byte structure
                BitConverter.GetBytes(dataLength).CopyTo(this.ExchangeStruct, index);
                // The cursor moves by Length, so Length must match the width of the prefix just
                // written.
                index += (Int32)this.Length;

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
                GeneralEvents.LogToFileXT(this, EventLogLevel.EXCEPTION, EventLogType.TraceError, LogStringsXT.Line40 + ex.Message + LogStringsXT.cSLASH + ex.StackTrace);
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
                index += (Int32)this.Length;

                this.statusCode = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.StatusCodeLength);
                index += (Int32)this.StatusCodeLength;

                this.message = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.MessageLength);
                index += (Int32)this.MessageLength;

                this.pelralixOrderID = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.PelralixOrderIDLength);
                index += (Int32)this.PelralixOrderIDLength;

                this.exchangeDateTime = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.OrderDateTimeLength);
                index += (Int32)this.OrderDateTimeLength;

                this.rMSCode = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.RMSCodeLength);
                index += (Int32)this.RMSCodeLength;

                this.coverOrderID = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.CoverOrderIDLength);
                index += (Int32)this.CoverOrderIDLength;

                this.reserved = IndicesProcessing.GetStructNameBytes(ByteStructure, index, this.ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.LogToFileXT(this, EventLogLevel.EXCEPTION, EventLogType.TraceError, LogStringsXT.Line41 + StringHelper.GetExceptionDetails(ex));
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
            structInfo.Append(LogStrings.LogDataLength + dataLength).Append(LogStrings.LogStatusCode);
            if (this.statusCode != null)
                structInfo.Append(this.StatusCode);
            structInfo.Append(LogStrings.LogMessage);
            if (this.message != null)
                structInfo.Append(this.Message);
            structInfo.Append(LogStrings.LogPelralixOrderID);
            if (this.pelralixOrderID != null)
                structInfo.Append(this.PelralixOrderID);
            structInfo.Append(LogStrings.LogExchDateTime);
            if (this.exchangeDateTime != null)
                structInfo.Append(this.ExchangeDateTime);
            structInfo.Append(LogStrings.LogRMSCode);
            if (this.rMSCode != null)
                structInfo.Append(this.RMSCode);
            structInfo.Append(LogStrings.LogCoverOrderID);
            if (this.coverOrderID != null)
                structInfo.Append(this.CoverOrderID);
            structInfo.Append(LogStrings.LogReserved);
            if (this.reserved != null)
                structInfo.Append(this.Reserved);

            structInfo.Append(LogStrings.cNEG_LINE);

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
            structInfo.Append(LogStrings.LogDataLength).Append(dataLength).Append(LogStrings.LogStatusCode);
            if (this.statusCode != null)
                structInfo.Append(this.StatusCode);
            structInfo.Append(LogStrings.LogRMSCode);
            if (this.rMSCode != null)
                structInfo.Append(this.RMSCode);

            structInfo.Append(LogStrings.cNEG_LINE);

            return structInfo.ToString();
        }
        #endregion
    }
    #endregion
}
