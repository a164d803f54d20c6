/*
 * Defines four integer codes, 0 to 3, each naming one requested file kind.
 */
namespace Pelralix.TradeTiger.Tools
{
    public enum REQUESTEDFILETYPE : int
    {
        LOG = 0,
        VERBOSELOG = 1,
        LAYOUT = 2,
        TOOLDATA = 3,
    }
}
