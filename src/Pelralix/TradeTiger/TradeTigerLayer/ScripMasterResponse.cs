/*
 * Carries a scrip master response made of a length prefix, a two-byte transaction code, a 2-byte
 * exchange name, a run of fixed-size scrip records and a reserved block. ByteToStruct keeps the
 * records as one raw byte array sized from the buffer, and the ScripMasterList getter splits that
 * array on demand, choosing the record type from ExchangeName. The setter goes the other way,
 * joining each record's StructToByte output, and StructToByte then packs the header, the records
 * and the reserved bytes into a new ExchangeStruct. That raw array is the only stored copy of the
 * records and is shared by all these paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.DataModel;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class ScripMasterResponse : BaseStructure
    {
        private short exchangeNameLength;
        private byte[] exchangeName;
        /// <summary>
        /// Raw concatenated record bytes; ScripMasterLength reports their count, and 0 while the
        /// array is null.
        /// </summary>
        private byte[] selialisedScripArray;

        public ScripMasterResponse()
        {
            this.ExchangeNameLength = 2;
        }

        public ScripMasterResponse(byte[] data)
            : this()
        {
            ByteToStruct(data);
        }

        public short ExchangeNameLength
        {
            get { return exchangeNameLength; }
            set { exchangeNameLength = value; }
        }

        public string ExchangeName
        {
            get { return Encoding.ASCII.GetString(exchangeName).TrimEnd(new char[1]); }
            set { this.exchangeName = APIConstants.GetPreciseArrayForString(value, this.ExchangeNameLength); }
        }

        /// <summary>
        /// Each read builds new record objects from the raw bytes, so changes made to returned
        /// records are kept only if the array is assigned back through the setter.
        /// </summary>
        public ScripMasterBase[] ScripMasterList
        {
            get
            {
                try
                {
                    int objectSize;

                    // The record size comes from the first Int16 of the raw bytes, so every record
                    // must start with its own size and all records must share it.
                    if (this.ScripMasterLength != 0)
                        objectSize = BitConverter.ToInt16(this.selialisedScripArray, 0);
                    else
                        objectSize = this.ScripMasterLength;

                    // Integer division drops a trailing partial record. For example, 310 bytes
                    // with a size of 100 give 3 records at offsets 0, 100 and 200, and the last 10
                    // bytes are ignored. A size of 0 throws DivideByZeroException, which the catch
                    // logs before returning null.
                    int numberScrips = this.ScripMasterLength == 0 ? this.ScripMasterLength : this.selialisedScripArray.Length / objectSize;

                    ScripMasterBase[] scripInfoArray = new ScripMasterBase[numberScrips];

                    // ExchangeName is read before the loop, so an unset name throws, and the
                    // getter returns null even when there are no records.
                    string typeName = this.ExchangeName;
                    for (int i = 0; i < numberScrips; i++)
                    {
                        if (typeName != null)
                        {
                            // The exchange name alone picks the record class. A name that matches
                            // no case leaves every slot null while the array keeps its full
                            // length.
                            switch (typeName)
                            {
                                case Constant.INDEX_STRING:
                                    {
                                        // Each record is copied into its own objectSize buffer so
                                        // that the record class parses it from offset 0.
                                        byte[] responseBytes = new byte[objectSize];
                                        Buffer.BlockCopy(this.selialisedScripArray, i * objectSize, responseBytes, 0, objectSize);
                                        scripInfoArray[i] = new ScripMasterIndexInfo(responseBytes);
                                        break;
                                    }

                                case Constant.FUTURE_STRING:
                                    {
                                        byte[] responseBytes = new byte[objectSize];
                                        Buffer.BlockCopy(this.selialisedScripArray, i * objectSize, responseBytes, 0, objectSize);
                                        scripInfoArray[i] = new ScripMasterFutureInfo(responseBytes);
                                        break;
                                    }

                                case Constant.MCXFUT_STRING:
                                case Constant.NCDXFUT_STRING:
                                    {
                                        byte[] responseBytes = new byte[objectSize];
                                        Buffer.BlockCopy(this.selialisedScripArray, i * objectSize, responseBytes, 0, objectSize);
                                        scripInfoArray[i] = new McxScripMasterFutureInfo(responseBytes);
                                        break;
                                    }

                                case Constant.NSECUR_STRING:
                                case Constant.BSECUR_STRING:
                                case Constant.NCDXEQ_STRING:
                                case Constant.CDSEQ_STRING:
                                case Constant.CDSEQDEBT_STRING:
                                    {
                                        byte[] responseBytes = new byte[objectSize];
                                        Buffer.BlockCopy(this.selialisedScripArray, i * objectSize, responseBytes, 0, objectSize);
                                        scripInfoArray[i] = new ScripMasterSecurityInfo(responseBytes);
                                        break;
                                    }

                                case Constant.OPTION_STRING:
                                    {
                                        byte[] responseBytes = new byte[objectSize];
                                        Buffer.BlockCopy(this.selialisedScripArray, i * objectSize, responseBytes, 0, objectSize);
                                        scripInfoArray[i] = new ScripMasterOptionInfo(responseBytes);
                                        break;
                                    }

                                case Constant.MCXOPT_STRING:
                                case Constant.NCDXOPT_STRING:
                                    {
                                        byte[] responseBytes = new byte[objectSize];
                                        Buffer.BlockCopy(this.selialisedScripArray, i * objectSize, responseBytes, 0, objectSize);
                                        scripInfoArray[i] = new McxScripMasterOptionInfo(responseBytes);
                                        break;
                                    }
                            }
                        }
                    }

                    return scripInfoArray;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(null, "ExceptionMessage:" + ex.Message + " " + ex.ToString());
                }
                return null;
            }
            // Records are written in array order, each as whatever its StructToByte returns. The
            // getter can split them again only if every record has the same length and begins with
            // it.
            set
            {
                try
                {
                    StringBuilder buffer = new StringBuilder();

                    MemoryStream memoryStream = null;

                    try
                    {
                        memoryStream = new MemoryStream();

                        // A null array, a null element or a null StructToByte result throws. The
                        // field is assigned only after the loop, so the stored bytes stay
                        // unchanged and the error is logged.
                        for (int i = 0; i < value.Length; ++i)
                        {
                            byte[] dataArray = value[i].StructToByte();
                            memoryStream.Write(dataArray, 0, dataArray.Length);
                        }

                        this.selialisedScripArray = memoryStream.ToArray();
                    }
                    finally
                    {
                        if (memoryStream != null)
                        {
                            memoryStream.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseOnLogger(null, "ExceptionMessage:" + ex.Message + " " + ex.ToString());
                }
            }
        }

        public int ScripMasterLength
        {
            get { return null == this.selialisedScripArray ? 0 : this.selialisedScripArray.Length; }
        }


        public override byte[] StructToByte()
        {
            try
            {
                int numBytes = 0;
                // With a 2-byte prefix, 300 record bytes and no reserved bytes, the total is 2 + 2
                // + 2 + 300 = 306.
                int lenth = this.DataLengthsLength + 2 + this.ExchangeNameLength + this.ScripMasterLength + this.ReservedLength;

                this.dataLength = lenth;

                this.ExchangeStruct = new byte[lenth];

                // BitConverter.GetBytes on an int yields four bytes in machine byte order, and
                // only the first DataLengthsLength of them are copied.
                Buffer.BlockCopy(BitConverter.GetBytes(lenth), 0, this.ExchangeStruct, numBytes, this.DataLengthsLength);
                numBytes += this.DataLengthsLength;

                Buffer.BlockCopy(BitConverter.GetBytes(this.TransCode), 0, this.ExchangeStruct, numBytes, 2);
                numBytes += 2;

                // The exchange name and the records are copied without null checks, so if either
                // is unset, BlockCopy throws and the method logs and returns null.
                Buffer.BlockCopy(exchangeName, 0, this.ExchangeStruct, numBytes, this.ExchangeNameLength);
                numBytes += this.ExchangeNameLength;

                Buffer.BlockCopy(this.selialisedScripArray, 0, this.ExchangeStruct, numBytes, this.ScripMasterLength);
                numBytes += this.ScripMasterLength;

                if (reserved != null)
                    Buffer.BlockCopy(this.reserved, 0, this.ExchangeStruct, numBytes, this.ReservedLength);

                numBytes += this.ReservedLength;

                return this.ExchangeStruct;
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, "ExceptionMessage:" + ex.Message + " " + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// The parsed dataLength is not used for sizing. The record region runs from the end of the
        /// header to ReservedLength bytes before the end of the buffer actually passed in.
        /// </summary>
        public override void ByteToStruct(byte[] ByteStructure)
        {
            try
            {
                int numBytes = 0;

                this.dataLength = BitConverter.ToInt16(ByteStructure, numBytes);
                numBytes += this.DataLengthsLength;

                this.TransCode = BitConverter.ToInt16(ByteStructure, numBytes);
                numBytes += 2;

                this.exchangeName = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ExchangeNameLength);
                numBytes += this.ExchangeNameLength;

                // For example, with a 2-byte prefix the header ends at offset 6, so a 106-byte
                // buffer with no reserved bytes yields 100 record bytes.
                this.selialisedScripArray = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, ByteStructure.Length - numBytes - this.ReservedLength);
                // The offset advances by the length of the array just stored, so the reserved read
                // starts right after the record bytes.
                numBytes += this.ScripMasterLength;

                this.reserved = APIConstants.GetByteArrayFromStructure(ByteStructure, numBytes, this.ReservedLength);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(null, ex.ToString());
            }
        }


        public override string GetStructInfo()
        {
            StringBuilder Out = new StringBuilder();

            Out.Append("DataLength".PadRight(Constant.PRINT_PADDING) + ": " + this.DataLength.ToString());
            Out.Append("Command".PadRight(Constant.PRINT_PADDING) + ": " + this.TransCode.ToString());
            Out.Append("ExchangeName".PadRight(Constant.PRINT_PADDING) + ": " + this.ExchangeName);
            Out.Append("ScripMasterLength".PadRight(Constant.PRINT_PADDING) + ": " + this.ScripMasterLength.ToString());
            Out.Append("\n");
            return Out.ToString();
        }

        public override string ToString()
        {
            StringBuilder Out = new StringBuilder();

            Out.Append("DataLength".PadRight(Constant.PRINT_PADDING) + ": " + this.DataLength.ToString());
            Out.Append("Command".PadRight(Constant.PRINT_PADDING) + ": " + this.TransCode.ToString());
            Out.Append("ExchangeName".PadRight(Constant.PRINT_PADDING) + ": " + this.ExchangeName);
            // Calling the getter here parses every record once. A bad payload can make the getter
            // return null, which is printed as null.
            ScripMasterBase[] scripList = this.selialisedScripArray == null ? null : this.ScripMasterList;
            Out.Append("SelialisedScripArray".PadRight(Constant.PRINT_PADDING) + ": " + (scripList == null ? "null" : scripList.Length.ToString()));
            Out.Append(" ");

            // Only the first record is printed in full, and only when it was built, because an
            // unmatched exchange name leaves the slots null.
            if (scripList != null && scripList.Length > 0 && scripList[0] != null)
                Out.Append(scripList[0].ToString());
            Out.Append("\n");
            return Out.ToString();
        }
    }

}
