/*
 * Copies the scanner name that the view model has recorded for the scanner module into the
 * parameter dictionary. SearchParams clears the dictionary and delegates to doSetScannerDetails;
 * both log and swallow exceptions, and the instance is returned either way.
 */
using System;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSScanner : IDisposable, ParamHunt
    {
        private Dictionary<SS_Params, object> _paramGroup = new Dictionary<SS_Params, object>();
        public SSScanner()
        {
        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                //get Param
                _paramGroup.Clear();
                // A sender of another type gives null here; the helper then throws on its first
                // access, logs it, and leaves Params empty because it was cleared just above.
                SmartSearchViewModel smartSearchVeiwModel = sender as SmartSearchViewModel;

                doSetScannerDetails(smartSearchVeiwModel, SsInput.Scrips, SearchWords);
                return this;
            }
            catch (Exception ex)
            {
                SSUtility.Log(ex.ToString(), LogType.Exception);
                return this;
            }
        }

        private void doSetScannerDetails(SmartSearchViewModel smartSearchVeiwModel, List<ScripDetail> ScripDetail, List<SearchWord> searchWords)
        {
            try
            {
                if (smartSearchVeiwModel.SearchModuleList.ContainsKey(SS_Modules.SCANNER) == true)
                {
                    // The entry must be a SearchWord; any other stored object is ignored and no
                    // ScannerName is set.
                    var ScannerResult = smartSearchVeiwModel.SearchModuleList[SS_Modules.SCANNER] as SearchWord;
                    if (ScannerResult != null)
                    {
                        _paramGroup[SS_Params.ScannerName] = ScannerResult.Word;
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log(ex.ToString(), LogType.Exception);
            }
        }


        public Dictionary<SS_Params, object> Params
        {
            get { return _paramGroup; }
            set { _paramGroup = value; }
        }

        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }

        /// <summary>
        /// Clears the current dictionary, including one set via Params.
        /// </summary>
        public void Dispose()
        {
            Params.Clear();
        }
    }
}
