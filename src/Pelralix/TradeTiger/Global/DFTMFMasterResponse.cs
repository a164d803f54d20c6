/*
 * Holds the MF master payload as one string, with no version field.
 */
namespace Pelralix.TradeTiger.Global
{
    public class DFTMFMasterResponse
    {
        public string MFString;
    }
}
