/*
 * Direction enum: Request described as Upload, Response as Download.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global.DFT
{
    public enum ReqResType
    {
        [Description("Upload")]
        Request,

        [Description("Download")]
        Response
    }
}
