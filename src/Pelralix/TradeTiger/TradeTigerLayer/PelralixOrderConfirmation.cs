/*
 * Models an order confirmation record as five fixed-width ASCII fields and converts it between
 * strings, byte arrays and a flat buffer. The constructor fixes each field width and the starting
 * data length. The string properties pad or truncate through ToFixedBytes when set, and trim
 * trailing NUL bytes when read. StructToByte writes a length prefix, then TransCode, then the five
 * fields in order. ByteToStruct reads the same five fields from offset zero and then an eight-byte
 * request id. GetStructInfo and ToString build text dumps that skip any field still null.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    
    public class PelralixOrderConfirmation : BaseStructure
	{
		/// <summary>
		/// Each field array is null until its setter or ByteToStruct assigns it; once assigned, its
		/// length equals the matching width property.
		/// </summary>
		private byte[] orderID;
		private short orderIDLength;
		private byte[] rmsCode;
		private short rmsCodeLength;
		private byte[] serverTime;
		private short serverTimeLength;
		private byte[] status;
		private short statusLength;
		private byte[] errorMessage;
		private short errorMessageLength;
		
		public PelralixOrderConfirmation() 
		{
			// The widths must be set before any setter or ByteToStruct runs, because both size
			// their arrays from them; 200 + 15 + 15 + 22 + 50 gives a starting dataLength of 302.
			OrderIDLength = 200;
			RMSCodeLength = 15;
			ServerTimeLength = 15;
			StatusLength = 22;
			ErrorMessageLength = 50;
			
			dataLength = (short)(OrderIDLength + RMSCodeLength + ServerTimeLength + StatusLength + ErrorMessageLength);
		}
		
		/// <summary>
		/// Chaining to the parameterless constructor sets the widths first, so parsing uses the
		/// right offsets.
		/// </summary>
		public PelralixOrderConfirmation(byte[] data):this()
		{
			ByteToStruct(data);
		}
		
		public string OrderID 
		{
			get
			{
				// Reading a field that was never set throws, because GetString rejects a null
				// array; the padding NULs are trimmed, so "ABC" stored in 200 bytes reads back as
				// "ABC".
				return Encoding.ASCII.GetString(orderID).TrimEnd('\0');
			}
			
			set
			{
				// A null value throws at ToString before ToFixedBytes is reached; a string longer
				// than 200 characters is cut to 200 bytes.
				orderID = ToFixedBytes(value.ToString(), OrderIDLength);
			}
			
		}
		
		public short OrderIDLength
		{
			get
			{
				return orderIDLength;
			}
			private set
			{
				orderIDLength = value;
			}
		}
		
		public string RMSCode 
		{
			get
			{
				return Encoding.ASCII.GetString(rmsCode).TrimEnd('\0');
			}
			
			set
			{
				rmsCode = ToFixedBytes(value.ToString(), RMSCodeLength);
			}
			
		}
		
		public short RMSCodeLength
		{
			get
			{
				return rmsCodeLength;
			}
			private set
			{
				rmsCodeLength = value;
			}
		}
		
		public string ServerTime 
		{
			get
			{
				return Encoding.ASCII.GetString(serverTime).TrimEnd('\0');
			}
			
			set
			{
				serverTime = ToFixedBytes(value.ToString(), ServerTimeLength);
			}
			
		}
		
		public short ServerTimeLength
		{
			get
			{
				return serverTimeLength;
			}
			private set
			{
				serverTimeLength = value;
			}
		}
		
		public string Status 
		{
			get
			{
				return Encoding.ASCII.GetString(status).TrimEnd('\0');
			}
			
			set
			{
				status = ToFixedBytes(value.ToString(), StatusLength);
			}
			
		}
		
		public short StatusLength
		{
			get
			{
				return statusLength;
			}
			private set
			{
				statusLength = value;
			}
		}
		
		public string ErrorMessage 
		{
			get
			{
				return Encoding.ASCII.GetString(errorMessage).TrimEnd('\0');
			}
			
			set
			{
				errorMessage = ToFixedBytes(value.ToString(), ErrorMessageLength);
			}
			
		}
		
		public short ErrorMessageLength
		{
			get
			{
				return errorMessageLength;
			}
			private set
			{
				errorMessageLength = value;
			}
		}
		
		
		public override byte[] StructToByte() 
		{
			
			int offset = 0;
			// With the widths set above this is DataLengthsLength + 2 + 2 + 302; the extra short is
			// counted but never written, so the last two bytes stay zero.
			int length = DataLengthsLength + sizeof(short) + sizeof(short) + ErrorMessageLength + OrderIDLength + RMSCodeLength + ServerTimeLength + StatusLength;
			
			// dataLength is replaced by the full buffer size; Convert.ToInt16 throws
			// OverflowException if the widths ever push it above 32767.
			dataLength = Convert.ToInt16(length.ToString());
			
			ExchangeStruct = new byte[length];
			// Only the first DataLengthsLength bytes of the four-byte int length are copied, so
			// DataLengthsLength must not exceed four.
			Array.Copy(BitConverter.GetBytes(length), 0, ExchangeStruct, offset, DataLengthsLength);
			offset += DataLengthsLength;
			// Copies the first two bytes of TransCode's value in the machine's byte order.
			Array.Copy(BitConverter.GetBytes(TransCode), 0, ExchangeStruct, offset, sizeof(short));
			offset += sizeof(short);
			// These copies throw if the field was never set; only serverTime may stay null, and
			// then its 15 bytes are left zero.
			Array.Copy(orderID, 0, ExchangeStruct, offset, OrderIDLength);
			offset += OrderIDLength;
			Array.Copy(rmsCode, 0, ExchangeStruct, offset, RMSCodeLength);
			offset += RMSCodeLength;
			if (serverTime != null)
				Array.Copy(serverTime, 0, ExchangeStruct, offset, ServerTimeLength);
			offset += ServerTimeLength;
			Array.Copy(status, 0, ExchangeStruct, offset, StatusLength);
			offset += StatusLength;
			Array.Copy(errorMessage, 0, ExchangeStruct, offset, ErrorMessageLength);
			offset += ErrorMessageLength;
			return ExchangeStruct;
		}
		
		public override void ByteToStruct(byte[] ByteStructure) 
		{
			
			// The input must begin at the order ID itself, not at the length and TransCode prefix
			// that StructToByte writes.
			int offset = 0;
			
			orderID = ReadBytes(ByteStructure, offset, OrderIDLength); 
			offset += OrderIDLength;
			rmsCode = ReadBytes(ByteStructure, offset, RMSCodeLength); 
			offset += RMSCodeLength;
			serverTime = ReadBytes(ByteStructure, offset, ServerTimeLength); 
			offset += ServerTimeLength;
			status = ReadBytes(ByteStructure, offset, StatusLength); 
			offset += StatusLength;
			errorMessage = ReadBytes(ByteStructure, offset, ErrorMessageLength); 
			offset += ErrorMessageLength;
			// With these widths the request id takes bytes 302 to 309, so the source needs at
			// least 310 bytes or Array.Copy throws.
			requestId = ReadBytes(ByteStructure, offset, sizeof(Double));
		}
	
		public override string GetStructInfo ()
		{
			
			// Each getter is guarded by a null check because reading an unset field throws.
			StringBuilder returnString = new StringBuilder();
			returnString.Append("[95]DLEN: ");
			returnString.Append(dataLength);
			returnString.Append("[122]TC: ");
			returnString.Append(TransCode);
			returnString.Append("[149]Order ID[Length: ");
			if (rmsCode != null)
				returnString.Append(RMSCode);
			returnString.Append("][174]Request Id: ");
			returnString.Append("[193]Order ID: ");
			if (requestId != null)
				returnString.Append(RequestId);
			returnString.Append("[16082]RMSCode: ");
			if (orderID != null)
				returnString.Append(OrderID);
			returnString.Append("[16127]ServerTime: ");
			if (errorMessage!=null)
				returnString.Append(ErrorMessage);
			return returnString.ToString();
		}
		
		public override string ToString () 
		{
			
			// Shows each of the five fields and reserved from the base type, and leaves out the
			// value of any that is still null.
			StringBuilder returnString = new StringBuilder();
			returnString.Append("[95]DLEN: " + dataLength.ToString());
			returnString.Append("[122]TC: ");
			returnString.Append(TransCode);
			returnString.Append("[16154]Order ID: ");
			if (orderID != null)
				returnString.Append(OrderID);
			returnString.Append("[887]RMSCode: ");
			if (rmsCode != null)
				returnString.Append(RMSCode);
			returnString.Append("[16177]ServerTime: ");
			if (serverTime != null)
				returnString.Append(ServerTime);
			returnString.Append("[16206]Status: ");
			if (status != null)
				returnString.Append(Status);
			returnString.Append("[16227]Error Message: ");
			if (errorMessage != null)
				returnString.Append(ErrorMessage);
			returnString.Append("[373]reserved: ");
			if (reserved != null)
				returnString.Append(Reserved);
			returnString.Append("[251]RequestID: ");
			return returnString.ToString();
		}

		/// <summary>
		/// Returns a new array, so later changes to the source buffer do not reach the parsed
		/// fields.
		/// </summary>
		private static byte[] ReadBytes(byte[] source, int offset, int length)
		{
			byte[] result = new byte[length];
			Array.Copy(source, offset, result, 0, length);
			return result;
		}

		/// <summary>
		/// Always returns exactly length bytes: "ABC" with length 15 gives three letters and twelve
		/// zero bytes, a longer string is truncated, and characters outside ASCII become '?'.
		/// </summary>
		private static byte[] ToFixedBytes(string value, int length)
		{
			byte[] result = new byte[length];
			if (value != null)
			{
				byte[] bytes = Encoding.ASCII.GetBytes(value);
				Array.Copy(bytes, result, Math.Min(bytes.Length, length));
			}
			return result;
		}
	}
}
