/*
 * Three content types, each holding its MIME type string in a Description attribute.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global.DFT
{
    public enum DFTContentType
    {
        [Description("application/json")]
        Json,
        [Description("text/plain")]
        TextOrPlain,
        [Description("multipart/form-data")]
        MultiPart_FormData
    }
}
