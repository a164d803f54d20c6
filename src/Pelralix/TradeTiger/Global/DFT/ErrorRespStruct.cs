/*
 * Holds an error code and message as a plain mutable pair; until a caller sets them, the code is 0
 * and the message is null.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public class ErrorRespStruct
    {
        private int errorCode;
        private string errorMsg;
        public ErrorRespStruct()
        {
        }

        public int ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        public string ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }
    }
}
