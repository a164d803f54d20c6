/*
 * Serializes and parses an order record as a flat byte buffer with fixed-width slots, adding three
 * 4-byte int prices to the fields inherited from OrderItem. The parameterless constructor sums
 * every slot width into dataLength. StructToByte writes a length prefix and then each field in a
 * fixed order, and ByteToStruct reads the same slots back in the same order, so the constructor
 * and both methods must list the fields identically. Each field is held as a raw byte array, and
 * the int properties convert it with BitConverter in the machine's byte order. ToString and
 * GetStructInfo render label/value text for logging.
 */
using System;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
	/// <summary>
	/// Extends OrderItem with upperPrice, lowerPrice and childSLPrice slots, placed in the layout
	/// between the trigger price and the disclosed quantity.
	/// </summary>
	public class BktOrderItem : OrderItem
	{
			public BktOrderItem():base()
			{
				// The total includes the size of dataLength itself because StructToByte writes it
				// as a prefix. Adding or removing a field here without the matching change in
				// StructToByte and ByteToStruct shifts every later offset. The three fields this
				// class adds grow the sum by 4+4+4 = 12 bytes over the inherited slots.
				this.dataLength=Marshal.SizeOf(this.dataLength) + OrderIDLength + CustomerIDLength + S2KIDLength + ScripTokenLength + BuySellLength + OrderQtyLength +  OrderPriceLength + TriggerPriceLength + UpperPriceLength + LowerPriceLength + ChildSLPriceLength + DisclosedQtyLength +  ExecutedQtyLength +  RMSCodeLength +  ExecutedPriceLength + AfterHourLength + GTDFlagLength+GTDLength +SubProductIDLength+ ReservedLength;
			}
			
			/// <summary>
			/// Chaining to this() first sets dataLength to the computed layout size. ByteToStruct
			/// then replaces it with the prefix read from data.
			/// </summary>
			public BktOrderItem(byte[] data):this()
			{
				this.ByteToStruct(data);
		}
		
			/// <summary>
			/// Raw 4-byte slot behind UpperPrice. While it is null, StructToByte leaves its slot
			/// zero-filled.
			/// </summary>
			protected byte[] upperPrice;
			protected byte[] lowerPrice;
			protected byte[] childSLPrice;
			public int UpperPrice
			{
				get
				{
					// Reads the first 4 bytes in the platform's byte order. BitConverter throws if
					// upperPrice is still null, which is why ToString and GetStructInfo check the
					// field before calling this.
					return BitConverter.ToInt32(this.upperPrice,0);
				}
				set
				{
					// GetBytes of an int always yields 4 bytes, matching UpperPriceLength. For
					// example, 1500 (0x05DC) is stored as DC 05 00 00 on a little-endian machine.
					this.upperPrice=BitConverter.GetBytes(value);
				}
			}
			public short UpperPriceLength
			{
				get
				{
					// Fixed slot width, used both to advance offsets and in the constructor's
					// dataLength sum.
					return (short)4;
				}
			}
		

			public int LowerPrice
			{
				get
				{
					// Same conversion as UpperPrice, applied to the lowerPrice slot, and it has
					// the same null precondition.
					return  BitConverter.ToInt32(this.lowerPrice,0);
				}
				set
				{   this.lowerPrice=BitConverter.GetBytes(value);
	
				}

			}
			public short LowerPriceLength
			{
				get
				{
					return (short)4;
				}
			}
		
		

			public int ChildSLPrice
			{
				get
				{
					// Same conversion as UpperPrice, applied to the childSLPrice slot.
					return BitConverter.ToInt32(this.childSLPrice,0);
				}
				set
				{   this.childSLPrice=BitConverter.GetBytes(value);

				}
			}
			public short ChildSLPriceLength
			{
				get
				{
					return (short)4;
				}
			}
		
		public override byte[] StructToByte()
		{
			int position=0;
			
			// A fresh zeroed buffer of dataLength bytes is allocated on each call, so the slots of
			// unset optional fields stay zero.
			this.ExchangeStruct=new byte[dataLength];
			// The length prefix takes the first Marshal.SizeOf(dataLength) bytes (4 for an int),
			// so orderID begins right after it, at offset 4.
			Buffer.BlockCopy(BitConverter.GetBytes(dataLength),0,this.ExchangeStruct,position,Marshal.SizeOf(this.dataLength));
			position+=Marshal.SizeOf(this.dataLength);
			// Optional fields are copied only when set. Position still advances by the declared
			// width, so later fields keep fixed offsets regardless of nulls.
			if(orderID!=null)
			{
				Buffer.BlockCopy(orderID,0,ExchangeStruct,position,orderID.Length);
			}
			position+=this.OrderIDLength;
			// customerID, scripToken, buySell, orderQty and orderPrice have no null check, so they
			// must be set before serializing, because Buffer.BlockCopy throws on a null source.
			Buffer.BlockCopy(customerID,0,ExchangeStruct,position,customerID.Length);
			position+=this.CustomerIDLength;
			if(s2KID!=null)
			{	
				Buffer.BlockCopy(s2KID,0,ExchangeStruct,position,s2KID.Length);
			}
			position+=this.S2KIDLength;
			Buffer.BlockCopy(scripToken,0,ExchangeStruct,position,scripToken.Length);
			position+=this.ScripTokenLength;
			Buffer.BlockCopy(buySell,0,ExchangeStruct,position,buySell.Length);
			position+=this.BuySellLength;
			Buffer.BlockCopy(orderQty,0,ExchangeStruct,position,orderQty.Length);
			position+=this.OrderQtyLength;
			Buffer.BlockCopy(orderPrice,0,ExchangeStruct,position,orderPrice.Length);
			position+=this.OrderPriceLength;

				if(triggerPrice!=null)
				{
					Buffer.BlockCopy(triggerPrice,0,ExchangeStruct,position,triggerPrice.Length);
				}
				position+=this.TriggerPriceLength;
			// The three fields added by this class follow the trigger price directly, each 4 bytes
			// wide.
			if(upperPrice!=null)
			{
				Buffer.BlockCopy(upperPrice,0,ExchangeStruct,position,upperPrice.Length);
			}
			position+=this.UpperPriceLength;
			if(lowerPrice!=null)
			{
				Buffer.BlockCopy(lowerPrice,0,ExchangeStruct,position,lowerPrice.Length);
			}
			position+=this.LowerPriceLength;
			if(childSLPrice!=null)
			{
				Buffer.BlockCopy(childSLPrice,0,ExchangeStruct,position,childSLPrice.Length);
			}
			position+=this.ChildSLPriceLength;
			if(disclosedQty!=null)
			{	
				Buffer.BlockCopy(disclosedQty,0,ExchangeStruct,position,disclosedQty.Length);
			}
			position+=this.DisclosedQtyLength;
			if(executedQty!=null)
			{	
				Buffer.BlockCopy(executedQty,0,ExchangeStruct,position,executedQty.Length);
			}
			position+=this.ExecutedQtyLength;
			if(rmsCode!=null)
			{
				Buffer.BlockCopy(rmsCode,0,ExchangeStruct,position,rmsCode.Length);
			}
			position+=this.RMSCodeLength;
			if(executedPrice!=null)
			{
				Buffer.BlockCopy(executedPrice,0,ExchangeStruct,position,executedPrice.Length);
			}
			position+=this.ExecutedPriceLength;
			if(afterHour!=null)
			{
				Buffer.BlockCopy(afterHour,0,ExchangeStruct,position,afterHour.Length);
			}
			position+=this.AfterHourLength;
			if(gTDFlag!=null)
			{
				Buffer.BlockCopy(gTDFlag,0,ExchangeStruct,position,gTDFlag.Length);
			}
			position+=this.GTDFlagLength;
			if(gTD!=null)
			{	
				Buffer.BlockCopy(gTD,0,ExchangeStruct,position,gTD.Length);
			}
			position+=this.GTDLength;
			if(subProductID!=null)
			{
				Buffer.BlockCopy(subProductID,0,ExchangeStruct,position,subProductID.Length);
			}
			position+=this.SubProductIDLength;
			// Unlike the other fields, reserved copies exactly ReservedLength bytes. Position is
			// not advanced afterward because this is the final slot.
			if(reserved!=null)
			{	
				Buffer.BlockCopy(reserved,0,ExchangeStruct,position,ReservedLength);
			}
			
			// The result is also kept in ExchangeStruct, so the next call replaces it.
			return ExchangeStruct;
		}
		public override void ByteToStruct(byte[] ByteStructure)
		{
			try
			{
				int position=0;
				// The prefix read here replaces the constructor's computed dataLength and is not
				// compared with the buffer's actual length.
				dataLength=BitConverter.ToInt32(ByteStructure,position);
				position+=Marshal.SizeOf(this.dataLength);
				// Each slot is extracted at the same offset StructToByte wrote it to, so the
				// sequence here must mirror that method field for field.
				orderID=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.OrderIDLength);
				position+=this.OrderIDLength;
				customerID=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.CustomerIDLength);
				position+=this.CustomerIDLength;
				s2KID=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.S2KIDLength);
				position+=this.S2KIDLength;
				scripToken=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.ScripTokenLength);
				position+=this.ScripTokenLength;
				buySell=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.BuySellLength);
				position+=this.BuySellLength;
				orderQty=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.OrderQtyLength);
				position+=this.OrderQtyLength;
				orderPrice=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.OrderPriceLength);
				position+=this.OrderPriceLength;

				triggerPrice=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.TriggerPriceLength);
				position+=this.TriggerPriceLength;
				// Reads the three class-specific price slots in the same order StructToByte wrote
				// them.
				upperPrice=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.UpperPriceLength);
				position+=this.UpperPriceLength;
				lowerPrice=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.LowerPriceLength);
				position+=this.LowerPriceLength;
				childSLPrice=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.ChildSLPriceLength);
				position+=this.ChildSLPriceLength;
				disclosedQty=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.DisclosedQtyLength);
				position+=this.DisclosedQtyLength;
				executedQty=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.ExecutedQtyLength);
				position+=this.ExecutedQtyLength;
				rmsCode=APIConstants.GetByteArrayFromStructure(ByteStructure, position, this.RMSCodeLength);
				position+=this.RMSCodeLength;
				executedPrice=APIConstants.GetByteArrayFromStructure(ByteStructure, position, this.ExecutedPriceLength);
				position+=this.ExecutedPriceLength;			
				afterHour=APIConstants.GetByteArrayFromStructure(ByteStructure, position, this.AfterHourLength);
				position+=this.AfterHourLength;
				gTDFlag=APIConstants.GetByteArrayFromStructure(ByteStructure, position, this.GTDFlagLength);
				position+=this.GTDFlagLength;
				gTD=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.GTDLength);
				position+=this.GTDLength;
				subProductID=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.SubProductIDLength);
				position+=this.SubProductIDLength;
				// Reserved is the last slot, so no offset update follows.
				reserved=APIConstants.GetByteArrayFromStructure(ByteStructure,position,this.ReservedLength);
			}
			catch(Exception ex)
			{
				// Any failure is logged through the debug logger instead of being rethrown. Fields
				// assigned before the failing read keep their new values, while later fields keep
				// whatever they held before the call.
				GeneralEvents.Reference.RaiseOnDebugLogger(null,"  convert_hexbyte_int:127_"+ex.Message+"_"+ex.StackTrace);
			}
		}
		public override string ToString()
		{
			
			// Builds one "Label: value," string. Each label is written even when its field is
			// null, and only the value is left out.
			System.Text.StringBuilder s=new System.Text.StringBuilder(); 
			System.Text.StringBuilder sd;
			sd=s.Append("DataLength: ").Append(this.dataLength);
			sd=s.Append("OrderID: ");
			if(orderID!=null)
			{    
				sd=s.Append(this.OrderID);
			}  
			sd=s.Append(",");     
			// CustomerID is shown under the ClientID label.
			sd=s.Append("ClientID: ");    
			if(customerID!=null)
			{    
				sd=s.Append(this.CustomerID);
			} 
			sd=s.Append(",");    
			sd=s.Append("S2KID: ");        
			if(s2KID!=null)
			{    
				sd=s.Append(this.S2KID);
			}
			sd=s.Append(",");    
			sd=s.Append("ScripToken: ");
			if(scripToken!=null)
			{    
				sd=s.Append(this.ScripToken);
			} 
			sd=s.Append(",");    
			sd=s.Append("BuySell: ");
			if(buySell!=null)
			{    
				sd=s.Append(this.BuySell);
			} 
			sd=s.Append(",");    
			sd=s.Append("OrderQty: ");
			if(orderQty!=null)
			{    
				sd=s.Append(this.OrderQty);
			} 
			sd=s.Append(",");    
			sd=s.Append("OrderPrice: ");
			if(orderPrice!=null)
			{    
				sd=s.Append(this.OrderPrice);
			} 
			sd=s.Append(",");    
			sd=s.Append("TriggerPrice: ");
			if(triggerPrice!=null)
			{    
				sd=s.Append(this.TriggerPrice);
			}
			sd=s.Append(",");    
			sd=s.Append("UpperPrice: ");
			if(upperPrice!=null)
			{    
				// UpperPrice and the other int properties are read only after their backing array
				// is checked, since their getters need a non-null array.
				sd=s.Append(this.UpperPrice);
			}
			sd=s.Append(",");    
			sd=s.Append("LowerPrice: ");
			if(lowerPrice!=null)
			{    
				sd=s.Append(this.LowerPrice);
			}
			sd=s.Append(",");    
			sd=s.Append("ChildSLPrice: ");
			if(childSLPrice!=null)
			{    
				sd=s.Append(this.ChildSLPrice);
			} 
			sd=s.Append(",");    
			sd=s.Append("DisclosedQty: ");
			if(disclosedQty!=null)
			{    
				sd=s.Append(this.DisclosedQty);
			} 
			sd=s.Append(",");    
			sd=s.Append("ExecutedQty: ");
			if(executedQty!=null)
			{    
				sd=s.Append(this.ExecutedQty);
			} 
			sd=s.Append(",");    
			sd=s.Append("RmsCode: ");
			if(rmsCode!=null)
			{    
				sd=s.Append(this.RMSCode);
			} 
			sd=s.Append(",");                  
			sd=s.Append("ExecutedPrice: ");
			if(executedPrice!=null)
			{    
				sd=s.Append(this.ExecutedPrice);
			}  
			sd=s.Append(",");                   
			sd=s.Append("After Hour: ");
			if(afterHour!=null)
			{    
				sd=s.Append(this.AfterHour);
			} 
			sd=s.Append(",");                 
			sd=s.Append("GTDFlag: ");
			if(gTDFlag!=null)
			{    
				sd=s.Append(this.GTDFlag);
			} 
			sd=s.Append(",");         
			sd=s.Append("GTD :");
			if(gTD!=null)
			{    
				sd=s.Append(this.GTD);
			} 
			sd=s.Append(",");         
			sd=s.Append("ErrorMessage: ");
			sd=s.Append("SubProductID: ");
			if(this.SubProductID !=null)
			{    
				sd=s.Append(this.SubProductID );
			} 
			// Reserved is appended directly after SubProductID, with no label or separator between
			// them.
			if(reserved!=null)
			{    
				sd=s.Append(this.Reserved);
			} 
			return s.ToString();
		}

		/// <summary>
		/// Gives a shorter summary than ToString. It adds TransCode from the base class and covers
		/// scrip, side, quantity and prices, but leaves out the order, customer and S2K
		/// identifiers.
		/// </summary>
		public override string GetStructInfo()
		{
			System.Text.StringBuilder s=s=new System.Text.StringBuilder(); 

			System.Text.StringBuilder sd;
			// Unlike ToString, this puts a comma after the data length, so the first two entries
			// are separated.
			sd=s.Append("DataLength: ").Append(dataLength).Append(",");
			sd=s.Append("TransCode: ").Append(this.TransCode).Append(",");
			sd=s.Append("Exchange: ");
			sd=s.Append(",");    
			sd=s.Append("ScripToken: ");
			if(scripToken!=null)
			{    
				sd=s.Append(this.ScripToken);
			}
			sd=s.Append("BuySell: ");
			if(buySell!=null)
			{    
				sd=s.Append(this.BuySell);
			} 
			sd=s.Append(",");    
			sd=s.Append("OrderQty: ");
			if(orderQty!=null)
			{    
				sd=s.Append(this.OrderQty);
			}
			sd=s.Append(",");    
			sd=s.Append("OrderPrice: ");
			if(orderPrice!=null)
			{    
				sd=s.Append(this.OrderPrice);
			} 
			sd=s.Append(",");    
			sd=s.Append("TriggerPrice: ");
			if(triggerPrice!=null)
			{    
				sd=s.Append(this.TriggerPrice);
			}
			sd=s.Append(",");    
			sd=s.Append("UpperPrice: ");
			if(upperPrice!=null)
			{    
				sd=s.Append(this.UpperPrice);
			}
			sd=s.Append(",");    
			sd=s.Append("LowerPrice: ");
			if(lowerPrice!=null)
			{    
				sd=s.Append(this.LowerPrice);
			}
			sd=s.Append(",");    
			sd=s.Append("ChildSLPrice: ");
			if(childSLPrice!=null)
			{    
				sd=s.Append(this.ChildSLPrice);
			} 
			sd=s.Append("OrderPrice: ");
			if(orderPrice!=null)
			{    
				sd=s.Append(this.OrderPrice);
			} 
			return s.ToString();
		}
	}
}
