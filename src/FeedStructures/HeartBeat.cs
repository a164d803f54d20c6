/*
 * Converts a heartbeat feed message between a fixed byte layout and an object, and renders it as
 * pipe-separated text. The layout is the header followed by a 25-byte ASCII message. ByteToStruct
 * reads that layout at an offset, and StructToByteArray writes the same layout back. Conversion
 * errors are logged rather than thrown.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace FeedStructures
{
    public class HeartBeat:IStruct, IStructBase
    {
        public Header Header { get; set; }
        public string Message{ get; set; }
        private int Size = 0;
        public HeartBeat()
        {
            Header = new Header();
            // The default text lets a newly built heartbeat be serialized without setting Message.
            Message = Constants.HeartBeat;
        }
        public void ByteToStruct(byte[] byteData, int position)
        {
            try
            {
                Header.ByteToStruct(byteData, position);
                position +=    Constants.HeaderLength;
                // Exactly 25 bytes are read after the header. If the array is too short, this
                // throws and the error is logged, so Message keeps its previous value.
                Message = Encoding.ASCII.GetString(byteData, position, 25);
                // The advanced position is local, so callers cannot see how many bytes were
                // consumed.
                position+=    25;
            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException( string.Format("Exception in FeedStructures.HeartBeat.ByteToStruct() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
        }

        public void ByteToStruct(byte[] bytedate)
        {
            ByteToStruct(bytedate, 0);
        }


        public byte[] StructToByteArray()
        {
            try
            {               
                List<byte[]> apdBytes = new List<byte[]>();
                // The size matches what ByteToStruct reads: the header length plus 25 message
                // bytes.
                Size = Constants.HeaderLength + 25;
                var buffer = new byte[Size];
                apdBytes.Add(Header.StructToByteArray());
                apdBytes.Add(Utility.ConvertCharFrom16to8bit(Message, 25));
                var pos = 0;
                // Pieces are copied in list order, which puts the header bytes before the message.
                foreach (var apd in apdBytes)
                {
                    Buffer.BlockCopy(apd, 0, buffer, pos, apd.Length);
                    pos += apd.Length;
                }
                return buffer;

            }
            catch (Exception ex)
            {
                FeedStructuresLogger.Instance.LogException( string.Format("Exception in FeedStructures.HeartBeat.StructToByteArray() Msg : {0} Trace : {1}", ex.Message, ex.StackTrace));
            }
            // On failure the result is an empty array, so callers should check for length zero.
            return new byte[0];
        }
        public override string ToString()
        {
            try
            {
                StringBuilder data = new StringBuilder();
                data.Append(Constants.StartDelimiter).Append(Constants.PipeSeperator).Append(Constants.PipeSeperator);
                data.Append(Header.TranCode).Append(Constants.PipeSeperator).Append(Constants.PipeSeperator);
                data.Append(Header.Exchange).Append(Constants.PipeSeperator).Append(Constants.PipeSeperator);
                data.Append(Message).Append(Constants.PipeSeperator);
                data.Append(Header.TranCode).Append(Constants.PipeSeperator);
                data.Append(Header.DateTime).Append(Constants.PipeSeperator).Append(Constants.PipeSeperator);
                data.Append(Constants.EndDelimiter);
                return data.ToString();
            }
            catch(Exception)
            {
                // Unlike the conversion methods, ToString lets exceptions reach the caller, and
                // the bare throw keeps the original stack trace.
                throw;
            }

        }
    }
}
