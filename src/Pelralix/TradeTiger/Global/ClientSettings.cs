namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The client-side settings the parts read (chart book navigation, the selected client, algo print-outs);
    /// each is off, zero or empty until the program sets it.
    /// </summary>
    public class ClientSettings
    {
        private static readonly ClientSettings instance = new ClientSettings();

        public static ClientSettings GetInstance() { return instance; }

        public bool AutoNavigate;
        public int AutoChartBookNavigationSeconds;

        public static string ClientId = string.Empty;
        /// <summary>Whether order print-outs show algo (scheme) data in full; otherwise SharedData.HideClientData masks it.</summary>
        public static bool AlgoPrintout;
    }

    /// <summary>The masking of client data in confirmations (MFOrderConfirmationMessage).</summary>
    public class SharedData
    {
        private static readonly SharedData instance = new SharedData();

        public static SharedData GetInstance() { return instance; }

        /// <summary>The data itself when it may be shown, else the mask in its place.</summary>
        public string HideClientData(bool show, string data, string mask, bool AlgoData = false)
        {
            return show ? data : mask;
        }
    }
}
