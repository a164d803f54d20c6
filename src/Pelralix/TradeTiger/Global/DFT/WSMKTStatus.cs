/*
 * Short-backed market status; UNKNOWN is -1, so zero matches no member yet is a field's default.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global.DFT
{
    public enum WSMKTStatus:short
    {
        UNKNOWN = -1,
        [Description("Open")]
        OPEN = 1,
        [Description("Closed")]
        CLOSE = 2,
        [Description("AH Open")]
        AHOPEN = 11,
        [Description("AH Closed")]
        AHCLOSE = 12,
        [Description("Pre Open")]
        PREOPEN = 13,
    }
}
