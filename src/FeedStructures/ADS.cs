/*
 * Holds one exchange's advance/decline record: a code, a turnover and three security counts. It is
 * filled either from a delimited text record through SetValue or from a fixed binary layout
 * through ByteToStruct. StructToByteArray writes that same binary layout back, so the two byte
 * methods must agree on field order and widths. ToString renders a labelled, pipe-separated form
 * for display. Every public method logs any exception through FeedStructuresLogger and then
 * rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FeedStructures
{
        [Serializable]
        public class ADS : IStructBase
        {
                #region Members

                /// <summary>
                /// Expected to hold two characters, because both binary methods read and write
                /// exactly two bytes for it.
                /// </summary>
                string exchangeCode;
                Int64 turnover;
                Int32 advance;
                Int32 decline;
                Int32 same;

                #endregion

                #region Properties

                /// <summary>
                /// Exchange code
                /// 2 chars long
                /// </summary>
                public string ExchangeCode
                {
                        get { return exchangeCode; }
                        set { exchangeCode = value; }
                }

                /// <summary>
                /// turnover of exchange
                /// </summary>
                public Int64 Turnover
                {
                        get { return turnover; }
                        set { turnover = value; }
                }

                /// <summary>
                /// advances of exchange
                /// </summary>
                public Int32 Advance
                {
                        get { return advance; }
                        set { advance = value; }
                }

                /// <summary>
                /// decline of exchange
                /// </summary>
                public Int32 Decline
                {
                        get { return decline; }
                        set { decline = value; }
                }

                /// <summary>
                /// same securities in exchange
                /// </summary>
                public Int32 Same
                {
                        get { return same; }
                        set { same = value; }
                }

                #endregion Properties

                #region IStructBase Members

                /// <summary>
                /// Splits the record on Constants.PipeSymbol and assigns the first five fields in
                /// order: code, turnover, advance, decline, same. The return value is the total
                /// number of split fields, so any extra trailing fields are ignored but still
                /// counted. Fewer than five fields makes the indexing throw, and fields assigned
                /// before that point keep their new values.
                /// </summary>
                public Int32 SetValue(string data)
                {
                        string[] fields = new string[0];
                        try
                        {
                                Int32 counter = 0;
                                // A null record throws here; the catch then logs it with the raw
                                // data and rethrows.
                                fields = data.Split(Constants.PipeSymbol);
                                ExchangeCode = fields[counter++];
                                // Turnover goes through Utility.GetPriceInt64 rather than a plain
                                // integer parse, and ToString renders it back with
                                // Utility.GetPrice.
                                Turnover = Utility.GetPriceInt64(fields[counter++]);
                                Advance = Utility.ConvertStringIntToInt32(fields[counter++]);
                                Decline = Utility.ConvertStringIntToInt32(fields[counter++]);
                                Same = Utility.ConvertStringIntToInt32(fields[counter++]);
                        }
                        catch (Exception e)
                        {
                                // The raw input is included in the log entry so the failing record
                                // can be traced.
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in ADS.SetValue() Msg : {0} Trace : {1} Data: {2}", e.Message, e.StackTrace, data));
                                throw;
                        }
                        return fields.Length;
                }

                /// <summary>
                /// It converts the byte array into structure of Advance Decline Structure.
                /// </summary>
                /// <param name="byteData">replica of data</param>
                public void ByteToStruct(byte[] byteData)
                {
                        try
                        {
                                // The layout reads two ASCII bytes for the code at offset 0, then
                                // an Int64 turnover at offset 2, then three Int32 counts. Offsets
                                // advance by Constants.LongLength and Constants.IntLength.
                                // BitConverter uses the machine's byte order. A buffer too short
                                // for any field throws, leaving the fields read before it already
                                // updated.
                                Int32 stIter = 0;
                                this.ExchangeCode = System.Text.Encoding.ASCII.GetString(byteData, stIter, 2);
                                stIter += 2;
                                this.Turnover = System.BitConverter.ToInt64(byteData,stIter);
                                stIter += Constants.LongLength;
                                this.Advance = System.BitConverter.ToInt32(byteData, stIter);
                                stIter += Constants.IntLength;
                                this.Decline = System.BitConverter.ToInt32(byteData, stIter);
                                stIter += Constants.IntLength;
                                this.Same = System.BitConverter.ToInt32(byteData, stIter);
                                // This final advance leaves stIter equal to the bytes consumed,
                                // but the value is not used afterwards.
                                stIter += Constants.IntLength;
                        }
                        catch (Exception e)
                        {
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in ADS.ByteToStruct() Msg : {0} Trace : {1}", e.Message, e.StackTrace));
                                throw;
                        }
                }


                /// <summary>
                /// It copies structure into byte array of length 22.
                /// </summary>
                /// <returns>return copied byte array</returns>
                public byte[] StructToByteArray()
                {
                        // Each field is converted to its own byte array and then concatenated into
                        // a fixed 22-byte buffer. The size is 2 for the code, 8 for the Int64 and
                        // 4 for each of the three Int32 counts (2 + 8 + 12 = 22).
                        List<byte[]> collection = new List<byte[]>();
                        byte[] data = new byte[22];
                        try
                        {
                                // The code is converted to 8-bit bytes with a requested length of
                                // 2, matching the two ASCII bytes ByteToStruct reads.
                                collection.Add(Utility.ConvertCharFrom16to8bit(this.ExchangeCode, 2));
                                collection.Add(System.BitConverter.GetBytes(this.Turnover));
                                collection.Add(System.BitConverter.GetBytes(this.Advance));
                                collection.Add(System.BitConverter.GetBytes(this.Decline));
                                collection.Add(System.BitConverter.GetBytes(this.Same));
                                // The offset grows by each piece's actual length, so the result
                                // round-trips through ByteToStruct only while those pieces match
                                // the LongLength and IntLength steps used there.
                                Int32 offset = 0;
                                foreach (byte[] arr in collection)
                                {
                                        System.Buffer.BlockCopy(arr, 0, data, offset, arr.Length);
                                        offset += arr.Length;
                                }
                        }
                        catch (Exception e)
                        {
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in ADS.StructToByteArray() Msg : {0} Trace : {1}", e.Message, e.StackTrace));
                                throw e;
                        }
                        return data;
                }


                /// <summary>
                /// Returns string value of all members of structure
                /// </summary>
                public override string ToString()
                {
                        StringBuilder output = new StringBuilder();
                        try
                        {
                                // The output puts code and turnover first, then each count
                                // prefixed by its label constant and a colon. Every entry,
                                // including the last, is followed by PipeSeperator.
                                output.Append(ExchangeCode).Append(Constants.PipeSeperator);
                                output.Append(Utility.GetPrice(Turnover)).Append(Constants.PipeSeperator);
                                // These label and separator constants differ from the PipeSymbol
                                // that SetValue splits on, so this output is a display form rather
                                // than SetValue's input format.
                                output.Append(Constants.AdvanceSeperator).Append(Constants.ColonSeperator);
                                output.Append(Advance).Append(Constants.PipeSeperator);
                                output.Append(Constants.DeclineSeperator).Append(Constants.ColonSeperator);
                                output.Append(Decline).Append(Constants.PipeSeperator);
                                output.Append(Constants.SameSeperator).Append(Constants.ColonSeperator);
                                output.Append(Same).Append(Constants.PipeSeperator);
                        }
                        catch (Exception e)
                        {
                                FeedStructuresLogger.Instance.LogException(string.Format("Exception in ADS.ToString() Msg : {0} Trace : {1}", e.Message, e.StackTrace));
                                throw;
                        }
                        return output.ToString();
                }

                #endregion
        }
}
