/*
 * Represents one message parsed from a pipe-delimited string whose fields are, in order, a unique
 * ID, the text, an acknowledgement flag and a scheduled flag. Clone returns a shallow member-wise
 * copy.
 */
using System;
using System.Web;

namespace Pelralix.TradeTiger.Global
{
    public partial class CustomMsg : ICloneable
    {
        private string strMsgUniqueID;
        private string strMsg;
        private bool blnIsClientAckReq;
        private bool blnIsScheduled;

        public CustomMsg(string param)
        {
            // A null param throws here, outside the try block. For example, "A1|Hello|1|0" gives
            // ID A1, text Hello, IsClientAckReq true and IsScheduled false.
            string[] field = param.Split(new char[] { '|' });
            try
            {
                this.MsgUniqueID = field[0];
                this.Msg = field[1];
                // Each flag is read as an integer, so any nonzero number is true. If the string
                // has fewer than four fields or a flag is not numeric, the error is reported and
                // the object is returned with only the fields set before the failure.
                this.IsClientAckReq = Convert.ToBoolean(Convert.ToInt32(field[2]));
                this.IsScheduled = Convert.ToBoolean(Convert.ToInt32((field[3])));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendError("MessageException: ", ex);
            }
        }

        public string MsgUniqueID
        {
            get { return this.strMsgUniqueID; }
            set { strMsgUniqueID = value; }
        }
        public string Msg
        {
            get
            {
                return strMsg;
            }
            set
            {
                strMsg = value;
            }
        }
        public bool IsClientAckReq
        {
            get { return blnIsClientAckReq; }
            set { blnIsClientAckReq = value; }
        }
        public bool IsScheduled
        {
            get { return blnIsScheduled; }
            set { blnIsScheduled = value; }
        }
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
