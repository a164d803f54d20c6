/*
 * Encodes and decodes a company-name master message: a fixed block of fields followed by a keyed
 * table of 54-byte company records, each key mapping to a list of CompanyNameData.
 * StructToByteArray turns each field into a byte array, appends the keyed records only when
 * IsLastPacket is 1, and then copies everything into one buffer. ByteToStruct walks the same
 * layout with a running offset and appends into CNData. CompanyNameData holds one record and can
 * encode it alone, but CompanyMaster decodes records inline rather than calling
 * CompanyNameData.ByteToStruct. Errors in the CompanyMaster methods are logged through
 * FeedStructuresLogger and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FeedStructures
{
    public class CompanyMaster : IStruct
    {
        #region Properties
        public Header Header { get; set; }
        public string Exchange { get; set; }
        public double DateTime { get; set; }
        public int TranCode { get; set; }
        public int TotalRecord { get; set; }
        public int CurrentRecord { get; set; }
        /// <summary>
        /// Only the value 1 makes StructToByteArray emit the CNData records; any other value leaves
        /// nothing after the key count.
        /// </summary>
        public short IsLastPacket { get; set; }
        /// <summary>
        /// Keyed by a short ASCII code. ByteToStruct appends to this dictionary and never clears
        /// it, so decoding twice into one instance meets keys that are already present.
        /// </summary>
        public Dictionary<string, List<CompanyNameData>> CNData { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Both objects are created here because ByteToStruct writes into Header and CNData
        /// directly, and StructToByteArray reads CNData.Count without a null check.
        /// </summary>
        public CompanyMaster()
        {
            Header = new Header();
            CNData = new Dictionary<string, List<CompanyNameData>>();
        }
        #endregion

        #region Methods

        public int SetValue(string data)
        {
            return 0;
        }

        /// <summary>
        /// Produces the header text followed by six pipe-terminated fields, with the time formatted
        /// through Utility.GetDateTime; the CNData records are not rendered.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbData = new StringBuilder();

            try
            {
                sbData.Append(Header.ToString())
                      .Append(Exchange).Append(Constants.PipeSeperator)
                      .Append(Utility.GetDateTime(DateTime)).Append(Constants.PipeSeperator)
                      .Append(TranCode).Append(Constants.PipeSeperator)
                      .Append(TotalRecord).Append(Constants.PipeSeperator)
                      .Append(CurrentRecord).Append(Constants.PipeSeperator)
                      .Append(IsLastPacket).Append(Constants.PipeSeperator);
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in CompanyMaster.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }

            return sbData.ToString();
        }


        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> bytes = new List<byte[]>();
                // The base buffer size grows with the number of keys; it is widened below when the
                // records under each key need more room.
                int size = Constants.HeaderLength + 28 + (CNData.Count * 4) + (CNData.Count * 53);
                byte[] data = new byte[size];

                bytes.Add(Header.StructToByteArray());
                bytes.Add(Utility.ConvertCharFrom16to8bit(Exchange, 2));
                bytes.Add(BitConverter.GetBytes(DateTime));
                bytes.Add(BitConverter.GetBytes(TranCode));
                bytes.Add(BitConverter.GetBytes(TotalRecord));
                bytes.Add(BitConverter.GetBytes(CurrentRecord));
                bytes.Add(BitConverter.GetBytes(IsLastPacket));
                // The key count is written whatever IsLastPacket holds.
                bytes.Add(BitConverter.GetBytes(CNData.Keys.Count));

                if (IsLastPacket == 1)
                {
                    foreach (var cn in CNData.Keys)
                    {
                        // Each key is written as its raw ASCII bytes with no padding, then the
                        // record count as a 4-byte int, then each record's 54 bytes. ByteToStruct
                        // reads keys back as exactly 4 bytes, so the layout lines up only for
                        // 4-character keys.
                        bytes.Add(System.Text.Encoding.ASCII.GetBytes(cn));
                        bytes.Add(BitConverter.GetBytes(CNData[cn].Count()));
                        foreach (var scrip in CNData[cn])
                            bytes.Add(scrip.StructToByteArray());
                    }
                }

                // Math.Max keeps the buffer at least as long as the concatenated pieces, so the
                // BlockCopy loop never runs past the end. Example: with two keys the estimate is
                // HeaderLength + 28 + 2*4 + 2*53 = HeaderLength + 142. When IsLastPacket is not 1,
                // only the fixed part is written, the pieces sum to less than that, and the tail
                // stays zero.
                data = new byte[Math.Max(size, bytes.Sum(b => b.Length))];
                int offset = 0;
                foreach (byte[] b in bytes)
                {
                    Buffer.BlockCopy(b, 0, data, offset, b.Length);
                    offset = offset + b.Length;
                }
                return data;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in CompanyMaster.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }



        /// <summary>
        /// Reads fields in the order StructToByteArray writes them, advancing offset by each
        /// field's width. A buffer shorter than the layout makes BitConverter or GetString throw;
        /// the exception is logged and rethrown, and the fields already decoded keep their new
        /// values.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int offset = 0;

                Header.ByteToStruct(Utility.GetByteArrayFromStructure(byteData, offset, Constants.HeaderLength));
                offset = offset + Constants.HeaderLength;


                // Exchange keeps both raw bytes, including any padding, because it is not trimmed.
                Exchange = System.Text.Encoding.ASCII.GetString(byteData, offset, 2);
                offset = offset + 2;

                DateTime = BitConverter.ToDouble(byteData, offset);
                offset = offset + Constants.DoubleLength;

                TranCode = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                TotalRecord = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                CurrentRecord = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                IsLastPacket = BitConverter.ToInt16(byteData, offset);
                offset = offset + Constants.ShortLength;

                // Key count. The key blocks are parsed whatever IsLastPacket holds, so a buffer
                // with a nonzero count must carry the key data.
                int counter = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                for (var i = 0; i < counter; i++)
                {
                    string key = System.Text.Encoding.ASCII.GetString(byteData, offset, 4);
                    offset = offset + 4;

                    int subCounter = BitConverter.ToInt16(byteData, offset);
                    offset = offset + Constants.IntLength;

                    // Add throws ArgumentException on a repeated key, whether the repeat is within
                    // the buffer or left over from an earlier decode.
                    CNData.Add(key, new List<CompanyNameData>());

                    for (var j = 0; j < subCounter; j++)
                    {
                        CompanyNameData pp = new CompanyNameData();

                        // Record fields are read inline with the same 15/30/4/4/1 widths as
                        // CompanyNameData, which is 54 bytes per record.
                        pp.ScripSymbol = System.Text.Encoding.ASCII.GetString(byteData, offset, 15);
                        offset = offset + 15;

                        pp.CompName = System.Text.Encoding.ASCII.GetString(byteData, offset, 30);
                        offset = offset + 30;

                        pp.UpdDate = BitConverter.ToInt32(byteData, offset);
                        offset = offset + Constants.IntLength;

                        pp.UpdVersion = BitConverter.ToInt32(byteData, offset);
                        offset = offset + Constants.IntLength;

                        pp.Flag = System.Text.Encoding.ASCII.GetString(byteData, offset, 1);
                        offset = offset + 1;

                        CNData[key].Add(pp);
                    }
                }

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException(string.Format("Exception in CompanyMaster.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        #endregion
    }

    /// <summary>
    /// One company record in a fixed 54-byte layout: a 15-byte symbol, a 30-byte name, two 4-byte
    /// ints and a 1-byte flag.
    /// </summary>
    public class CompanyNameData : IStructBase
    {

        string _scripSymbol;
        string _compName;
        int _updDate;
        int _updVersion;
        string _flag;

        public string ScripSymbol
        {
            get { return _scripSymbol; }
            set { _scripSymbol = value; }
        }
        public string CompName
        {
            get { return _compName; }
            set { _compName = value; }
        }
        public int UpdDate
        {
            get { return _updDate; }
            set { _updDate = value; }
        }
        public int UpdVersion
        {
            get { return _updVersion; }
            set { _updVersion = value; }
        }
        public string Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }

        /// <summary>
        /// Renders symbol, name, version and flag separated by commas and ends with the dollar
        /// separator; UpdDate is not included.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sbData = new System.Text.StringBuilder();
            try
            {
                sbData.Append(ScripSymbol).Append(Constants.CommaSeperator)
                   .Append(CompName).Append(Constants.CommaSeperator)
                   .Append(UpdVersion).Append(Constants.CommaSeperator)
                   .Append(Flag).Append(Constants.DollarSeperator);
            }
            catch (Exception)
            {
                throw;
            }
            return sbData.ToString();
        }
        #region IStructBase Members

        public int SetValue(string data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Failures here are logged and not rethrown. On a short buffer, the properties set before
        /// the failure keep their new values and the rest keep their old ones.
        /// </summary>
        public void ByteToStruct(byte[] byteData)
        {
            try
            {
                int offset = 0;

                ScripSymbol = System.Text.Encoding.ASCII.GetString(byteData, offset, 15);
                offset = offset + 15;

                CompName = System.Text.Encoding.ASCII.GetString(byteData, offset, 30);
                offset = offset + 30;

                UpdDate = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                UpdVersion = BitConverter.ToInt32(byteData, offset);
                offset = offset + Constants.IntLength;

                Flag = System.Text.Encoding.ASCII.GetString(byteData, offset, 1);
                offset = offset + 1;

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception inside ByteToStruct in CompanyNameData: " + ex.Message);
            }
        }

        public byte[] StructToByteArray()
        {
            try
            {
                List<byte[]> bytes = new List<byte[]>();
                // 54 = 15 + 30 + 4 + 4 + 1, the sum of the field widths copied in below, which
                // matches what ByteToStruct reads.
                byte[] data = new byte[54];

                bytes.Add(Utility.ConvertCharFrom16to8bit(ScripSymbol, 15));
                bytes.Add(Utility.ConvertCharFrom16to8bit(CompName, 30));
                bytes.Add(BitConverter.GetBytes(UpdDate));
                bytes.Add(BitConverter.GetBytes(UpdVersion));
                bytes.Add(Utility.ConvertCharFrom16to8bit(Flag, 1));

                int offset = 0;
                foreach (byte[] b in bytes)
                {
                    Buffer.BlockCopy(b, 0, data, offset, b.Length);
                    offset = offset + b.Length;
                }
                return data;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException("Exception inside StructToByte in CompanyNameData: " + ex.Message);
                throw;
            }
        }

        #endregion
    }

}
