/*
 * Holds one cash-limit record as raw byte fields and converts it to and from a flat byte buffer.
 * Each numeric property stores its value as the 4 bytes BitConverter produces and reads it back
 * the same way, while the customer ID is ASCII text CustomerIDLength bytes wide. StructToByte and
 * ByteToStruct walk the same field order with a running position: data length, customer ID,
 * fifteen 4-byte values, then the reserved block. Both constructors set TransCode to 10. The
 * parameterless one also fixes DataLength, and the byte-array one parses a buffer at once.
 */
using System.Linq;
using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// TransCode, DataLength, dataLength, ExchangeStruct, reserved and the DataLengthsLength and
    /// ReservedLength widths used here are not declared in this class and come from its base.
    /// </summary>
    public class CashLimitReport:BaseStructure
    {	
		#region Private Members
			/// <summary>
			/// Byte width of the customer ID in the buffer; it starts at zero and is the only field
			/// whose width can change, so every offset after it shifts with it.
			/// </summary>
			private short mCustomerIDLength;
			/// <summary>
			/// Raw ASCII bytes of the customer ID; each field below holds the 4-byte BitConverter
			/// form of an int, or null until it is set or parsed.
			/// </summary>
			private Byte[] mCustomerID;
			private Byte[] mCurrentCashBalance;
			private Byte[] mPendingWithdrawal;
			private Byte[] mNonCashLimit;
			private Byte[] mCashBpl;
			private Byte[] mCashMtm;
			private Byte[] mLimitAgainstShares;
			private Byte[] mCashPreviousSettlement;
			private Byte[] mIntraDayCash;
			private Byte[] mFnoMtm;
			private Byte[] mFnoPremimum;
			private Byte[] mFnoBpl;
			private Byte[] mFnoIntraDayMargin;
			private Byte[] mCommIntradMargin;
			private Byte[] mHoldfund;
			private Byte[] mTotal;
		#endregion
		
		#region Constructors
			public CashLimitReport()
			{
				SetRequestCode();
				// Sums the width of every field in wire order, using CustomerIDLength as it stands
				// when the constructor runs; the parent message takes this figure as the size of
				// each record it copies out of a batch.
				DataLength = DataLengthsLength+CustomerIDLength+CurrentCashBalanceLength+PendingWithdrawalRequestLength+NonCashLimitLength+CashBplLength+CashMTMLength+LimitAgainstSharesLength+CashPreviousSettlementExposureLength+IntradayMarginCashLength+FnoMTMLength+FnoPremiumLength+FnoBplLength+IntradayMarginFnoLength+IntradayMarginCommLength+HoldFundsLength+TotalLength+ReservedLength;
			}
			
			public CashLimitReport(byte[] data)
			{
				SetRequestCode();
				// Parsing happens at once, so the buffer must hold a whole record starting at
				// index 0.
				ByteToStruct(data);
			}
		#endregion
		
		#region Public Properties
			//-------------------------------------------Customer ID---------------
			public short CustomerIDLength
			{  	
				get 
				{ 	
					return 	mCustomerIDLength;
				}  	
				set
				{	
					mCustomerIDLength = value;
				}
			}
	
			public String CustomerID
			{
				get  
					{
						// Decodes the bytes as ASCII and trims NUL characters from both ends, so
						// an ID of "AB" followed by two zero bytes reads back as "AB"; spaces are
						// kept.
						return Encoding.ASCII.GetString(mCustomerID).Trim(new char[1]);
					}
				set
					{ 
						 // The array is sized from CustomerIDLength at the moment of the call, so
						 // set CustomerIDLength before CustomerID; StructToByte later copies
						 // exactly CustomerIDLength bytes from this array.
						 mCustomerID = APIConstants.GetPreciseArrayForString(value,CustomerIDLength);
					}
			}
		 
			
		//-------------------------------------------Current Cash Balance-------
			public short CurrentCashBalanceLength
			{ 
				get
				{ 	
					// Every numeric field is fixed at 4 bytes, matching
					// BitConverter.GetBytes(int); the fifteen such fields take 60 bytes of each
					// record.
					return 4;
				}
			}
		
		    public int CurrentCashBalance
		    {
				get
				{ 	
					// Reading any of these integer properties before its bytes are set or parsed
					// passes a null array to BitConverter.ToInt32.
					return   BitConverter.ToInt32(mCurrentCashBalance,0);
				}
			
				set
				{	
					// Stores the value in the machine's byte order, so on a little-endian machine
					// 1000 becomes E8 03 00 00, and the getter must run on the same order to read
					// it back.
					mCurrentCashBalance = BitConverter.GetBytes(value);
				}
			    
		    }	
		    
		    
		//-------------------------------------------Pending Withdrawal Request------------------
			public short PendingWithdrawalRequestLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int PendingWithdrawalRequest
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mPendingWithdrawal,0);
				}
			
				set
				{	
					mPendingWithdrawal = BitConverter.GetBytes(value);
				}
			    
		    }
		    
		    
		//-------------------------------------------Non Cash Limit------------------
			public short NonCashLimitLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int NonCashLimit
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mNonCashLimit,0);
				}
			
				set
				{	
					mNonCashLimit = BitConverter.GetBytes(value);
				}
			    
		    }   
		
		//------------------------------------------CashBpl------------------
			public short CashBplLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int CashBpl
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mCashBpl,0);
				}
			
				set
				{	
					mCashBpl = BitConverter.GetBytes(value);
				}
			    
		    }   
		    
		    
		//--------------------------------------------CashMtm----------------
			public short CashMTMLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int CashMTM
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mCashMtm,0);
				}
			
				set
				{	
					mCashMtm = BitConverter.GetBytes(value);
				}
			    
		    }  
		    
		  //----------------------------------------Limit Against Shares-----------------
			public short LimitAgainstSharesLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int LimitAgainstShares
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mLimitAgainstShares,0);
				}
			
				set
				{	
					mLimitAgainstShares = BitConverter.GetBytes(value);
				}
			    
		    }  
		    
		    
		  //---------------------------------------Cash Previous Settlement Exposure
			public short CashPreviousSettlementExposureLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int CashPreviousSettlementExposure
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mCashPreviousSettlement,0);
				}
			
				set
				{	
					mCashPreviousSettlement = BitConverter.GetBytes(value);
				}
			    
		    }
		    
		    
		  //--------------------------------------Intraday Margin Cash
			public short IntradayMarginCashLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int IntradayMarginCash
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mIntraDayCash,0);
				}
			
				set
				{	
					mIntraDayCash = BitConverter.GetBytes(value);
				}
			    
		    }
		    
		    
		  //------------------------------------FNO MTM
			public short FnoMTMLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int FnoMTM
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mFnoMtm,0);
				}
			
				set
				{	
					mFnoMtm = BitConverter.GetBytes(value);
				}
			    
		    } 
		    
		 //--------------------------------FNO Premium
			public short FnoPremiumLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int FnoPremium
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mFnoPremimum,0);
				}
			
				set
				{	
					mFnoPremimum = BitConverter.GetBytes(value);
				}
			    
		    }  
		    
		    
		    //---------------------------------FNO Bpl
			public short FnoBplLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int FnoBpl
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mFnoBpl,0);
				}
			
				set
				{	
					mFnoBpl = BitConverter.GetBytes(value);
				}
			    
		    }   
		    
		    
		    //----------------------------FNO Intraday Margin
			public short IntradayMarginFnoLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int IntradayMarginFno
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mFnoIntraDayMargin,0);
				}
			
				set
				{	
					mFnoIntraDayMargin = BitConverter.GetBytes(value);
				}
			    
		    }  
		    
		    
		    //----------------------------------------Intraday Margin Comm
			public short IntradayMarginCommLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int IntradayMarginComm
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mCommIntradMargin,0);
				}
			
				set
				{	
					mCommIntradMargin = BitConverter.GetBytes(value);
				}
			    
		    }  
		    
		    
		    //----------------------------------------Hold Funds
			public short HoldFundsLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int HoldFunds
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mHoldfund,0);
				}
			
				set
				{	
					mHoldfund = BitConverter.GetBytes(value);
				}
			    
		    }  
		    
		    
		     //------------------------------------------Total
			public short TotalLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    /// <summary>
		    /// Total is stored as given; nothing in this class sums the other fields into it.
		    /// </summary>
		    public int Total
		    {
				get
				{ 	
					return   BitConverter.ToInt32(mTotal,0);
				}
			
				set
				{	
					mTotal = BitConverter.GetBytes(value);
				}
			    
		    }
		    
		#endregion
		
		#region Private Functions
			private void SetRequestCode()
			{
				// Both constructors call this, so every instance carries this transaction code,
				// though neither StructToByte nor ByteToStruct writes or reads it in the record
				// bytes.
				TransCode = 10;
			}
		#endregion
		
		#region Public Overridable Functions
		public override byte[] StructToByte()
	    {
			int lPosition=0;
            // Recomputed on each call, so a CustomerIDLength changed after construction is
            // reflected in the buffer size and in every later offset.
            dataLength =DataLengthsLength+CustomerIDLength+CurrentCashBalanceLength+PendingWithdrawalRequestLength+NonCashLimitLength+CashBplLength+CashMTMLength+LimitAgainstSharesLength+CashPreviousSettlementExposureLength+IntradayMarginCashLength+FnoMTMLength+FnoPremiumLength+FnoBplLength+IntradayMarginFnoLength+IntradayMarginCommLength+HoldFundsLength+TotalLength+ReservedLength;
           
            // A fresh zero-filled buffer on every call; any field skipped below stays as zero
            // bytes.
            ExchangeStruct = new byte[dataLength];
            
            // Only the first DataLengthsLength bytes of the 4-byte int are copied, so the prefix
            // uses the same byte order as the numeric fields.
            Array.Copy(BitConverter.GetBytes(dataLength),0, ExchangeStruct,lPosition, DataLengthsLength);            
            lPosition = lPosition + DataLengthsLength;
            
            // Copies exactly CustomerIDLength bytes, so mCustomerID must be set and at least that
            // long; Array.Copy throws on a null source, and the same holds for each field below
            // that has no null check.
            Array.Copy(mCustomerID,0, ExchangeStruct,lPosition, CustomerIDLength);
            lPosition = lPosition + CustomerIDLength;
		    
		    Array.Copy(mCurrentCashBalance,0, ExchangeStruct,lPosition, CurrentCashBalanceLength);
            lPosition = lPosition + CurrentCashBalanceLength;
		    
		    Array.Copy(mPendingWithdrawal,0, ExchangeStruct,lPosition, PendingWithdrawalRequestLength);
            lPosition = lPosition + PendingWithdrawalRequestLength;
		    
		    Array.Copy(mNonCashLimit,0, ExchangeStruct,lPosition, NonCashLimitLength);
            lPosition = lPosition + NonCashLimitLength;
		    
		    Array.Copy(mCashBpl,0, ExchangeStruct,lPosition, CashBplLength);
            lPosition = lPosition + CashBplLength;
		    
		    // Only this field, FnoMTM, IntradayMarginComm, Total and reserved are optional: when
		    // null their bytes stay zero, yet the position still advances so later fields keep
		    // their offsets.
		    if(mCashMtm!=null)
		    {
		    	Array.Copy(mCashMtm,0, ExchangeStruct,lPosition, CashMTMLength);
		    }
            lPosition = lPosition + CashMTMLength;
		    
		    Array.Copy(mLimitAgainstShares,0, ExchangeStruct,lPosition, LimitAgainstSharesLength);
            lPosition = lPosition + LimitAgainstSharesLength;
		    
		    Array.Copy(mCashPreviousSettlement,0, ExchangeStruct,lPosition, CashPreviousSettlementExposureLength);
            lPosition = lPosition + CashPreviousSettlementExposureLength;
		    
		    Array.Copy(mIntraDayCash,0, ExchangeStruct,lPosition, IntradayMarginCashLength);
            lPosition = lPosition + IntradayMarginCashLength;
		    
		    if(mFnoMtm!=null)
		    {
		    	Array.Copy(mFnoMtm,0, ExchangeStruct,lPosition, FnoMTMLength);
		    }
            lPosition = lPosition + FnoMTMLength;
		    
		    Array.Copy(mFnoPremimum,0, ExchangeStruct,lPosition, FnoPremiumLength);
            lPosition = lPosition + FnoPremiumLength;
		    
		    Array.Copy(mFnoBpl,0, ExchangeStruct,lPosition, FnoBplLength);
            lPosition = lPosition + FnoBplLength;
		    
		    Array.Copy(mFnoIntraDayMargin,0, ExchangeStruct,lPosition, IntradayMarginFnoLength);
            lPosition = lPosition + IntradayMarginFnoLength;
		    
		    if(mCommIntradMargin!=null)
		    {
		    	Array.Copy(mCommIntradMargin,0, ExchangeStruct,lPosition, IntradayMarginCommLength);
		    }
            lPosition = lPosition + IntradayMarginCommLength;
		    
		    Array.Copy(mHoldfund,0, ExchangeStruct,lPosition, HoldFundsLength);
            lPosition = lPosition + HoldFundsLength;
		    
		    if(mTotal!=null)
		    {
		    	Array.Copy(mTotal,0, ExchangeStruct,lPosition, TotalLength);
		    }
            lPosition = lPosition + TotalLength;
		    // A null reserved block leaves ReservedLength zero bytes at the end.
		    if(reserved!=null)
		    {
			Array.Copy(reserved,0,ExchangeStruct,lPosition,ReservedLength);
		    }
            lPosition = lPosition+ReservedLength;
		    
		    // By now lPosition equals dataLength, so the whole buffer is filled; the returned
		    // array is the same one held in ExchangeStruct.
		    return ExchangeStruct;
	    }    
	    
	    public override void ByteToStruct(byte[] ByteStructure)
		{
			int lPosition=0;

            // Reads the prefix as a 4-byte int but advances by DataLengthsLength, the same step
            // StructToByte takes, so the two stay in line.
            dataLength = BitConverter.ToInt32(ByteStructure, lPosition);
            lPosition = lPosition + DataLengthsLength;
            
            // Each field is sliced at the running position with the widths and order StructToByte
            // uses; changing the order in only one of the two methods would misplace every later
            // field.
            mCustomerID = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,CustomerIDLength);
            lPosition =lPosition+CustomerIDLength;
            
            mCurrentCashBalance = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,CurrentCashBalanceLength);
            lPosition = lPosition + CurrentCashBalanceLength;
		    
		    mPendingWithdrawal = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,PendingWithdrawalRequestLength);
            lPosition = lPosition + PendingWithdrawalRequestLength;
		    
		    mNonCashLimit = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,NonCashLimitLength);
            lPosition = lPosition + NonCashLimitLength;
		    
		    mCashBpl = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,CashBplLength);
            lPosition = lPosition + CashBplLength;
		    
		    mCashMtm = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,CashMTMLength);
            lPosition = lPosition + CashMTMLength;
		    
		    mLimitAgainstShares = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,LimitAgainstSharesLength);
            lPosition = lPosition + LimitAgainstSharesLength;
		    
		    mCashPreviousSettlement = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,CashPreviousSettlementExposureLength);
            lPosition = lPosition + CashPreviousSettlementExposureLength;
		    
		    mIntraDayCash = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,IntradayMarginCashLength);
            lPosition = lPosition + IntradayMarginCashLength;
		    
		    mFnoMtm = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,FnoMTMLength);
            lPosition = lPosition + FnoMTMLength;
		    
		    mFnoPremimum = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,FnoPremiumLength);
            lPosition = lPosition + FnoPremiumLength;
		    
		    mFnoBpl = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,FnoBplLength);
            lPosition = lPosition + FnoBplLength;
		    
		    mFnoIntraDayMargin = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,IntradayMarginFnoLength);
            lPosition = lPosition + IntradayMarginFnoLength;
		    
		    mCommIntradMargin = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,IntradayMarginCommLength);
            lPosition = lPosition + IntradayMarginCommLength;
		    
		    mHoldfund = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,HoldFundsLength);
            lPosition = lPosition + HoldFundsLength;
		    
		    mTotal = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,TotalLength);
            lPosition = lPosition + TotalLength;
            
            // The dataLength read at the start is stored but does not bound these reads; every
            // width comes from the length properties alone.
            reserved = APIConstants.GetByteArrayFromStructure(ByteStructure,lPosition,ReservedLength);
            lPosition = lPosition+ReservedLength;
            
        }

		public override string ToString()
		{
			StringBuilder lStringBuilder = new StringBuilder();
			lStringBuilder.Append(base.ToString());
			
			// Values follow their labels with no separator; the four optional fields and reserved
			// print only their label when null, while the other getters are called regardless.
			lStringBuilder.Append("dataLength ="+DataLength.ToString());
			lStringBuilder.Append("mCustomerID ="+CustomerID);
			lStringBuilder.Append("CurrentCashBalance ="+CurrentCashBalance.ToString());
			lStringBuilder.Append("PendingWithdrawalRequest ="+PendingWithdrawalRequest.ToString());
			lStringBuilder.Append("NonCashLimit ="+NonCashLimit.ToString());
			lStringBuilder.Append("CashBpl ="+CashBpl.ToString());
			lStringBuilder.Append("CashMTM =");
			if(mCashMtm!=null)
			{
			lStringBuilder.Append(CashMTM);}
			lStringBuilder.Append("LimitAgainstShares ="+LimitAgainstShares.ToString());
			lStringBuilder.Append("CashPreviousSettlementExposure ="+CashPreviousSettlementExposure.ToString());
			lStringBuilder.Append("IntradayMarginCash ="+IntradayMarginCash.ToString());
			lStringBuilder.Append("FNOMTM =");
			if(mFnoMtm!=null)
			{
			lStringBuilder.Append(FnoMTM);}
			lStringBuilder.Append("FNOPremium ="+FnoPremium.ToString());
			lStringBuilder.Append("FNOBpl ="+FnoBpl.ToString());
			lStringBuilder.Append("IntradayMarginFNO ="+IntradayMarginFno.ToString());
			lStringBuilder.Append("IntradayMarginComm =");
			if(mCommIntradMargin!=null)
			{
			lStringBuilder.Append(IntradayMarginComm);}
			lStringBuilder.Append("HoldFunds ="+HoldFunds.ToString());
			lStringBuilder.Append("Total =");
			if(mTotal!=null)
			{
			lStringBuilder.Append(Total);}
			lStringBuilder.Append("reserved =");
			if(reserved!=null)
			{
			lStringBuilder.Append(Reserved);}
			lStringBuilder.Append("\n");
			
			return lStringBuilder.ToString();
		}
		
		public override string GetStructInfo()
		{
			StringBuilder abc = new StringBuilder();
			// Only DataLength and TransCode get values here; the other labels are written with
			// nothing after them.
			abc.Append("dataLength ="+DataLength.ToString());
			abc.Append("CashLimitReportCode ="+TransCode.ToString());
			abc.Append("RecordCount =");
			abc.Append("CashLimitReportResponse =");
			abc.Append("reserved =");
			
			return abc.ToString();
		}		
		#endregion
    }
}
