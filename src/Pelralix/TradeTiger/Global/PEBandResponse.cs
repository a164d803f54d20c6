/*
 * Holds login ID, scrip symbol and input data strings, the same three values that
 * DFTPECreateOrUpdateRequest carries.
 */
namespace Pelralix.TradeTiger.Global
{
    public class PEBandResponse
    {
        public string LoginID;
        public string ScripSymbol;
        public string InputData;
    }
}
