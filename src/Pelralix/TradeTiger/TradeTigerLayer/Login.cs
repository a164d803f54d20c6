/// <summary>
/// Platform Login information
/// Messag Code 1
/// </summary> 
using Pelralix.TradeTiger.Global;
using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Login request packet: header, a 2-byte message code, four fixed-width ASCII fields (30, 20,
    /// 20, 20 bytes), then the reserved block.
    /// </summary>
    public class Login : BaseStructure
    {
        private byte[] loginID;
        private short loginLength; private byte[] memberKadavusol;
        private short memberKadavusolLength; private byte[] tradingKadavusol;
        private short tradingKadavusolLength; private byte[] ip;
        private short iPLength;

        /// <summary>
        /// Class Constructor
        /// </summary>
        public Login()
        {
            // These widths decide the wire layout; a change must match what the receiving side
            // expects.
            LoginLength = 30;

            MemberKadavusolLength = 20;
            TradingKadavusolLength = 20;
            IPLength = 20; //Assigning Length for TC

        }//End of Class Contructor                                                              

        /// <summary>
        /// 
        /// </summary>
        /// <param name="data"></param>
        public Login(byte[] data)
            : this()
        {
            // Parsing needs the widths that this() sets, so the chained constructor must run
            // first.
            this.ByteToStruct(data);
        }//End of Class Contructor // Byte to Login Data conversion packet

        /// <summary>
        /// 
        /// </summary>
        public string LoginId
        {
            get { return Encoding.ASCII.GetString(loginID).Trim('\0'); }
            set { loginID = Endian.TruncatingCopy(value, LoginLength); }
        }

        public short LoginLength
        {
            get { return loginLength; }
            set { loginLength = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string MemberKadavusol
        {
            get { return Encoding.ASCII.GetString(memberKadavusol).Trim('\0'); }
            set { memberKadavusol = Endian.TruncatingCopy(value, MemberKadavusolLength); }
        }
        /// <summary>
        /// 
        /// </summary>
        public short MemberKadavusolLength
        {
            get { return memberKadavusolLength; }
            set { memberKadavusolLength = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TradingKadavusol
        {
            get { return Encoding.ASCII.GetString(tradingKadavusol).Trim('\0'); }
            set { tradingKadavusol = Endian.TruncatingCopy(value, TradingKadavusolLength); }
        }


        /// <summary>
        /// 
        /// </summary>
        public short TradingKadavusolLength
        {
            get { return tradingKadavusolLength; }
            set { tradingKadavusolLength = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string IP
        {
            get { return Encoding.ASCII.GetString(ip).Trim('\0'); }
            set { ip = Endian.TruncatingCopy(value, IPLength); }
        }

        /// <summary>
        /// 
        /// </summary>
        public short IPLength
        {
            get { return iPLength; }
            set { iPLength = value; }
        }

        /// <summary>
        /// Structure convert into byte array
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            try
            {
                //Creating Length of the structure and initialize other parameter that required to convertion of Structure to Byte
                int index = 0;

                // The 2 is the message code slot; with the default widths this is
                // DataLengthsLength + 92 + ReservedLength.
                dataLength = DataLengthsLength + 2 + LoginLength + MemberKadavusolLength + TradingKadavusolLength + IPLength + ReservedLength;

                ExchangeStruct = new byte[dataLength];   //Create byte array of lenghth = data Packet length value 

                /***************************************Request Section *****************************/
                Buffer.BlockCopy(Endian.GetBytes(dataLength), 0, ExchangeStruct, index, DataLengthsLength);
                index += DataLengthsLength;

                Buffer.BlockCopy(Endian.GetBytes(this.TransCode), 0, ExchangeStruct, index, 2);
                index += 2;

                // Unlike the other packets, none of these fields is null-checked; an unset one
                // throws, and the method then returns null.
                Buffer.BlockCopy(loginID, 0, ExchangeStruct, index, LoginLength);
                index += LoginLength;

                Buffer.BlockCopy(memberKadavusol, 0, ExchangeStruct, index, MemberKadavusolLength);
                index += MemberKadavusolLength;

                Buffer.BlockCopy(tradingKadavusol, 0, ExchangeStruct, index, TradingKadavusolLength);
                index += TradingKadavusolLength;

                Buffer.BlockCopy(ip, 0, ExchangeStruct, index, IPLength);
                index += IPLength;

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength);
                }

                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null,
                  "StructToBytes -> Login : " + ex.StackTrace + ", " + ex.Message);
            }

            return null; // Retunr null if any error
        }// End of StructToBytes()

        /// <summary>
        /// Byte array converted into Structure
        /// </summary>
        /// <param name="ByteStructure"></param>

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {

                //initialize intex to ZERO
                int index = 0;
                //Calculating data length from received byte array
                dataLength = Endian.BigEndian.ToInt32(ByteStructure, index);
                index += DataLengthsLength;

                // Read using Endian.ToInt16 rather than Endian.BigEndian, as in StructToByte, so
                // the two stay consistent only while both use the same byte order.
                this.TransCode = Endian.ToInt16(ByteStructure, index);
                index += 2;

                //Login ID
                this.loginID = APIConstants.GetByteArrayFromStructure(ByteStructure, index, LoginLength);
                index += LoginLength;

                memberKadavusol = APIConstants.GetByteArrayFromStructure(ByteStructure, index, MemberKadavusolLength);
                index += MemberKadavusolLength;

                tradingKadavusol = APIConstants.GetByteArrayFromStructure(ByteStructure, index, TradingKadavusolLength);
                index += TradingKadavusolLength;

                ip = APIConstants.GetByteArrayFromStructure(ByteStructure, index, IPLength);
                index += IPLength;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string GetStructInfo()
        {
            StringBuilder strBuilder = new StringBuilder();
            // Shows only the header values; the login fields are left out of the summary.
            strBuilder.Append("[Message Length : (").Append(dataLength).Append("), Message Code : (").Append(TransCode).Append("), ");
            strBuilder.Append("Reserved : ()");
            strBuilder.Append("], ");
            return (strBuilder).ToString();
        }
    }
}//End of Namespace
