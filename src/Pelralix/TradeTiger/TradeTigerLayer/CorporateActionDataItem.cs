using Pelralix.TradeTiger.Global;
using System;
using System.Text;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Fixed-layout corporate action packet: header, five 4-byte big-endian integers, a 15-byte
    /// ASCII type, then the reserved block.
    /// </summary>
    public class CorporateActionDataItem : BaseStructure
    {
        private byte[] date;
        private byte[] factor;
        private byte[] newQuantity;
        private byte[] oldQuantity;
        private byte[] premium;
        /// <summary>
        /// TypeLength is fixed at 15 by the constructor, and both conversions slice with it.
        /// </summary>
        private short typeLength; private byte[] type;

        /// <summary>
        /// The value to initialize various structure sizes and data length value
        /// </summary>
        public CorporateActionDataItem()
        {
            //Assgin required variable length to the structure
            TypeLength = 15;

            //Assigning Total Length
            dataLength = DataLengthsLength + DateLength + FactorLength
                          + NewQuantityLength + OldQuantityLength + PremiumLength + TypeLength + ReservedLength;
        }//End of Class Contructor                                                              

        /// <summary>
        /// The value to initialize various structure sizes and data length value along with recieved byte array into structure
        /// </summary>
        /// <param name="data"></param>
        public CorporateActionDataItem(byte[] data)
            : this()
        {
            // Relies on this() having set TypeLength first; without it the type slice would be
            // empty.
            this.ByteToStruct(data);
        }//End of Class Contructor

        public short DateLength { get { return 4; } }
        public int Date
        {
            get { return Endian.BigEndian.ToInt32(date, 0); }
            set { date = Endian.GetBytes(value); }
        }

        public short FactorLength { get { return 4; } }
        public int Factor
        {
            get { return Endian.BigEndian.ToInt32(factor, 0); }
            set { factor = Endian.GetBytes(value); }
        }

        public short NewQuantityLength { get { return 4; } }
        public int NewQuantity
        {
            get { return Endian.BigEndian.ToInt32(newQuantity, 0); }
            set { newQuantity = Endian.GetBytes(value); }
        }

        public short OldQuantityLength { get { return 4; } }
        public int OldQuantity
        {
            get { return Endian.BigEndian.ToInt32(oldQuantity, 0); }
            set { oldQuantity = Endian.GetBytes(value); }
        }

        public short PremiumLength { get { return 4; } }
        public int Premium
        {
            get { return Endian.BigEndian.ToInt32(premium, 0); }
            set { premium = Endian.GetBytes(value); }
        }

        public short TypeLength
        {
            get { return typeLength; }
            set { typeLength = value; }
        }
        public String Type
        {
            get { return Encoding.ASCII.GetString(type).Trim('\0'); }
            // Truncated or NUL-padded to TypeLength bytes, so a longer type is silently shortened.
            set { type = Endian.TruncatingCopy(value, TypeLength); }
        }

        /// <summary>
        /// To convert STRUCTURE into BYTE Stream
        /// </summary>
        /// <returns></returns>
        public override byte[] StructToByte()
        {
            try
            {
                //Creating Length of the structure and initialize other parameter that required to convertion of Structure to Byte
                int index = 0;
                // With the fixed sizes this is DataLengthsLength + 20 + 15 + ReservedLength.
                int lengthOfByteArr = DataLengthsLength + DateLength + FactorLength
                                       + NewQuantityLength + OldQuantityLength + PremiumLength + TypeLength + ReservedLength;
                dataLength = Int32.Parse(lengthOfByteArr.ToString());

                ExchangeStruct = new byte[lengthOfByteArr];   //Create byte array of lenghth = data Packet length value 

                /**********************************Header Fill**********************************/
                Buffer.BlockCopy(Endian.GetBytes(lengthOfByteArr), 0, ExchangeStruct, index, DataLengthsLength);
                index += DataLengthsLength;

                // A null field leaves zero bytes in its slot, and the offset still moves past it.
                if (date != null)
                {
                    //Date
                    Buffer.BlockCopy(date, 0, ExchangeStruct, index, DateLength);
                }
                index += DateLength;

                if (factor != null)
                {
                    //Factor
                    Buffer.BlockCopy(factor, 0, ExchangeStruct, index, FactorLength);
                }
                index += FactorLength;

                if (newQuantity != null)
                {
                    //New Quantity
                    Buffer.BlockCopy(newQuantity, 0, ExchangeStruct, index, NewQuantityLength);
                }
                index += NewQuantityLength;

                if (oldQuantity != null)
                {
                    //Old Quantity
                    Buffer.BlockCopy(oldQuantity, 0, ExchangeStruct, index, OldQuantityLength);
                }
                index += OldQuantityLength;

                if (premium != null)
                {
                    //Premium
                    Buffer.BlockCopy(premium, 0, ExchangeStruct, index, PremiumLength);
                }
                index += PremiumLength;

                if (type != null)
                {
                    //Type
                    Buffer.BlockCopy(type, 0, ExchangeStruct, index, TypeLength);
                }
                index += TypeLength;

                if (reserved != null)
                {
                    //Reserved
                    Buffer.BlockCopy(reserved, 0, ExchangeStruct, index, ReservedLength);
                }
                index += ReservedLength;

                return ExchangeStruct;
            }
            catch (Exception ex)
            {
                // Errors are logged only, and null is returned below.
                GeneralEvents.Reference.RaiseOnLogger(null,
                  "StructToBytes -> CorporateActionDataItem : " + ex.StackTrace + ", " + ex.Message);
            }

            return null; // Retunr null if any error
        }//End of StructToByte()

        /// <summary>
        /// To convert BYTE into STRUCTURE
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
                // The header length is recorded but not used to bound the reads that follow.
                index += DataLengthsLength;


                //Date
                this.date = APIConstants.GetByteArrayFromStructure(ByteStructure, index, DateLength);

                index += DateLength;

                factor = APIConstants.GetByteArrayFromStructure(ByteStructure, index, FactorLength);

                index += FactorLength;

                newQuantity = APIConstants.GetByteArrayFromStructure(ByteStructure, index, NewQuantityLength);

                index += NewQuantityLength;

                oldQuantity = APIConstants.GetByteArrayFromStructure(ByteStructure, index, OldQuantityLength);

                index += OldQuantityLength;

                premium = APIConstants.GetByteArrayFromStructure(ByteStructure, index, PremiumLength);

                index += PremiumLength;

                // The type is copied raw here; padding is trimmed only when the Type property is
                // read.
                type = APIConstants.GetByteArrayFromStructure(ByteStructure, index, TypeLength);

                index += TypeLength;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, ReservedLength);

            }
            catch (Exception ex)
            {
                // On a short or null input the fields after the failure point stay null.
                GeneralEvents.Reference.RaiseOnLogger(null, "ByteToStruct -> CorporateActionDataItem : " + ex.StackTrace + ", " + ex.Message);
            }

        }//End of ByteToStruct()

        public override string GetStructInfo()
        {
            return "";
        }//End of GetStructInfo()

        /// <summary>
        /// To display request packet information on Request format For DEBUGING PURPOSE
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //Send only request part. This function will be used for sending all structure packets
            StringBuilder strBuilder = new StringBuilder();
            // Only date is checked; if another field is null while date is set, its getter will
            // still throw.
            if (date != null)
            {
                strBuilder.Append("[DataLength : (" + DataLength.ToString());
                strBuilder.Append("), Date : (" + Date.ToString());
                strBuilder.Append("), Factor : (" + Factor.ToString());
                strBuilder.Append("), NewQuantity : (" + NewQuantity.ToString());
                strBuilder.Append("), OldQuantity : (" + OldQuantity.ToString());
                strBuilder.Append("), Premium : (" + Premium.ToString());
                strBuilder.Append("), Type : (" + Type.ToString());
                strBuilder.Append("), Reserved : (");
                strBuilder.Append(")]");
            }
            return (strBuilder).ToString();
        }//End of ToString()

    }//End of Class CorporateActionDataItem : BaseStructure
}//End of Namespace
