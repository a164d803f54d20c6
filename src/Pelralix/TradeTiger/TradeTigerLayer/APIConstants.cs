/*
 * Holds the protocol constants and byte helpers used to build and read fixed-layout messages.
 * TransCode names each message kind, and OrderConfirmationTick numbers the fields of an
 * order-confirmation tick. The helpers cut a sub-array out of a whole message buffer, XOR a buffer
 * with a repeating key from a start offset, and encode a string into a fixed-width, zero-padded
 * UTF-8 field. Message classes such as BktOrderRequest call GetByteArrayFromStructure during
 * parsing to cut each field at a running offset.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;
using System.Security.Cryptography;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
	public static class APIConstants
	{
		#region APIConstants
		public const string ChannelCode="PWR_TRD";
		public const Int16 encryptStrtIndx = 6;
		public static string ProductServiceID="";
		#region enum
		/// <summary>
		/// The short underlying type matches the 2-byte transaction-code field that message classes
		/// write right after the length prefix.
		/// </summary>
		public enum TransCode:short
		{
			Connection=0,
			Login=1,
			LogOff=2,
			Order=11,
			PelralixOrderConfirmation=12,
			ExchangeOrderConfirmation=13,
			ExchangeTradeConfirmation=14,
			BracketOrder = 15,
			BracketTSLOrder = 16,
			Scripmaster=21,
			FeedSubscription=22,
			FeedUnSubscription=23,
			MarketDepthSubscripe=24,
			MarketDepthUnsubscripe=25,
			MarketDepth=26,
			Indices=27,
			BidOffer=28,
			CashOrderReport=31,
			CashDPSRReport=32,
			CashOrderDetailsReport=33,
			CashTradeDetailsReport=34,
			CashLimitReport=35,            
			CashNetPositionReport=36,
			DerivativeOrderReport=41,
			DerivativeTurnOverReport=42,
			DerivativeFOOrderDetailsReport=43,
			DerivativeFOTradeDetailsReport=44,
			CommodityMCXOrderDetail=45,
			CommodityMCXTradeDetail=46,
			CommodityNCDEXOrderDetail=47,
			CommodityNCDEXTradeDetail=48,
			CommodityLimitReport=49,
			CurrencyNCOrderDetail=50,
			CurrencyNCTradeDetail=51,
			CurrencyMCXOrderDetail=52,
			CurrencyMCXTradeDetail=53,
			CurrencyLimitReport=54,
			LiveChart = 61,
			DailyChart = 62,
			IntraDayChart=63,
			Message=99,
		}

        public enum OrderConfirmationTick
        {
            ExchangeCodeTradeServer = 9,
            CustomerID = 10,
            MsgLength = 11,
            AckCode = 12,
            PelralixOrderID = 13, 
            ExchangeOrderID=14,
            ExchangeCode=15,
            SegmentCode = 16,     
            CustomerID2 = 17,     
            PelralixScripCode = 18,     
            BuySell = 19,
            OrderQty = 20,
            RemainingQty = 21,
            TradeQty = 22,
            DisclosedQty = 23,
            DisclosedRemainingQty = 24,
            OrderPrice = 25,
            TriggerPrice = 26,
            TradePrice = 27,
            TradeID = 28,
            ExchangeDateTime= 29,
            ExchangeGTD = 30,
            ExchangeGTDDate = 31,
            ChannelCode = 32,
            ChannelUser = 33,     
            ErrorMessage = 34,
            OrderTrailingPrice = 35,
            OrderTargetPrice = 36,
            UpperPrice = 37,
            ChildSLPrice = 38,
            LowerPrice = 39,             
        }
		#endregion      


		#region function
		/// <summary>
		/// Returns a new array of length bytes copied from StartPosition onward; for example, start
		/// 6 and length 10 take bytes 6 through 15. An IndexOutOfRangeException is thrown if
		/// StartPosition+length runs past the buffer, and a length of 0 gives an empty array.
		/// </summary>
		public static byte[] GetByteArrayFromStructure(byte[] CompleteStructure,int StartPosition,int length)
		{
			byte[] Data=new byte[length];
			for(int count=0;count<length;count++)
			{
				Data[count]=CompleteStructure[StartPosition+count];
			}
			return Data;
		}

		/// <summary>
		/// XORs every byte from srcStartIndex onward with the key, restarting the key at each block
		/// of key length measured from srcStartIndex. Bytes before srcStartIndex are copied
		/// unchanged, and the result is a new array. XOR undoes itself, so a second call with the
		/// same key and start restores the input.
		/// </summary>
		public static byte[] EncryptDecrypt(byte[] plainText, int srcStartIndex, byte[] password)
		{
			byte[] outputBytes = new byte[plainText.Length];
			int encPwdCnt = password.Length;
			for (int count = srcStartIndex; count < plainText.Length; count += password.Length)
			{
				// The last block can be shorter than the key. For example, with a 10-byte input,
				// start 6 and a 3-byte key, the block at 6 uses key bytes 0 to 2 and the block at
				// 9 uses only key byte 0, so no write goes past the end.
				if (plainText.Length < count + password.Length)
				{
					encPwdCnt = plainText.Length - count;
				}

				for (int countInner = 0; countInner < encPwdCnt; countInner++)
				{
					outputBytes[count+countInner]= (byte)(plainText[count+countInner]^password[countInner]);
				}
			}

			for(int countInner = 0; countInner < srcStartIndex; countInner++)
			{
				outputBytes[countInner]= plainText[countInner];
			}
			return outputBytes;
		}
		/// <summary>
		/// Always returns exactly ArraySize bytes, and a null string gives all zeros. "ABC" with
		/// size 5 gives 41 42 43 00 00. Longer strings are cut at the byte level, which can split a
		/// multi-byte UTF-8 character.
		/// </summary>
		public static byte[] GetPreciseArrayForString(string Str,int ArraySize)
		{
			byte[] Data=new byte[ArraySize];
			if(Str!=null)
			{
				byte[] encoded = System.Text.UTF8Encoding.UTF8.GetBytes(Str);
				Array.Copy(encoded, 0, Data, 0, encoded.Length > ArraySize ? ArraySize : encoded.Length);
			}
			return Data;
		}	
		#endregion
		#endregion


	}
}
