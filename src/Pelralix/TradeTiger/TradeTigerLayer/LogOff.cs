/*
 * Represents a log-off message and converts it to and from a byte packet laid out as a 4-byte
 * total length, a 2-byte transaction code, a login id of LoginIdLength bytes and ReservedLength
 * reserved bytes. StructToByte computes the length from the two length settings and writes the
 * header fields in network byte order. ByteToStruct reads fields in the same order using
 * BitConverter directly, so LoginIdLength and ReservedLength must already hold the expected widths
 * when it runs.
 */
using System;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class LogOff : BaseStructure
    {
        byte[] loginId;
        short loginIdLength;

        public LogOff()
        {
            // Default length; StructToByte replaces it with the length computed from the field
            // widths.
            this.DataLength = 30;
        }

        public LogOff(byte[] data)
            : this()
        {
            // Runs right after the default constructor, so LoginIdLength is still at its default
            // value here.
            this.ByteToStruct(data);
        }

        public string LoginId
        {
            // new char[1] holds a single '\0', so this strips NUL padding from both ends of the
            // decoded id.
            get { return System.Text.Encoding.ASCII.GetString(this.loginId).Trim(new char[1]); }
            set
            {
                // The stored array is sized by LoginIdLength, so set that width before assigning
                // the id.
                this.loginId = APIConstants.GetPreciseArrayForString(value, this.LoginIdLength);
            }
        }

        public short LoginIdLength
        {
            get { return loginIdLength; }
            set { loginIdLength = value; }
        }

        public override byte[] StructToByte()
        {
            int index;
            byte[] wPkt;
            try
            {
                index = 0;
                // For example, LoginIdLength 10 and ReservedLength 4 give 4 + 2 + 10 + 4 = 20
                // bytes.
                this.dataLength = (int)(sizeof(int) + sizeof(short) + this.LoginIdLength + this.ReservedLength);
                this.ExchangeStruct = new byte[this.dataLength];

                Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(this.dataLength)), 0, this.ExchangeStruct, index, sizeof(int));
                index += sizeof(int);

                Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(this.TransCode)), 0, this.ExchangeStruct, index, sizeof(short));
                index += sizeof(short);

                // Copies exactly LoginIdLength bytes, so loginId must be at least that long.
                Array.Copy(this.loginId, 0, this.ExchangeStruct, index, this.LoginIdLength);
                index += this.LoginIdLength;

                // When reserved is null, its bytes stay zero in the freshly allocated array.
                if (this.reserved != null)
                {
                    Array.Copy(this.reserved, 0, this.ExchangeStruct, index, this.ReservedLength);
                }

                wPkt = this.ExchangeStruct;
            }
            catch (Exception ee)
            {
                Global.GeneralEvents.Reference.RaiseOnLogger(null, "Error " +
                    "in structtobyte() - " + ee.Message + " ScripCode " + ee.StackTrace);
                // On any failure the error is logged and callers receive null instead of a packet.
                return null;
            }
            return wPkt;
        }

        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int index = 0;

                // The header values are read with BitConverter alone, without a network-to-host
                // conversion.
                this.dataLength = BitConverter.ToInt32(ByteStructure, index);
                index += sizeof(int);

                this.TransCode = BitConverter.ToInt16(ByteStructure, index);
                index += sizeof(short);

                this.loginId = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.LoginIdLength);
                index += this.LoginIdLength;

                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, index, this.ReservedLength);
            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values; later ones keep their
                // old values.
                Global.GeneralEvents.Reference.RaiseOnException(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
            }
        }

        public override string ToString()
        {
            string wStr = string.Empty;
            wStr = "DataLength:" + this.dataLength + "-Struct Header:" + this.TransCode + "-LoginId:";

            if (this.loginId != null)
            {
                wStr = wStr + this.LoginId;
            }

            wStr = wStr + "Reserved-";
            if (this.reserved != null)
            {
                wStr = wStr + this.Reserved;
            }
            wStr = wStr + "--";

            return wStr;
        }

        public override string GetStructInfo()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Only the length and transaction code are printed, followed by a fixed description of
            // the id field.
            stringBuilder.Append("DataLength:").Append(this.dataLength).Append("-Struct Header:").Append(this.TransCode).Append("\r\n");
            stringBuilder.Append("byte[] loginId;//\r\n");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
