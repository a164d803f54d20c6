/*
 * Represents a bracket-order request that converts to and from a flat byte buffer. The field order
 * is a length prefix, a 2-byte transaction code, the request id, the order count, the exchange,
 * the order type, the packed order items and the reserved bytes. The request id and exchange
 * widths are fixed at 10 here, and the other widths come from OrderRequest. BktOrderItems converts
 * between the packed item bytes and BktOrderItem objects and treats the first Int32 of the item
 * bytes as one item's size. StructToByte fills ExchangeStruct, and ByteToStruct reads the fields
 * back in the same order.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
	public class BktOrderRequest: OrderRequest
	{
		public BktOrderRequest()
		{
			this.ExchangeLength=10;
			this.RequestIdLength=10;
		}
		/// <summary>
		/// The field widths must be set before ByteToStruct runs, because it slices the buffer by
		/// those widths.
		/// </summary>
		public BktOrderRequest(byte[] data):this()
		{
			this.ExchangeLength=10;
			this.RequestIdLength=10;
			this.ByteToStruct(data);
		}
		public BktOrderItem[] BktOrderItems
		{
			get
			{
				// Every item is assumed to be the size given by the first Int32 of the packed
				// bytes. For example, if BulkOrderItemsLength is 80 and that Int32 is 40, two
				// items are rebuilt.
				int itemLength=BitConverter.ToInt32(bulkOrderItems,0);
				int numLevels=this.BulkOrderItemsLength/itemLength;
				BktOrderItem[] bktOrderItem=new BktOrderItem[numLevels];
				for(int count=0;count<numLevels;count++)
				{
					byte[] data=new byte[itemLength];
					Buffer.BlockCopy(bulkOrderItems,count*itemLength,data,0,data.Length);
					bktOrderItem[count]=new BktOrderItem(data);
				}
				
				return bktOrderItem;
			}
			set
			{
				// The setter joins each item's serialized bytes in array order, and an empty array
				// gives an empty item buffer.
				MemoryStream myms=new MemoryStream();
				try
				{
					for(int count=0;count<value.Length;count++)
					{
						byte[] data=value[count].StructToByte();
						myms.Write(data,0,data.Length);
					}
					bulkOrderItems=myms.ToArray();	
				}
				finally
				{
					if(myms!=null)
					{
						myms.Close();
					}
				}
			}
		}

		/// <summary>
		/// Returns 0 when no items are set, so StructToByte reserves no space for them.
		/// </summary>
		public int BktBulkOrderItemsLength
		{
			get
			{
				if(this.bulkOrderItems!=null)
					return this.bulkOrderItems.Length;
				else 
					return 0;				
			}
		}
		public override byte[] StructToByte()
		{
			int position=0;
			try
			{
				position=0;
				// The total is the length-prefix width (Marshal.SizeOf of dataLength), plus 2 for
				// the code, plus every field width and the item bytes. For example, with 80 item
				// bytes, the total is prefix + 2 + 10 + OrderCountLength + 10 + OrderType1Length +
				// 80 + ReservedLength.
				dataLength=Marshal.SizeOf(this.dataLength) + 2 + this.RequestIdLength + this.OrderCountLength + this.ExchangeLength + this.OrderType1Length + this.BktBulkOrderItemsLength + ReservedLength;

				// The new array is zero-filled. A null field leaves zeros, but the offset still
				// advances, so later fields stay at fixed positions.
				this.ExchangeStruct=new byte[dataLength];
				// BitConverter writes in the machine's byte order.
				Buffer.BlockCopy(BitConverter.GetBytes(dataLength),0,this.ExchangeStruct,position,Marshal.SizeOf(this.dataLength));
				position+=Marshal.SizeOf(this.dataLength);
				Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode),0,this.ExchangeStruct,position,2);
				position+=2;
				if(requestId!=null)
				{
					// Each copy takes the declared width, so a source array shorter than its width
					// throws. The catch below then turns that into a null result.
					Buffer.BlockCopy(requestId,0,this.ExchangeStruct,position,this.RequestIdLength);
				}
				position+=this.RequestIdLength;
				if(this.orderCount!=null)
				{
					Buffer.BlockCopy(this.orderCount,0,this.ExchangeStruct,position,this.OrderCountLength);
				}
				position+=this.OrderCountLength;
				if(this.exchange!=null)
				{
					Buffer.BlockCopy(this.exchange,0,this.ExchangeStruct,position,this.ExchangeLength);
				}
				position+=this.ExchangeLength;
				if(this.orderType1!=null)
				{
					Buffer.BlockCopy(this.orderType1,0,this.ExchangeStruct,position,this.OrderType1Length);
				}
				position+=this.OrderType1Length;
				if(this.bulkOrderItems!=null)
				{
					Buffer.BlockCopy(this.bulkOrderItems,0,this.ExchangeStruct,position,this.BktBulkOrderItemsLength);
				}
				position+=this.BktBulkOrderItemsLength;
				if(this.reserved!=null)
				{
					Buffer.BlockCopy(this.reserved,0,this.ExchangeStruct,position,this.ReservedLength);
				}
				
				return this.ExchangeStruct;
			}
			catch(Exception ex)
			{
				// Any failure is sent only to the debug logger, and the method returns null
				// instead of throwing.
				GeneralEvents.Reference.RaiseOnDebugLogger(null,"  convert_hexbyte_int:127_"+ex.Message+"_"+ex.StackTrace);
			}
			return null;
		}
		public override void ByteToStruct(byte[] ByteStructure)
		{
			try
			{
				int position=0;
				// The fields are read in the same order and widths that StructToByte writes them.
				dataLength=BitConverter.ToInt32(ByteStructure,position);
				position+=Marshal.SizeOf(this.dataLength);
				this.TransCode=BitConverter.ToInt16(ByteStructure,position);
				position+=2;
				this.requestId=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.RequestIdLength);
				position+=this.RequestIdLength;
				this.orderCount=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.OrderCountLength);
				position+=this.OrderCountLength;
				this.exchange=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.ExchangeLength);
				position+=this.ExchangeLength;
				this.orderType1=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.OrderType1Length);
				position+=this.OrderType1Length;
				// The first Int32 of the item area gives one item's length, and OrderCount blocks
				// of that length are copied one after another. For example, an order count of 2
				// and a length of 40 copy 80 bytes starting at position.
				this.bulkOrderItems=new Byte[this.OrderCount*(BitConverter.ToInt32(ByteStructure,position))];
				int length=BitConverter.ToInt32(ByteStructure,position);
				for(int count=0;count<this.OrderCount;count++)
				{
					Buffer.BlockCopy(ByteStructure,(count*length)+position,this.bulkOrderItems,count*length,length);
				}
				// The offset advances by the item bytes just filled, so the reserved field is read
				// right after the last item.
				position+=this.BktBulkOrderItemsLength;
				this.reserved=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.ReservedLength);
			}
			catch(Exception ex)
			{
				// Parse errors, such as a buffer that is too short, go to both loggers and are
				// swallowed. Fields assigned before the error keep their new values, and later
				// fields keep their old ones.
				GeneralEvents.Reference.RaiseOnDebugLogger(this,ex.ToString());
				GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());

			}
		}
		/// <summary>
		/// Gives a short summary of the length, code, exchange, order count and request id, with no
		/// order type, items or reserved data.
		/// </summary>
		public override string GetStructInfo()
		{
			System.Text.StringBuilder s=new System.Text.StringBuilder(); 
			System.Text.StringBuilder sd;
			sd=s.Append("DataLength: ").Append(dataLength).Append(",");
			sd=s.Append("TransCode: ").Append(this.TransCode).Append(",");
			sd=s.Append("Exchange: ");
			if(exchange!=null)
			{    
				sd=s.Append(this.Exchange);
			}    
			sd=s.Append(","); 
			sd=s.Append("OrderCount");
			if(orderCount!=null)
			{    
				sd=s.Append(this.OrderCount);
			}    
			sd=s.Append("RequestID: ");
			if(requestId!=null)
			{    
				sd=s.Append(this.RequestId);
			}
			return s.ToString();
		}
		/// <summary>
		/// Gives a full dump. Each rebuilt item is joined with ";", and the reserved field appears
		/// under the "ErrorMessage" label.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder s=new System.Text.StringBuilder(); 
			System.Text.StringBuilder sd;
			sd=s.Append("DataLength: ").Append(dataLength);
			sd=s.Append(",");
			sd=s.Append("TransCode: ").Append(this.TransCode);
			sd=s.Append("RequestID: ");
			if(requestId!=null)
			{    
				sd=s.Append(this.RequestId);
			}
			sd=s.Append(",");
			sd=s.Append("OrderCount: ");
			if(orderCount!=null)
			{    
				sd=s.Append(this.OrderCount);
			}
			sd=s.Append(",");
			sd=s.Append("Exchange: ");
			if(this.exchange!=null)
			{    
				sd=s.Append(this.Exchange);
			}    
			sd=s.Append(",");    
			sd=s.Append("OrderType1: ");
			if(this.orderType1!=null)
			{    
				sd=s.Append(this.OrderType1);
			} 
			sd=s.Append(",");    
			sd=s.Append("BulkOrderItem: ");
			if(this.bulkOrderItems!=null)
			{
				for(int count=0;count<this.BktOrderItems.Length;count++)
				{
					sd=s.Append(this.BktOrderItems[count].ToString());
					if(count!=this.BktOrderItems.Length-1)
					{
						sd=s.Append(";");    
					}
				}							
			}
			sd=s.Append(",");    
			sd=s.Append("ErrorMessage: ");
			if(this.reserved!=null)
			{    
				sd=s.Append(this.Reserved);
			} 
			sd=s.Append(",");
			return s.ToString();
		}	
	}
}
