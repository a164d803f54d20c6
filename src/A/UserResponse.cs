/*
 * Carries a websocket transaction code, an error code and raw response bytes.
 */
using Pelralix.TradeTiger.Global.DFT;

namespace A
{
    class UserResponse
    {
        public WSTransCode TransCode { get; set; }
        public WSErrorCode ErrorCode { get; set; }
        public byte[] ResData { get; set; }
    }
}
