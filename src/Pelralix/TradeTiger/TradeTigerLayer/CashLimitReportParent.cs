/*
 * Wraps a batch of cash-limit records in one message whose header holds the data length, a 2-byte
 * transaction code and a record count. ByteToStruct copies RecordCount records, each the size of a
 * fresh CashLimitReport's DataLength, into one flat buffer, and CashLimitReportResponseItems later
 * splits that buffer back into CashLimitReport objects. Writing goes the other way: the items
 * setter concatenates each record's StructToByte output, and StructToByte frames it with the
 * header and reserved bytes. Failures in both conversions are reported through GeneralEvents and
 * not thrown to the caller.
 */
using System.Linq;
using System;
using System.Text;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class CashLimitReportParent : BaseStructure
    {	
		#region Private Members
			/// <summary>
			/// Raw bytes of all records placed back to back with no separators; null until parsed
			/// or set.
			/// </summary>
			private Byte[] mCashLimitResponse;    
			/// <summary>
			/// The 4-byte count as read or written; it is kept apart from the record buffer and
			/// never derived from it.
			/// </summary>
			private Byte[] mRecordCount;
		#endregion
				
		#region Constructors
			public CashLimitReportParent()
			{
				
			}
			
			public CashLimitReportParent(byte[] data)
			{
				ByteToStruct(data);
			}
		#endregion
		
		#region Public Properties		    
						
			/// <summary>
			/// The record size is taken from the first record's own 4-byte length prefix, and the
			/// buffer is split into pieces of that size. For example, 3 records of 74 bytes give a
			/// 222-byte buffer, so 222 / 74 = 3 items. An empty or null buffer gives no items.
			/// </summary>
			public CashLimitReport[] CashLimitReportResponseItems
			{
				get
				{
					CashLimitReport mCashLimitReport = new CashLimitReport();
					if(CashLimitReportResponseLength==0)
					{
						return new CashLimitReport[0];
					}
					
					int lLength;
					lLength = BitConverter.ToInt32(mCashLimitResponse,0);
					
					int mLength = CashLimitReportResponseLength / lLength;
					var CashLimitReportItems = new CashLimitReport[mLength];
					
					for(int i=0; i< mLength; i++)
					{
						var b = new byte[CashLimitReportResponseLength / mLength];
						Array.Copy(this.mCashLimitResponse, i*lLength, b,0, lLength);

						CashLimitReportItems[i] = new CashLimitReport(b);
					}
					
					return CashLimitReportItems;
				}
				set
				{
					var bos = new StringBuilder();
					using (var stream = new MemoryStream())
					{
						// Serializes the records in array order; RecordCount is not touched, so
						// set it to match before calling StructToByte.
						for (var i = 0; i < value.Length; ++i)
						{
							var item = value[i].StructToByte();
							stream.Write(item, 0, item.Length);
						}
						mCashLimitResponse = stream.ToArray();
					}
				}
			}
			
			public Int32 CashLimitReportResponseLength
			{
				get
				{
					return (mCashLimitResponse !=null)?mCashLimitResponse.Length:0;
				}
			}
			
			     //-----------------------------------------RecordCount--------------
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
					return   mRecordCount!=null ? BitConverter.ToInt32(mRecordCount,0) : 0;
				}
			
				set
				{	
					mRecordCount = BitConverter.GetBytes(value);
				}
			    
		    }
		#endregion
		
		#region Public Overridable Functions
		public override byte[] StructToByte()
	    {
		    try
		    {
			int lPosition=0;
            // Header widths are DataLengthsLength for the length, 2 for TransCode and 4 for the
            // count; with two 70-byte records the total is DataLengthsLength + 2 + 140 + 4 +
            // ReservedLength.
            dataLength =DataLengthsLength+2+CashLimitReportResponseLength+RecordCountLength+ReservedLength;
           
            ExchangeStruct = new byte[dataLength];
            
            Array.Copy(BitConverter.GetBytes(dataLength),0, ExchangeStruct,lPosition, DataLengthsLength);            
            lPosition = lPosition + DataLengthsLength;
            
            // Only the first 2 bytes of TransCode's BitConverter form are written, which the
            // ToInt16 read in ByteToStruct expects.
            Array.Copy(BitConverter.GetBytes(TransCode),0, ExchangeStruct,lPosition, 2);
            lPosition = lPosition + 2;
            
            if(mRecordCount!=null)
            {
            Array.Copy(mRecordCount,0, ExchangeStruct,lPosition, RecordCountLength);
            }
            lPosition = lPosition + RecordCountLength;
            
            if(mCashLimitResponse!=null)
            {
            Array.Copy(mCashLimitResponse,0, ExchangeStruct,lPosition, CashLimitReportResponseLength);
            }
            lPosition = lPosition + CashLimitReportResponseLength;
		    
		    if(reserved!=null)
		    {
			Array.Copy(reserved,0,ExchangeStruct,lPosition,ReservedLength);
		    }
            lPosition = lPosition+ReservedLength;

            return ExchangeStruct;
            }
		    catch(Exception exc)
		    {
		    	// After logging, control falls through and null is returned, so callers must check
		    	// the result.
		    	GeneralEvents.Reference.RaiseOnLogger(null, "Exception  -> Message:"+exc.Message+" Stacktrace:"+exc.StackTrace);
		    }
		    return null;
	    }    
	    
	    public override void ByteToStruct(byte[] ByteStructure)
		{
			try
			{
	        int lPosition=0;

            dataLength = BitConverter.ToInt32(ByteStructure, lPosition);
            lPosition = lPosition + DataLengthsLength;
            
            TransCode = BitConverter.ToInt16(ByteStructure,lPosition);
            lPosition = lPosition + 2;
            
            mRecordCount = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,RecordCountLength);
            lPosition =lPosition+RecordCountLength;
            
            CashLimitReport mCashLimitReport = new CashLimitReport();
            // The long casts keep the product from overflowing int; for example, 3 records of 70
            // bytes need 210 bytes after the header, so a message with only 200 left is rejected.
            if(RecordCount < 0 || (long)RecordCount * mCashLimitReport.DataLength > (long)ByteStructure.Length - lPosition)
            {
            	throw new ArgumentException("Record count does not match message length.");
            }
            // Each record is taken to be exactly as long as a new CashLimitReport's DataLength, so
            // record size is fixed by that class and not read from the message.
            mCashLimitResponse = new byte[RecordCount * mCashLimitReport.DataLength];
            
            for(int i=0; i< RecordCount; i++)
            { 
			Array.Copy(ByteStructure,lPosition,mCashLimitResponse,i*mCashLimitReport.DataLength,mCashLimitReport.DataLength);
            lPosition = lPosition + mCashLimitReport.DataLength;
            }
            
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,ReservedLength);
            lPosition = lPosition+ReservedLength;
            
            
            }
            
            catch(Exception exc)
		    {
		    	// Errors, including the count check above, end here without being rethrown, and
		    	// the fields set before the failure keep their new values.
		    	GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodBase.GetCurrentMethod(), exc);
		    }
        }
		
        private int GetResponseCount()
        { 
            // This divides by the first record's length prefix; with no records it is zero.
            if(CashLimitReportResponseLength==0)
            {
                return 0;
            }
            return CashLimitReportResponseLength/BitConverter.ToInt32(mCashLimitResponse,0); 
        }

        public override string GetStructInfo()
		 {
		StringBuilder abc1 = new StringBuilder();
        abc1.Append("dataLength ="+DataLength.ToString());
        abc1.Append("CashLimitReportCode ="+TransCode.ToString());
        abc1.Append("RecordCount =");
        abc1.Append("CashLimitReportResponse ="+GetResponseCount().ToString());
        abc1.Append("reserved =");
		return abc1.ToString();
		}

		public override string ToString()
		{
			  StringBuilder lStringBuilder = new StringBuilder();
			  lStringBuilder.Append(base.ToString());
			  
			  lStringBuilder.Append("dataLength= "+DataLength.ToString());
			  
        lStringBuilder.Append("CashLimitReportCode= "+TransCode.ToString());
        lStringBuilder.Append("RecordCount= "+RecordCount.ToString());
        lStringBuilder.Append("CashLimitReportResponse= ");
        // Each read of CashLimitReportResponseItems rebuilds every record from the buffer, and
        // only the first record is printed.
        if(CashLimitReportResponseItems!=null && CashLimitReportResponseItems.Length!=0){
        lStringBuilder.Append(CashLimitReportResponseItems[0].ToString());}
        lStringBuilder.Append("\n");
        lStringBuilder.Append("reserved= ");
        if(reserved!=null){        
        lStringBuilder.Append(Reserved);}
			  return lStringBuilder.ToString();
		}		
			
		#endregion
    }
}
