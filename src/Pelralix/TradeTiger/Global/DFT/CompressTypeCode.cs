/*
 * Names compression kinds: None as 0, then LZMA and LZO.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum CompressTypeCode
    {
        None = 0,
        LZMA = 1,
        LZO = 2
    }
}
