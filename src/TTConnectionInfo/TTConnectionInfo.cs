using System.Collections.Generic;

namespace TTConnectionInfo
{
    /// <summary>One load distributor's entry of the connection info: the ISP name the best-proxy request is made for.</summary>
    public class CIspData
    {
        public string ISNAME { get; set; }
    }

    /// <summary>
    /// The load distributors of each application, by name: the main window (MainWindow.MainWindow_ContentRendered) picks the list of
    /// its AppID and counts the load distributor available when it holds any. Both start empty.
    /// </summary>
    public static class TTConnectionInfo
    {
        public static Dictionary<string, CIspData> NewHomeNetworkInfo = new Dictionary<string, CIspData>();

        public static Dictionary<string, CIspData> RichBlueNetworkInfo = new Dictionary<string, CIspData>();
    }
}
