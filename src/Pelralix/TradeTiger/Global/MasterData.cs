/*
 * Lets other code supply scrip lookups through three static events, so callers here can query
 * master data without a reference to its owner. Each Fetch method invokes its event when a handler
 * is attached and otherwise returns a fallback: string.Empty for FetchScripCode and null for the
 * other two.
 */
namespace Pelralix.TradeTiger.Global
{
    public static class MasterData
    {
        public delegate string OnFetchScripCodeHandler(string exchangeName,string ScripData);
        public delegate object OnFetchScripDataHandler(string exchangeName, string scripCode);
        public delegate string OnFetchIndexCodesDataHandler(string exchangeName, string scripCode);

        /// <summary>
        /// With several handlers attached, invoking the event runs all of them and returns only the
        /// last handler's result.
        /// </summary>
        public static event OnFetchScripDataHandler OnFetchScripData;
        public static event OnFetchScripCodeHandler OnFetchScripCode;
        public static event OnFetchIndexCodesDataHandler OnFetchIndexCodes;

        public static string FetchScripCode(string exchangeName,string ScripData)
        {
            if (OnFetchScripCode != null)
            {
                return OnFetchScripCode(exchangeName, ScripData);
            }
            else
            {
                return string.Empty;
            }
        }
        public static object FetchScripData(string exchangeName, string scripCode)
        {
            if (OnFetchScripData != null)
            {
                return OnFetchScripData(exchangeName, scripCode);
            }
            else
            {
                return null;
            }
        }
        public static string FetchIndexCodes(string exchangeName, string scripCode)
        {
            if (OnFetchIndexCodes != null)
            {
                return OnFetchIndexCodes(exchangeName, scripCode);
            }
            else
            {
                return null;
            }
        }
    }
}
