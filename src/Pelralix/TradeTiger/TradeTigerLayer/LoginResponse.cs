/// <summary>
/// Login with assinged asset response
/// Messag Code 2
/// </summary> 
using Pelralix.TradeTiger.Global;
using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Carries a status code, a MessageLength-wide text message and a variable number of
    /// ClientLengh-wide client entries, framed by the length header, the 2-byte message code and
    /// the reserved tail. The client list has no count of its own; its size follows from the total
    /// length in the header.
    /// </summary>
    public class LoginResponse : BaseStructure
    {
        /// <summary>
        /// Holds the 2-byte encoded status; it stays null until it is set or parsed.
        /// </summary>
        private byte[] statusCode;
        private byte[] message;
        /// <summary>
        /// clientList11Byte packs every client entry back to back, each one ClientLengh bytes wide.
        /// </summary>
        private short messageLength; private byte[] clientList11Byte;
        private short clientLength;

        /// <summary>
        /// Class Constructor
        /// </summary>
        public LoginResponse()
        {
            ClientLengh = 75;
            MessageLength = 250; //Assigning Length for TC
        }//End of Class Contructor  

        /// <summary>
        /// This constructor does not chain to the parameterless one, so it sets both widths itself;
        /// they must be set before ByteToStruct because the message slot and the client record size
        /// depend on them.
        /// </summary>
        public LoginResponse(byte[] data)
        {
            ClientLengh = 75;
            MessageLength = 250;
            this.ByteToStruct(data);
        }//End of Class Contructor // Byte to LoginResponse Data conversion packet 

        public short StatusCode
        {
            get { return Endian.ToInt16(statusCode, 0); }
            set { statusCode = Endian.GetBytes(value); }
        } // StatutsCode

        public string Message
        {
            get { return Encoding.ASCII.GetString(message).Trim('\0'); }
            set { message = Endian.TruncatingCopy(value, MessageLength); }
        }

        public short MessageLength
        {
            get { return messageLength; }
            set { messageLength = value; }
        }

        public string[] ClientList
        {
            get
            {
                // Integer division drops a trailing partial record: 160 bytes give a count of 2,
                // and the last 10 bytes are not decoded.
                int count = clientList11Byte.Length / ClientLengh;
                string[] array = new string[count];
                // One scratch buffer is reused for every record; each GetString call builds a new
                // string, so overwriting the buffer does not affect entries already decoded.
                byte[] oneClientIDBytes = new byte[ClientLengh];
                for (int i = 0; i < count; i++)
                {
                    Buffer.BlockCopy(clientList11Byte, i * ClientLengh, oneClientIDBytes, 0, ClientLengh);
                    array[i] = Encoding.ASCII.GetString(oneClientIDBytes).Trim('\0');
                }
                return array;
            }
            set
            {
                // Replaces the whole list; the buffer is sized at exactly entries times
                // ClientLengh, so 3 ids give 225 bytes.
                clientList11Byte = new byte[value.Length * ClientLengh];
                for (int i = 0; i < value.Length; i++)
                {
                    Buffer.BlockCopy( Endian.TruncatingCopy(value[i], ClientLengh), 0, clientList11Byte, i * ClientLengh, ClientLengh);
                }
            }
        }

        public short ClientLengh
        {
            get { return clientLength; }
            set { clientLength = value; }
        }

        /// <summary>
        /// convert structure into byte array
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            try
            {
                //Creating Length of the structure and initialize other parameter that required to convertion of Structure to Byte
                int index = 0;

                // The fixed part is the header, 2 bytes of message code, 2 of status, the 250-byte
                // message and the reserved tail; client bytes are added below only when a list
                // exists.
                dataLength =  DataLengthsLength + 2 + 2 // Message Code length // Status Code length  
                                + MessageLength + ReservedLength;

                if (clientList11Byte!=null)
                {
                    // Example: three clients add 225 bytes, so dataLength becomes
                    // DataLengthsLength + 254 + 225 + ReservedLength.
                    dataLength += clientList11Byte.Length; // client list
                }

                ExchangeStruct = new byte[dataLength];   //Create byte array of lenghth = data Packet length value 

                /***************************************Request Section *****************************/
                Buffer.BlockCopy(Endian.GetBytes(dataLength), 0, ExchangeStruct, index, DataLengthsLength);
                index += DataLengthsLength;

                Buffer.BlockCopy(Endian.GetBytes(this.TransCode), 0, ExchangeStruct, index, 2);
                index += 2;

                if (statusCode != null)
                {
                    //Response Status code Status Code Data
                    Buffer.BlockCopy(statusCode, 0, ExchangeStruct, index, 2);
                }
                // The status slot is kept even when statusCode is null, so the message always
                // starts 2 bytes after the message code.
                index += 2;

                if (message != null)
                {
                    Buffer.BlockCopy(message, 0, ExchangeStruct, index, MessageLength);
                }

                index += MessageLength;

                if (clientList11Byte != null)
                {
                    Buffer.BlockCopy(clientList11Byte, 0, ExchangeStruct, index, clientList11Byte.Length);
                    // Unlike the fixed slots, index moves here only when a list exists, because
                    // its bytes are counted in dataLength only in that case.
                    index += clientList11Byte.Length;
                }

                if (reserved != null)
                {
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength);
                }

                return ExchangeStruct;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());
            }

            return null;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                //Response Message
                //initialize intex to ZERO
                int index = 0;
                //Calculating data length from received byte array
                dataLength = Endian.BigEndian.ToInt32(ByteStructure, index);
                index += DataLengthsLength;

                this.TransCode = Endian.ToInt16(ByteStructure, index);
                index += 2;

                // Goes through the property, so the status is stored as re-encoded by
                // Endian.GetBytes rather than as the raw received bytes.
                this.StatusCode = Endian.ToInt16(ByteStructure, index);
                index += 2;

                message = APIConstants.GetByteArrayFromStructure(ByteStructure, index, MessageLength );
                index += MessageLength;

                // The client bytes are whatever lies between the message and the reserved tail
                // according to the header length. For the 3-client packet above, dataLength -
                // (DataLengthsLength + 254 + ReservedLength) gives 225, which is three 75-byte
                // entries.
                clientList11Byte = APIConstants.GetByteArrayFromStructure(ByteStructure, index, dataLength - (index + ReservedLength));
                index += clientList11Byte.Length;

                // Reserved is read right after the client bytes, so its position depends on the
                // header length matching the actual layout.
                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());
            }
        } // End of ByteToStruct()

        public override string ToString()
        {
            string str = string.Empty;
            // The slot labelled Date here is filled with the StatusCode value.
            str = "[Message Length : (" + this.dataLength + "), Message Code : (" + this.TransCode + "), Date : (";
            if(this.statusCode!=null)
            {
                str += StatusCode;
            }
            str += "), Message : (";
            if(this.message!=null)
            {
                str += Message;
            }

            str += "), ClientList : ( ";
            if(clientList11Byte!=null)
            {
                for (int i = 0; i < ClientList.Length; i++)
                {
                    str += ClientList[i];

                    if (i != ClientList.Length - 1)
                    {
                        str += ",";
                    }
                }
            }
            
            str += "), Reserved : (";
            if (reserved != null)
            {
                // Only ReservedLength is shown, not the contents of the reserved bytes.
                str += ReservedLength;
                
            }
            str += ")]";
            return str;
        }// End of ToString()

        public override string GetStructInfo()
        {
            StringBuilder strBuilder = new StringBuilder();
            // Reports only the header values, message length and message code; the status, message
            // and clients appear in ToString instead.
            strBuilder.Append("[Message Length : (").Append(dataLength).Append("), Message Code : (").Append(TransCode).Append("), ");
            strBuilder.Append("Reserved : ()");
            strBuilder.Append("], ");
            return (strBuilder).ToString();
        }
    }//End of Class LoginResponse : BaseStructure
}//End of Namespace
