/*
 * Builds and parses a tick request message laid out as a length field, a 2-byte transaction code,
 * a 2-byte count, a run of fixed-width ASCII scrip slots and a reserved block. StructToByte writes
 * these fields in that order into ExchangeStruct. ByteToStruct reads them back in the same order
 * and works out the scrip block size from the stored length. ScripList converts between a string
 * array and the packed slot bytes. Count is not derived from the scrips, so callers set Count and
 * ScripList before serializing. Both conversions log exceptions through GeneralEvents instead of
 * throwing.
 */
using System;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{ 
    public class TickRequest : BaseStructure
    {
        /// <summary>
        /// Raw bytes behind Count, in BitConverter's machine byte order. When this is null,
        /// StructToByte leaves those two bytes zero.
        /// </summary>
        public byte[] count;
        public byte[] scripList;
        private Int16 scripListLength;               

 

        public TickRequest()
        {
            // StructToByte replaces this buffer with one sized to the current content.
            ExchangeStruct = new byte[12];
        }

        public TickRequest(byte[] data) 
        {
            ExchangeStruct = new byte[12];
            // Parsing happens at once. A malformed buffer is only logged, so fields read before
            // the failure keep their parsed values.
            this.ByteToStruct(data);
        }

        public Int16 Count
        {
            // Throws if count was never set or parsed.
            get { return BitConverter.ToInt16(this.count, 0); }
            set { this.count = BitConverter.GetBytes(value); }
        }

        public Int16 CountLength 
        {
            get { return 2; }
        }
       
        public string[] ScripList
        {
            get 
            { 
                if (scripList != null)
                {
                    // Integer division drops any tail shorter than one slot. With a slot width of
                    // 10, a 25-byte block yields two names.
                    int scripCount = scripList.Length / Constants.TT_SCRIP_LEN;
                    string[] data = new string[scripCount];
                    // One buffer is reused for every slot. Each copy overwrites all of it, so no
                    // bytes carry over from the previous name.
                    byte[] newScripArray = new byte[Constants.TT_SCRIP_LEN];
                    for (int i = 0; i < scripCount; i++)
                    {
                        Array.Copy(scripList, i * Constants.TT_SCRIP_LEN, newScripArray, 0, Constants.TT_SCRIP_LEN);
                        // Only NUL padding is trimmed, at both ends. Spaces stay in the name.
                        data[i] = Encoding.ASCII.GetString(newScripArray).Trim(new Char[] { '\0' });
                    }
                    return data; 
                }
                else
                    return null;
            }

            set 
            { 
                // Each string gets exactly one slot of TT_SCRIP_LEN bytes, so the block length is
                // always a multiple of the slot width. A null array throws here.
                scripList = new byte[value.Length * Constants.TT_SCRIP_LEN];
                
                for (int i = 0; i < value.Length; i++)
                {
                    Array.Copy(APIConstants.GetPreciseArrayForString(value[i], Constants.TT_SCRIP_LEN), 0, scripList, i * Constants.TT_SCRIP_LEN,Constants.TT_SCRIP_LEN);
                }

            }
        }


        public Int16 ScripListLength
        {
            get { return scripListLength; }
            set { scripListLength = value; }
        }


        public override byte[] StructToByte()
        {
            try
            {
                int pos = 0;

                // Total message length counted in bytes: the length field, a 2-byte struct code,
                // the 2-byte count, every fixed-width scrip slot and the reserved block.
                // When no scrips are set the scrip block is empty.
                this.dataLength = this.DataLengthsLength + 2 + this.CountLength + (scripList == null ? 0 : scripList.Length) + this.ReservedLength;
                // Every field has a fixed offset from the start except the reserved block, which
                // follows the variable-length scrip block.
                this.ExchangeStruct = new byte[this.dataLength];

                Array.Copy(BitConverter.GetBytes(dataLength), 0, ExchangeStruct, pos, this.DataLengthsLength);
                pos += DataLengthsLength;

                Array.Copy(BitConverter.GetBytes(this.TransCode), 0, ExchangeStruct, pos, 2);
                pos += 2;

                if (count != null)
                {
                    Array.Copy(count, 0, ExchangeStruct, pos, this.CountLength);
                }
                // The offset advances even when count is null, so later fields keep their
                // positions.
                pos += CountLength;

                if (scripList != null)
                {
                    Array.Copy(scripList, 0, ExchangeStruct, pos, this.scripList.Length);
                    pos += scripList.Length;
                }

                // If reserved is shorter than ReservedLength, Array.Copy throws and the method
                // returns null through the catch.
                if (reserved != null)
                {
                    Array.Copy(reserved, 0, ExchangeStruct, pos, this.ReservedLength);
                }
                return ExchangeStruct;
            }
            catch (Exception e)
            {
                // Callers must handle a null result.
                GeneralEvents.Reference.RaiseOnLogger(null, e.ToString());
                return null;
            }
        }

        public override void ByteToStruct(byte[] ByteStructure)
        { 
            try
            {
                int pos = 0;

                this.dataLength = BitConverter.ToInt32(ByteStructure, pos);
                pos += DataLengthsLength;

                this.TransCode = BitConverter.ToInt16(ByteStructure, pos);
                 pos += 2;

                count = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.CountLength);
                pos += CountLength;

                // The scrip block gets whatever lies between the 2-byte count and the reserved
                // tail. With a 4-byte length field, a stored length of 40 and 6 reserved bytes,
                // pos is 8 and the block is 26 bytes.
                scripList = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.dataLength - pos - this.ReservedLength);
                pos += scripList.Length;

                reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, pos, this.ReservedLength);
            }
            catch (Exception e)
            {
                // Errors are swallowed here, so callers cannot tell that a parse failed.
                GeneralEvents.Reference.RaiseOnLogger(null, e.ToString());
            }
        }


        public override string GetStructInfo()
        {
            StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(" [DataLength] : " + this.dataLength)
                .Append(" [TransCode] : " + this.TransCode)
                .Append(" [ScripList] : ");

            if (scripList != null)
            {
                // Each access to ScripList decodes the whole block again, so this loop decodes it
                // several times per name.
                for (int i = 0; i < this.ScripList.Length; i++)
                {
                    sb.Append(this.ScripList[i]);
                    if (i != this.ScripList.Length - 1)
                    {
                        sb.Append(",");
                    }
                }
            }

            sb.Append(" [Count] : ");
                
                if(count != null)
                {
                  sb.Append(this.Count);
                }

            // Unlike ToString, this output leaves out the reserved bytes.
            sb.Append(" [ServerExtraBuffer] : ");
                

            return sb.ToString();
        }

        /// <summary>
        /// Shows the same fields as GetStructInfo, but puts Count before the scrips and adds the
        /// reserved block.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" [DataLength] : " + dataLength)
                .Append(" [TransCode] : " + TransCode)
                .Append(" [Count] : ");

                if(count!=null)
                {
                    sb.Append(Count);
                }
                sb.Append(" [scripList] : ");
                
                if(scripList!=null)
                {
                    for(int i=0;i<ScripList.Length;i++)
                    {
                        sb.Append(ScripList[i]);
                        if(i!=ScripList.Length-1)
                        {
                            sb.Append(",");
                        }
                    }
                }

                sb.Append(" [Reserved] : ");

                if(reserved!=null)
                {
                    sb.Append(Reserved);
                }
               
                sb.Append(" [ServerExtraBuffer] : " );
               
            return sb.ToString();
        }
     }
}
