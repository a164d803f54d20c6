using System.Collections.Generic;
using System.IO;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The MF exchange's members that its set-up and handlers (FeedServerExchanges.MFEXLog and the handlers it wires) read.
    /// </summary>
    public partial class MFExchange
    {
        private static MFExchange instance;

        /// <summary>The one MF exchange of the program, made on the first call.</summary>
        public static MFExchange GetMFExchange()
        {
            return instance ?? (instance = new MFExchange());
        }

        /// <summary>The scheme references that LoadSchemeReference last read, one a line of its file.</summary>
        public List<string> SchemeReferences = new List<string>();

        /// <summary>
        /// Starts the download of the MF scheme master: the master is marked to be downloaded and, while the client's
        /// feed link is signed in, asked for on it (MasterRequest); the reply's schemes go to ParseScripMasterData. Before
        /// the feed's sign-in (MFEXLog runs at the client's start) the request waits for the feed log-on's scrip master
        /// download.
        /// </summary>
        public void DownloadMFMaster()
        {
            MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
            FeedServer feed = TradeTigerClient.Reference.FeedServer;
            if (feed != null && feed.ConnId > 0)
            {
                feed.SendRawRequest(MasterRequest());
            }
        }

        /// <summary>The scheme of the code in the MF master (the exchange named is the MF exchange); null when none.</summary>
        public object CorrespondenceScripMaster(string exchange, string schemeCode)
        {
            MFMaster scheme;
            return schemeCode != null && DicScripMaster.TryGetValue(schemeCode, out scheme) ? scheme : null;
        }

        /// <summary>
        /// The key under which an MF watch shows the tick's scheme (ScripInMarketWatch): the scheme's code in the watch's
        /// rows (ExchTypeName, which MFMarketWatchControl.AddSchemesInWatchWindow gives each row from its scrip code).
        /// </summary>
        public string InstrumentIdentifier(MFTick tick)
        {
            return tick.ExchTypeName;
        }

        /// <summary>Reads the scheme reference file, a reference a line, into SchemeReferences; false when it is missing.</summary>
        public bool LoadSchemeReference(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            SchemeReferences = new List<string>(File.ReadAllLines(path));
            return true;
        }
    }
}
