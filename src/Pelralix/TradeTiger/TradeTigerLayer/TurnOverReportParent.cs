/*
 * Packs a record-list message into bytes and reads it back, on top of BaseStructure. StructToByte
 * and ByteToStruct walk one shared layout: a length header whose width is KJY.A(this), a 2-byte
 * code, a RecordCountLength-byte record count, the record bytes back to back, then the reserved
 * bytes. All records sit in one byte array. TurnOverReportResponseItems cuts that array into
 * TurnOverReport objects on read and joins their serialized forms on write. The record count is
 * kept apart from that array, and ByteToStruct relies on it to know how many record bytes to take.
 */
using System;
using System.IO;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
	public class TurnOverReportParent : BaseStructure
	{
		/// <summary>
		/// Concatenated raw record bytes; null counts as length 0 in every member that reads it.
		/// </summary>
		private byte[] turnOverReportResponse;

		/// <summary>
		/// Raw encoded record count, kept as bytes so StructToByte can place it unchanged; null
		/// until RecordCount is set or ByteToStruct runs.
		/// </summary>
		private byte[] recordCount;

		public TurnOverReportParent()
		{
		}

		public TurnOverReportParent(byte[] data)
		{
			global::A.OIY.A(this, data);
		}

		public TurnOverReport[] TurnOverReportResponseItems
		{
			get
			{
				// The per-record width is read from the start of the record buffer itself. The
				// leading value of the first record must therefore hold the record size. An empty
				// buffer gives no records.
				if (TurnOverReportResponseLength == 0)
				{
					return new TurnOverReport[0];
				}
				int recordSize = global::A.SIY.A(turnOverReportResponse, 0);
				// A buffer shorter than one record gives no items: 30 bytes whose leading value is
				// 40 yields itemCount 0 and an empty array.
				int itemCount = TurnOverReportResponseLength / recordSize;
				TurnOverReport[] items = new TurnOverReport[itemCount];
				for (int index = 0; index < itemCount; index++)
				{
					// Each slice is length divided by itemCount bytes, which equals recordSize
					// when the buffer is an exact multiple; for example, 120 bytes at size 40
					// gives three 40-byte slices.
					byte[] itemBytes = new byte[TurnOverReportResponseLength / itemCount];
					global::A.QIY.A(turnOverReportResponse, index * recordSize, itemBytes, 0, recordSize);
					// New TurnOverReport objects are built on every read, so each access to this
					// property parses the whole buffer again.
					items[index] = global::A.RECB.A(itemBytes);
				}
				return items;
			}
			set
			{
				MemoryStream stream = global::A.XIY.A();
				try
				{
					// Items are serialized and appended in array order, so the buffer keeps the
					// order of the array that was passed in.
					for (int index = 0; index < value.Length; index++)
					{
						byte[] itemBytes = global::A.WIY.A(value[index]);
						global::A.VIY.A(stream, itemBytes, 0, itemBytes.Length);
					}
					// RecordCount is left unchanged here; it has to be set separately for
					// StructToByte to write a count that matches these items.
					turnOverReportResponse = global::A.UIY.A(stream);
				}
				finally
				{
					if (stream != null)
					{
						// This runs even if serializing an item throws. In that case the stream is
						// still released, and the record buffer keeps its previous contents
						// because the assignment above never ran.
						global::A.TIY.A(stream);
					}
				}
			}
		}

		public int TurnOverReportResponseLength
		{
			get
			{
				if (turnOverReportResponse != null)
				{
					return turnOverReportResponse.Length;
				}
				return 0;
			}
		}

		public short RecordCountLength
		{
			get
			{
				// Fixed width; StructToByte and ByteToStruct both move their offset forward by
				// this amount for the count field.
				return 4;
			}
		}

		public int RecordCount
		{
			get
			{
				// A count that was never set reads as zero.
				return recordCount != null ? global::A.SIY.A(recordCount, 0) : 0;
			}
			set
			{
				recordCount = global::A.LJY.A(value);
			}
		}

		public override byte[] StructToByte()
		{
			byte[] result;
			try
			{
				int offset = 0;
				// Total size example: with header width H, 80 record bytes and 10 reserved bytes,
				// dataLength is H + 2 + 80 + 4 + 10, that is H + 96.
				dataLength = global::A.KJY.A(this) + 2 + TurnOverReportResponseLength + RecordCountLength + ReservedLength;
				ExchangeStruct = new byte[dataLength];
				// The header slot is filled with dataLength itself, so the output begins with its
				// own full size.
				global::A.QIY.A(global::A.LJY.A(dataLength), 0, ExchangeStruct, offset, global::A.KJY.A(this));
				offset += global::A.KJY.A(this);
				global::A.QIY.A(global::A.IJY.A(global::A.JJY.A(this)), 0, ExchangeStruct, offset, 2);
				offset += 2;
				// When the count, the record buffer or the reserved block is null, the offset
				// still moves past its slot. That span stays as zero bytes from the new array, so
				// every later field keeps its position.
				if (recordCount != null)
				{
					global::A.QIY.A(recordCount, 0, ExchangeStruct, offset, RecordCountLength);
				}
				offset += RecordCountLength;
				if (turnOverReportResponse != null)
				{
					global::A.QIY.A(turnOverReportResponse, 0, ExchangeStruct, offset, TurnOverReportResponseLength);
				}
				offset += TurnOverReportResponseLength;
				if (reserved != null)
				{
					global::A.QIY.A(reserved, 0, ExchangeStruct, offset, ReservedLength);
				}
				offset += ReservedLength;
				result = ExchangeStruct;
			}
			catch (Exception ex)
			{
				global::A.ZIY.A(Pelralix.TradeTiger.Global.GeneralEvents.Reference, null, global::A.AJY.A(global::A.HIY.A(3732), global::A.CJY.A(ex), global::A.HIY.A(88), global::A.BJY.A(ex)));
				// On failure the error is logged and null is returned instead of an exception
				// being thrown, so callers must check the result.
				return null;
			}
			return result;
		}

		public override void ByteToStruct(byte[] ByteStructure)
		{
			try
			{
				int offset = 0;
				dataLength = global::A.SIY.A(ByteStructure, offset);
				offset += global::A.KJY.A(this);
				global::A.SJY.A(this, global::A.TJY.A(ByteStructure, offset));
				offset += 2;
				recordCount = global::A.QJY.A(ByteStructure, offset, RecordCountLength);
				offset += RecordCountLength;
				TurnOverReport report = global::A.VSBB.A();
				// The record size here comes from a new blank TurnOverReport through RLY.B, not
				// from the incoming bytes as it does in the items getter.
				int recordSize = global::A.RLY.B(report);
				int count = RecordCount;
				// Rejects counts that are negative or that need more bytes than remain. For
				// example, 50 bytes left at a size of 20 allows at most 2 records, so a count of 3
				// throws. With a size of 0, only the sign is checked.
				if (count < 0 || (recordSize > 0 && count > (ByteStructure.Length - offset) / recordSize))
				{
					throw new InvalidDataException();
				}
				turnOverReportResponse = new byte[RecordCount * global::A.RLY.B(report)];
				int index = 0;
				while (index < RecordCount)
				{
					// Records are copied back to back, so record i lands at i times the record
					// size in the new buffer.
					global::A.QIY.A(ByteStructure, offset, turnOverReportResponse, index * global::A.RLY.B(report), global::A.RLY.B(report));
					offset += global::A.RLY.B(report);
					index++;
				}
				// The reserved block is read from the position just after the last record.
				reserved = global::A.QJY.A(ByteStructure, offset, ReservedLength);
				offset += ReservedLength;
			}
			catch (Exception ex)
			{
				// Exceptions are logged and rethrown. Fields read before the failure keep their
				// new values, and later fields keep their old ones.
				global::A.RMY.A(global::A.OJY.A(), global::A.NJY.A(ex));
				throw;
			}
		}

		public override string ToString()
		{
			StringBuilder builder = global::A.YIY.A();
			int length = global::A.RLY.A(this);
			global::A.UJY.A(builder, global::A.JMY.A(global::A.HIY.A(2453), length.ToString()));
			short code = global::A.JJY.A(this);
			global::A.UJY.A(builder, global::A.JMY.A(global::A.HIY.A(2004), code.ToString()));
			int count = RecordCount;
			global::A.UJY.A(builder, global::A.JMY.A(global::A.HIY.A(3216), count.ToString()));
			global::A.UJY.A(builder, global::A.HIY.A(39376));
			// Only the first item's text is added. Each of these property accesses parses the
			// record buffer again.
			if (TurnOverReportResponseItems != null)
			{
				if (TurnOverReportResponseItems.Length != 0)
				{
					global::A.UJY.A(builder, global::A.NJY.A(TurnOverReportResponseItems[0]));
				}
			}
			global::A.UJY.A(builder, global::A.HIY.A(251));
			global::A.UJY.A(builder, global::A.HIY.A(373));
			if (reserved != null)
			{
				global::A.UJY.A(builder, global::A.ZJY.A(this));
			}
			return global::A.NJY.A(builder);
		}

		private int GetItemCount()
		{
			if (TurnOverReportResponseLength == 0)
			{
				return 0;
			}
			// Uses the same rule as the items getter, where the leading value of the buffer is
			// taken as the record size.
			return TurnOverReportResponseLength / global::A.SIY.A(turnOverReportResponse, 0);
		}

		public override string GetStructInfo()
		{
			StringBuilder builder = global::A.YIY.A();
			int value = global::A.RLY.A(this);
			global::A.UJY.A(builder, global::A.JMY.A(global::A.HIY.A(3056), value.ToString()));
			short code = global::A.JJY.A(this);
			global::A.UJY.A(builder, global::A.JMY.A(global::A.HIY.A(3081), code.ToString()));
			global::A.UJY.A(builder, global::A.HIY.A(149));
			// Reports the count worked out from the record buffer rather than the stored
			// RecordCount, so it follows the buffer even when RecordCount was never set.
			value = GetItemCount();
			global::A.UJY.A(builder, global::A.JMY.A(global::A.HIY.A(3106), value.ToString()));
			global::A.UJY.A(builder, global::A.HIY.A(193));
			return global::A.NJY.A(builder);
		}
	}
}
