/*
 * Turns the dynamic one-click filter entry that the view model has already recorded into a
 * parameter: SearchParams empties the dictionary, then copies that entry's word under
 * SS_Params.Docf. Failures are logged and swallowed, and the instance itself is returned in every
 * case, so callers read results through Params.
 */
using System;
using System.Collections.Generic;


namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSDynamicOneClickFilter : IDisposable, ParamHunt
    {
        private Dictionary<SS_Params, object> _paramGroup = new Dictionary<SS_Params, object>();
        public SSDynamicOneClickFilter()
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
                // Clearing first means a call that finds no entry leaves Params empty rather than
                // holding the previous call's value.
                _paramGroup.Clear();
                // A sender that is not a SmartSearchViewModel becomes null here; the helper checks
                // for that and then stores nothing.
                SmartSearchViewModel smartSearchVeiwModel = sender as SmartSearchViewModel;

                //get Param
                doSetExchangeToParam(smartSearchVeiwModel, SsInput.Scrips, SearchWords);
                return this;
            }
            catch (Exception ex)
            {
                SSUtility.Log(ex.ToString(), LogType.Exception);
                return this;
            }
        }

        private void doSetExchangeToParam(SmartSearchViewModel smartSearchVeiwModel, List<ScripDetail> ScripDetail, List<SearchWord> searchWords)
        {
            try
            {
                if (smartSearchVeiwModel != null)
                {
                    if (smartSearchVeiwModel.SearchModuleList.ContainsKey(SS_Modules.DYNAMICONECLICKFILTER) == true)
                    {
                        // Only an entry of type SearchWord is used; any other object under this
                        // key yields null and no Docf value is stored.
                        var isDynaClk = smartSearchVeiwModel.SearchModuleList[SS_Modules.DYNAMICONECLICKFILTER] as SearchWord;
                        if (isDynaClk != null)
                        {
                            _paramGroup[SS_Params.Docf] = isDynaClk.Word;
                        }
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

        public void Dispose()
        {
            Params.Clear();
        }
    }
}
