using System.Linq;
using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// One funds-limits record in a fixed layout: a 4-byte length, the customer ID, fifteen 4-byte
    /// integers in a fixed order, then the reserved bytes. StructToByte and ByteToStruct have to
    /// walk the fields in the same order, or every later field is read at the wrong offset.
    /// </summary>
    public class CashLimitReport:BaseStructure
    {	
		#region Private Members
			private short mCustomerIDLength;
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
				// This is the same sum that StructToByte works out, so a new record already
				// reports its full size before it is serialized. If a field is added or removed,
				// this sum, the one in StructToByte and ByteToStruct all have to change together.
				DataLength = DataLengthLength+CustomerIDLength+CurrentCashBalanceLength+PendingWithdrawalRequestLength+NonCashLimitLength+CashBplLength+CashMTMLength+LimitAgainstSharesLength+CashPreviousSettlementExposureLength+IntradayMarginCashLength+FnoMTMLength+FnoPremiumLength+FnoBplLength+IntradayMarginFnoLength+IntradayMarginCommLength+HoldFundsLength+TotalLength+ReservedLength;
			}
			
			/// <summary>
			/// Parses the record right away. The buffer has to be at least as long as the full
			/// layout; CustomerIDLength is whatever the field holds when parsing starts, since this
			/// constructor never sets it.
			/// </summary>
			public CashLimitReport(byte[] data)
			{
				SetRequestCode();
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
	
			/// <summary>
			/// Reading strips NUL padding from both ends, so an ID stored as "AB\0\0" comes back as
			/// "AB". The setter sizes the byte array by CustomerIDLength, so that length has to be
			/// set before the ID.
			/// </summary>
			public String CustomerID
			{
				get  
					{
						// This throws if mCustomerID has never been set or parsed.
						return Encoding.ASCII.GetString(mCustomerID).Trim(new char[1]);
					}
				set
					{ 
						 mCustomerID = SysUtils.SToByte(value,CustomerIDLength);
					}
			}
		 
			
		//-------------------------------------------Current Cash Balance-------
			public short CurrentCashBalanceLength
			{ 
				get
				{ 	
					return 4;
				}
			}
		
		    public int CurrentCashBalance
		    {
				get
				{ 	
					// Reading any of these integer properties before its bytes are set or parsed
					// passes a null array to SysUtils.ToInt32.
					return   SysUtils.ToInt32(mCurrentCashBalance,0);
				}
			
				set
				{	
					mCurrentCashBalance = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mPendingWithdrawal,0);
				}
			
				set
				{	
					mPendingWithdrawal = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mNonCashLimit,0);
				}
			
				set
				{	
					mNonCashLimit = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mCashBpl,0);
				}
			
				set
				{	
					mCashBpl = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mCashMtm,0);
				}
			
				set
				{	
					mCashMtm = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mLimitAgainstShares,0);
				}
			
				set
				{	
					mLimitAgainstShares = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mCashPreviousSettlement,0);
				}
			
				set
				{	
					mCashPreviousSettlement = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mIntraDayCash,0);
				}
			
				set
				{	
					mIntraDayCash = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mFnoMtm,0);
				}
			
				set
				{	
					mFnoMtm = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mFnoPremimum,0);
				}
			
				set
				{	
					mFnoPremimum = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mFnoBpl,0);
				}
			
				set
				{	
					mFnoBpl = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mFnoIntraDayMargin,0);
				}
			
				set
				{	
					mFnoIntraDayMargin = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mCommIntradMargin,0);
				}
			
				set
				{	
					mCommIntradMargin = SysUtils.Int32ToByte(value);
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
					return   SysUtils.ToInt32(mHoldfund,0);
				}
			
				set
				{	
					mHoldfund = SysUtils.Int32ToByte(value);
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
		
		    public int Total
		    {
				get
				{ 	
					return   SysUtils.ToInt32(mTotal,0);
				}
			
				set
				{	
					mTotal = SysUtils.Int32ToByte(value);
				}
			    
		    }
		    
		#endregion
		
		#region Private Functions
			private void SetRequestCode()
			{
				// The code 10 is set by both constructors. It is not written into this record's
				// bytes, because StructToByte here has no request-code field.
				RequestCode = 10;
			}
		#endregion
		
		#region Public Overridable Functions
		public override byte[] StructToByte()
	    {
			int lPosition=0;
            // The wire size is 4 + CustomerIDLength + 15 × 4 + ReservedLength. For example, with
            // an ID length of 10 that is 74 + ReservedLength.
            dataLength =DataLengthLength+CustomerIDLength+CurrentCashBalanceLength+PendingWithdrawalRequestLength+NonCashLimitLength+CashBplLength+CashMTMLength+LimitAgainstSharesLength+CashPreviousSettlementExposureLength+IntradayMarginCashLength+FnoMTMLength+FnoPremiumLength+FnoBplLength+IntradayMarginFnoLength+IntradayMarginCommLength+HoldFundsLength+TotalLength+ReservedLength;
           
            ExchangeStruct = new byte[dataLength];
            
            Array.Copy(SysUtils.Int32ToByte(dataLength),0, ExchangeStruct,lPosition, DataLengthLength);            
            lPosition = lPosition + DataLengthLength;
            
            // Unlike the fields further down, the customer ID and most of the integer fields have
            // no null guard. Serializing before they are all set throws.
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
		    
		    // With no value set, CashMTM is left as zero bytes from the new buffer, but its offset
		    // is still skipped, so the fields after it keep their positions. FnoMTM,
		    // IntradayMarginComm, Total and reserved work the same way.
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
		    if(reserved!=null)
		    {
			Array.Copy(reserved,0,ExchangeStruct,lPosition,ReservedLength);
		    }
            lPosition = lPosition+ReservedLength;
		    
		    return ExchangeStruct;
	    }    
	    
	    public override void ByteToStruct(byte[] ByteStructure)
		{
			int lPosition=0;

            // The length prefix is stored but not checked against the buffer. Each later field is
            // sliced at a running offset, so a short buffer fails at the first field that goes
            // past its end.
            dataLength = SysUtils.ToInt32(ByteStructure, lPosition);
            lPosition = lPosition + DataLengthLength;
            
            // The slice width comes from the current CustomerIDLength, so this only lines up if
            // the caller set it the same way the sender sized the ID.
            mCustomerID = SysUtils.SubArray(ByteStructure,lPosition,CustomerIDLength);
            lPosition =lPosition+CustomerIDLength;
            
            mCurrentCashBalance = SysUtils.SubArray(ByteStructure,lPosition,CurrentCashBalanceLength);
            lPosition = lPosition + CurrentCashBalanceLength;
		    
		    mPendingWithdrawal = SysUtils.SubArray(ByteStructure,lPosition,PendingWithdrawalRequestLength);
            lPosition = lPosition + PendingWithdrawalRequestLength;
		    
		    mNonCashLimit = SysUtils.SubArray(ByteStructure,lPosition,NonCashLimitLength);
            lPosition = lPosition + NonCashLimitLength;
		    
		    mCashBpl = SysUtils.SubArray(ByteStructure,lPosition,CashBplLength);
            lPosition = lPosition + CashBplLength;
		    
		    mCashMtm = SysUtils.SubArray(ByteStructure,lPosition,CashMTMLength);
            lPosition = lPosition + CashMTMLength;
		    
		    mLimitAgainstShares = SysUtils.SubArray(ByteStructure,lPosition,LimitAgainstSharesLength);
            lPosition = lPosition + LimitAgainstSharesLength;
		    
		    mCashPreviousSettlement = SysUtils.SubArray(ByteStructure,lPosition,CashPreviousSettlementExposureLength);
            lPosition = lPosition + CashPreviousSettlementExposureLength;
		    
		    mIntraDayCash = SysUtils.SubArray(ByteStructure,lPosition,IntradayMarginCashLength);
            lPosition = lPosition + IntradayMarginCashLength;
		    
		    mFnoMtm = SysUtils.SubArray(ByteStructure,lPosition,FnoMTMLength);
            lPosition = lPosition + FnoMTMLength;
		    
		    mFnoPremimum = SysUtils.SubArray(ByteStructure,lPosition,FnoPremiumLength);
            lPosition = lPosition + FnoPremiumLength;
		    
		    mFnoBpl = SysUtils.SubArray(ByteStructure,lPosition,FnoBplLength);
            lPosition = lPosition + FnoBplLength;
		    
		    mFnoIntraDayMargin = SysUtils.SubArray(ByteStructure,lPosition,IntradayMarginFnoLength);
            lPosition = lPosition + IntradayMarginFnoLength;
		    
		    mCommIntradMargin = SysUtils.SubArray(ByteStructure,lPosition,IntradayMarginCommLength);
            lPosition = lPosition + IntradayMarginCommLength;
		    
		    mHoldfund = SysUtils.SubArray(ByteStructure,lPosition,HoldFundsLength);
            lPosition = lPosition + HoldFundsLength;
		    
		    mTotal = SysUtils.SubArray(ByteStructure,lPosition,TotalLength);
            lPosition = lPosition + TotalLength;
            
            reserved = SysUtils.SubArray(ByteStructure,lPosition,ReservedLength);
            lPosition = lPosition+ReservedLength;
            
        }

		public override string ToString()
		{
			StringBuilder lStringBuilder = new StringBuilder();
			lStringBuilder.Append(base.ToString());
			
			lStringBuilder.Append("dataLength ="+DataLength.ToString());
			lStringBuilder.Append("mCustomerID ="+CustomerID);
			lStringBuilder.Append("CurrentCashBalance ="+CurrentCashBalance.ToString());
			lStringBuilder.Append("PendingWithdrawalRequest ="+PendingWithdrawalRequest.ToString());
			lStringBuilder.Append("NonCashLimit ="+NonCashLimit.ToString());
			lStringBuilder.Append("CashBpl ="+CashBpl.ToString());
			// A null field prints the label with no value, so the other labels keep their order.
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
			// Only the length and request code get values here. The other labels are written with
			// nothing after them.
			StringBuilder abc = new StringBuilder();
			abc.Append("dataLength ="+DataLength.ToString());
			abc.Append("CashLimitReportCode ="+RequestCode.ToString());
			abc.Append("RecordCount =");
			abc.Append("CashLimitReportResponse =");
			abc.Append("reserved =");
			
			return abc.ToString();
		}		
		#endregion
    }
}
