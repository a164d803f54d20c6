/*
 * Detects one-click filter condition names among search words and turns them into parameters.
 * IsExixtsInModule answers whether any word names an SS_OneClkCondName value; SearchParams marks
 * the input with the OpenOneClickFilter command, then refills the shared dictionary with an
 * exchange entry and the matched condition. Errors in SearchParams are logged and the instance is
 * still returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSOneClickFilter : IDisposable, ParamHunt
    {


        Dictionary<SS_Params, object> _paramGroup = new Dictionary<SS_Params, object>();
        public SSOneClickFilter()
        {
            _paramGroup = new Dictionary<SS_Params, object>();
        }

        public bool IsExixtsInModule(List<SearchWord> SearchWord)
        {
            // Words are upper-cased and trimmed before being matched against the enum names, and
            // the loop stops at the first hit; an empty list returns false.
            for (int n = 0; n < SearchWord.Count; n++)
            {
                bool exist = Enum.GetNames(typeof(SS_OneClkCondName)).Contains(SearchWord[n].Word.ToUpper().Trim());

                if (exist == true)
                {
                    return exist;
                }
            }
            return false;
        }

        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                SmartSearchViewModel smartSearchVeiwModel = sender as SmartSearchViewModel;

                if (smartSearchVeiwModel != null)
                {
                    if (smartSearchVeiwModel.lstSearchWords.Count > 0)
                    {
                        // This replaces any command list already on SsInput with one holding only
                        // OpenOneClickFilter, and it happens before parameters are gathered, so it
                        // stays in place even when gathering logs an error.
                        SsInput.Command = new List<SS_Command> { SS_Command.OpenOneClickFilter };
                    }
                }


                //get Param
                _paramGroup.Clear();
                // A null view model still reaches the helper, where reading its word list throws;
                // the error is logged and Params stays empty because it was cleared just above.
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
                if (smartSearchVeiwModel.lstSearchWords.Count > 0)
                {
                    var firsttt = smartSearchVeiwModel.lstSearchWords.FirstOrDefault(t => t.KeyWordType == KeyWordType.EXCHANGE);
                    if (firsttt != null)
                        _paramGroup[SS_Params.Exchange] = Enum.GetNames(typeof(SS_Exchange)).Contains(firsttt.Word.Trim()).ToString();
                }
                if (searchWords.Count > 0)
                {
                    for (int pp = 0; pp < searchWords.Count; pp++)
                    {
                        var Name = searchWords[pp].Word.ToUpper().Trim().IsProperCase();
                        var exist = Enum.GetNames(typeof(SS_OneClkCondName)).Contains(Name.ToUpper());
                        if (!String.IsNullOrEmpty(Name))
                        {
                            if (exist == true)
                            {
                                // Parsing the same upper-cased name that passed the check above
                                // cannot fail; each later matching word overwrites this key, so
                                // with matches at the second and fourth words the fourth one's
                                // value remains.
                                var _Name = (SS_OneClkCondName)Enum.Parse(typeof(SS_OneClkCondName), Name.ToUpper());
                                _paramGroup[SS_Params.OneClkCondName] = _Name;
                            }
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
            set
            {
                _paramGroup = value;
            }
        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;

        }


        /// <summary>
        /// Unlike the other modules, this leaves Params and its entries untouched.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
