/*
 * Carries a list of order detail records in one message: a length prefix, a two-byte TransCode, a
 * four-byte record count, the records back to back, and then the reserved block. ByteToStruct
 * copies the records into one raw buffer whose size comes from the count. The
 * CashOrderDetailsReportResponseItems getter splits that buffer into CashOrderDetailsReport
 * objects. StructToByte writes the buffer back unchanged. Failures in either method are passed to
 * the global event object instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.PridaNia.BelriNo
{
	public class CashOrderDetailsRptParent : BaseStructure
	{
		public CashOrderDetailsRptParent()
		{
		}

		public CashOrderDetailsRptParent(byte[] data)
		{
			this.ByteToStruct(data);
		}

		public CashOrderDetailsReport[] CashOrderDetailsReportResponseItems
		{
			get
			{
				// The first record's length prefix is used as the size of every record. For
				// example, 3 records of L bytes give 3L/L = 3 items. No data gives no items.
				if (this.CashOrderDetailsReportResponseLength == 0)
				{
					return new CashOrderDetailsReport[0];
				}
				int value = BitConverter.ToInt32(this.responseData, 0);
				int num = this.CashOrderDetailsReportResponseLength / value;
				CashOrderDetailsReport[] array = new CashOrderDetailsReport[num];
				for (int i = 0; i < num; i++)
				{
					// The buffer holds total/num bytes, which equals the prefix value when all
					// records are the same size. For example, 1,200 bytes with a prefix of 400
					// gives three 400-byte buffers copied from offsets 0, 400 and 800.
					byte[] array2 = new byte[this.CashOrderDetailsReportResponseLength / num];
					Array.Copy(this.responseData, i * value, array2, 0, value);
					array[i] = new CashOrderDetailsReport(array2);
				}
				return array;
			}
			set
			{
				// Records are joined in array order with no separator. RecordCount is not updated
				// here, so callers must set it to match before serializing.
				MemoryStream memoryStream = new MemoryStream();
				try
				{
					for (int i = 0; i < value.Length; i++)
					{
						byte[] array = value[i].StructToByte();
						memoryStream.Write(array, 0, array.Length);
					}
					this.responseData = memoryStream.ToArray();
				}
				finally
				{
					if (memoryStream != null)
					{
						memoryStream.Dispose();
					}
				}
			}
		}

		public int CashOrderDetailsReportResponseLength
		{
			get
			{
				byte[] array = this.responseData;
				if (array == null)
				{
					return 0;
				}
				return array.Length;
			}
		}

		public short RecordCountLength
		{
			get
			{
				return 4;
			}
		}

		public int RecordCount
		{
			get
			{
				return this.recordCount != null ? BitConverter.ToInt32(this.recordCount, 0) : 0;
			}
			set
			{
				this.recordCount = BitConverter.GetBytes(value);
			}
		}

		public override byte[] StructToByte()
		{
			try
			{
				int num = 0;
				// Worked size: three records of R bytes give DataLengthsLength + 2 + 3R + 4 +
				// ReservedLength.
				this.dataLength = this.DataLengthsLength + 2 + this.CashOrderDetailsReportResponseLength + this.RecordCountLength + this.ReservedLength;
				this.ExchangeStruct = new byte[this.dataLength];
				Array.Copy(BitConverter.GetBytes(this.dataLength), 0, this.ExchangeStruct, num, this.DataLengthsLength);
				num += this.DataLengthsLength;
				Array.Copy(BitConverter.GetBytes(this.TransCode), 0, this.ExchangeStruct, num, 2);
				num += 2;
				// If the count was never set, its four bytes stay zero.
				if (this.recordCount != null)
				{
					Array.Copy(this.recordCount, 0, this.ExchangeStruct, num, this.RecordCountLength);
				}
				num += this.RecordCountLength;
				// With no records assigned the record block is left empty.
				if (this.responseData != null)
				{
					Array.Copy(this.responseData, 0, this.ExchangeStruct, num, this.CashOrderDetailsReportResponseLength);
				}
				num += this.CashOrderDetailsReportResponseLength;
				if (this.reserved != null)
				{
					Array.Copy(this.reserved, 0, this.ExchangeStruct, num, this.ReservedLength);
				}
				num += this.ReservedLength;
				return this.ExchangeStruct;
			}
			catch (Exception ex)
			{
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseOnLogger(null, "SubscribeTouchline StructTo Byte()\n Exception at : " + ex.StackTrace + "\n Exception info : " + ex.Message);
			}
			// Reached only after an exception has been logged, so the caller gets null instead of
			// a byte array.
			return null;
		}

		public override void ByteToStruct(byte[] ByteStructure)
		{
			try
			{
				int num = 0;
				this.dataLength = BitConverter.ToInt32(ByteStructure, num);
				num += this.DataLengthsLength;
				this.TransCode = BitConverter.ToInt16(ByteStructure, num);
				num += 2;
				this.recordCount = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.RecordCountLength);
				num += this.RecordCountLength;
				// A fresh instance supplies the record size from the default text lengths; the
				// incoming records' own prefixes are not checked.
				CashOrderDetailsReport cashOrderDetailsReport = new CashOrderDetailsReport();
				// Casting to long stops a large count times the record size from overflowing
				// before the comparison. A negative or oversized count throws, and the catch below
				// routes it to RaiseOnException.
				if (this.RecordCount < 0 || (long)this.RecordCount * cashOrderDetailsReport.DataLength > ByteStructure.Length - num)
				{
					throw new ArgumentException("Record count does not match the message length.", "ByteStructure");
				}
				this.responseData = new byte[this.RecordCount * cashOrderDetailsReport.DataLength];
				int num2 = 0;
				while (num2 < this.RecordCount)
				{
					Array.Copy(ByteStructure, num, this.responseData, num2 * cashOrderDetailsReport.DataLength, cashOrderDetailsReport.DataLength);
					num += cashOrderDetailsReport.DataLength;
					num2++;
				}
				this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, num, this.ReservedLength);
				num += this.ReservedLength;
			}
			catch (Exception ex)
			{
				// After a failure, fields assigned before the failing step, such as dataLength,
				// TransCode and recordCount, keep their new values, while later ones such as
				// responseData keep their old ones.
				Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), ex);
			}
		}

		/// <summary>
		/// Uses the same sizing rule as the item getter. No data gives zero.
		/// </summary>
		private int CalculateItemCount()
		{
			if (this.CashOrderDetailsReportResponseLength == 0)
			{
				return 0;
			}
			return this.CashOrderDetailsReportResponseLength / BitConverter.ToInt32(this.responseData, 0);
		}

		public override string ToString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(base.ToString());
			stringBuilder.Append("Header:2" + this.DataLength.ToString());
			stringBuilder.Append("Header:114" + this.TransCode.ToString());
			stringBuilder.Append("Header:115");
			// Every access to CashOrderDetailsReportResponseItems parses the whole buffer again
			// and builds a new array, including each check inside this loop.
			if (this.responseData != null && this.responseData.Length != 0 && this.CashOrderDetailsReportResponseItems.Length != 0)
			{
				for (int i = 0; i < this.CashOrderDetailsReportResponseItems.Length; i++)
				{
					stringBuilder.Append(this.CashOrderDetailsReportResponseItems[i].ToString());
					// The separator goes between items only, never after the last one.
					if (((IEnumerable<CashOrderDetailsReport>)this.CashOrderDetailsReportResponseItems).Count() - 1 != i)
					{
						stringBuilder.Append("Header:116");
					}
				}
			}
			stringBuilder.Append("Header:50");
			stringBuilder.Append("Header:49");
			if (this.reserved != null)
			{
				stringBuilder.Append(this.Reserved);
			}
			return stringBuilder.ToString();
		}

		public override string GetStructInfo()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append("Header:51" + this.DataLength.ToString());
			stringBuilder.Append("Header:52" + this.TransCode.ToString());
			stringBuilder.Append("Header:53");
			// This count comes from the buffer and not from RecordCount, so the two can differ
			// when the count was set separately.
			stringBuilder.Append("Header:54" + this.CalculateItemCount().ToString());
			stringBuilder.Append("Header:55");
			return stringBuilder.ToString();
		}

		private byte[] responseData;

		private byte[] recordCount;
	}
}
