/*
 * Assembly-internal codes pairing AES or non-AES with LZMA, LZO or no compression, plus two
 * others.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    internal enum EncryptionType
    {
        AES = 1,
        NONAES = 2,
        AESLZMACOMPRESSED = 3,
        NONAESLZMACOMPRESSED = 4,
        AESLZOCOMPRESSED = 5,
        NONAESLZOCOMPRESSED = 6,
        AUTHWITHAES = 7,
        LZOCOMPRESSEDNEW = 8
    }
}
