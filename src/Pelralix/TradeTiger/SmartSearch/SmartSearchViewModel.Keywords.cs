using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    // SmartSearchViewModel's LoadFromExcel, which its constructor starts.
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Loads Keywords.dat and fills the command, module, parameter and help-phrase tables. Each
        /// table keeps only rows that apply to the running application and version. Any exception
        /// is logged and ends the load, so sections already read stay loaded and later sections are
        /// never read.
        /// </summary>
        public void LoadFromExcel()
        {
            try
            {
                string strKeyWordDSFileName = Path.Combine(Constants.AllUsersPath, SmartSearchConstants.strKeyWordFolder);
                string strSearchKeyWords = string.Empty;
                strKeyWordDSFileName = Path.Combine(strKeyWordDSFileName, "Keywords.dat");
                if (File.Exists(strKeyWordDSFileName))
                {
                    CXceed objFileDetails = new CXceed();
                    string strFileText = File.ReadAllText(strKeyWordDSFileName);
                    strSearchKeyWords = objFileDetails.GetXceedStringConverted(new BlowfishEasy(SmartSearchConstants.strEncryption).DecryptString(strFileText));
                }
                else
                {
                    SSUtility.Log(SmartSearchConstants.strKeyDSFileNotFound, LogType.Exception);
                }

                // A missing file leaves the text empty, so it ends here too. The file-not-found
                // log above is followed by this empty-file log.
                if (strSearchKeyWords.Trim().Length == 0)
                {
                    SSUtility.Log(SmartSearchConstants.strKeyFileEmpty, LogType.Informatiom);
                    return;
                }

                // The text holds four sections in a fixed order: module keywords, then command
                // keywords, then search parameters, then help phrases. The markers
                // <<RESOURCE_KW_CON>>, <<RESOURCE_KW_ROW>> and <<RESOURCE_COMMAND>> separate them,
                // and rows inside a section are separated by "<<>>". If a marker is missing, the
                // next [1] index throws and nothing is loaded.
                string[] arrSplit = strSearchKeyWords.Split(new string[] { "<<RESOURCE_KW_CON>>" }, StringSplitOptions.None);
                string[] strTIGERKeyWords = arrSplit[0].Split(new string[] { "<<>>" }, StringSplitOptions.None);
                string[] strResourceRow = arrSplit[1].Split(new string[] { "<<RESOURCE_KW_ROW>>" }, StringSplitOptions.None);
                string[] strSharetradeKeyWords = strResourceRow[0].Split(new string[] { "<<>>" }, StringSplitOptions.None);
                string[] strDateRow = strResourceRow[1].Split(new string[] { "<<RESOURCE_COMMAND>>" }, StringSplitOptions.None);
                string[] strYesTradeKeyWords = strDateRow[0].Split(new string[] { "<<>>" }, StringSplitOptions.None);
                string[] strResourceCommand = strDateRow[1].Split(new string[] { "<<>>" }, StringSplitOptions.None);


                // The command section is processed first, although it is the second section in the
                // file. Row fields are separated by "<>": min version, max version,
                // specifications, output specifications, blocked list, then the comma-separated
                // keywords.
                for (int i = 0; i < strSharetradeKeyWords.Length; i++)
                {
                    // Rows without a "<>" are skipped. Any row that has one splits into at least
                    // two fields, so the [0] and [1] reads below are always in range.
                    string[] strKWRow = strSharetradeKeyWords[i].Contains("<>") ? strSharetradeKeyWords[i].Split(new string[] { "<>" }, StringSplitOptions.None) : null;
                    if (strKWRow != null)
                    {
                        int minVersionNo = 0;
                        // A version field that is not a number stays 0. A zero passes every "<="
                        // check below, so the row applies to all versions.
                        bool parseSuccessVN = int.TryParse(strKWRow[0], out minVersionNo);

                        int maxVersionNo = 0;
                        bool parseSuccessMVN = int.TryParse(strKWRow[1], out maxVersionNo);
                        string keySpecifications = string.Empty;
                        if (strKWRow.Length > 2 && strKWRow[2] != null)
                        {
                            keySpecifications = strKWRow[2];
                        }
                        string outputSpecifications = string.Empty;
                        if (strKWRow.Length > 3 && strKWRow[3] != null)
                        {
                            outputSpecifications = strKWRow[3];
                        }
                        string strBlockedIPs = string.Empty;
                        if (strKWRow.Length > 4 && strKWRow[4] != null)
                        {
                            strBlockedIPs = strKWRow[4];
                        }

                        List<string> lstBlockedIPs = new List<string>();
                        if (strBlockedIPs.Trim().Length > 0)
                        {
                            lstBlockedIPs = strBlockedIPs.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();
                        }

                        string strKeyWord = string.Empty;
                        if (strKWRow.Length > 5 && strKWRow[5] != null)
                        {
                            strKeyWord = strKWRow[5];
                        }

                        List<string> lstKeyWords = new List<string>();
                        if (strKeyWord.Trim().Length > 0)
                        {
                            lstKeyWords = strKeyWord.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();
                        }
                        List<CommandDetails> lstCommandDetails = new List<CommandDetails>();
                        int nGroup = 0;
                        // Alternatives joined by "<!!//!!>" share one group number. A plain
                        // keyword gets a group of its own. For "A<!!//!!>B,C", A and B get group 0
                        // and C gets group 1.
                        for (int l = 0; l < lstKeyWords.Count; l++)
                        {
                            if (lstKeyWords[l].ToString().Contains("<!!//!!>"))
                            {
                                var splits = lstKeyWords[l].ToString().Split(new string[] { "<!!//!!>" }, StringSplitOptions.None);
                                for (int k = 0; k < splits.Length; k++)
                                {
                                    CommandDetails objCommandDetails = new CommandDetails();
                                    objCommandDetails.Group = nGroup;
                                    objCommandDetails.Command = splits[k].Trim();
                                    // A "/" anywhere in the keyword text marks the entry as a
                                    // send-SMS entry.
                                    objCommandDetails.IsSendSMS = splits[k].Contains("/");
                                    objCommandDetails.FormatText();
                                    FormatCommandDetails(ref objCommandDetails);
                                    lstCommandDetails.Add(objCommandDetails);
                                }
                                nGroup = nGroup + 1;
                            }
                            else
                            {
                                CommandDetails objCommandDetails = new CommandDetails();
                                objCommandDetails.Group = nGroup;
                                // A keyword containing <<NL>> keeps its case. Every other plain
                                // keyword is upper-cased, so later matches against it must use
                                // upper case.
                                if (lstKeyWords[l].Contains("<<NL>>"))
                                {
                                    objCommandDetails.Command = lstKeyWords[l];
                                }
                                else
                                {
                                    objCommandDetails.Command = lstKeyWords[l].ToUpper();
                                }

                                objCommandDetails.IsSendSMS = lstKeyWords[l].Contains("/");
                                FormatCommandDetails(ref objCommandDetails);
                                lstCommandDetails.Add(objCommandDetails);
                                nGroup = nGroup + 1;
                            }
                        }

                        int nTigerAppVersion = MessageInfo.AppVersion.Major * 1000 + MessageInfo.AppVersion.Minor * 100 + MessageInfo.AppVersion.Build * 10 + MessageInfo.AppVersion.Revision;

                        bool bIsApplicable = true;
                        // On the full application a row applies when its first field is no higher
                        // than the running version. On the Lite application the second field is
                        // used the same way. Any other application takes every row.
                        switch (Constants.AppID)
                        {
                            case Constants.AppIDs.TradeTiger:
                                if (minVersionNo <= nTigerAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            case Constants.AppIDs.TradeTigerLite:
                                if (maxVersionNo <= nTigerAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            default:
                                bIsApplicable = true;
                                break;
                        }

                        if (bIsApplicable)
                        {
                            // A row with no keywords is still added, with KeyWord null rather than
                            // an empty list. Readers must check for null.
                            if (lstCommandDetails.Count() > 0)
                            {
                                LstCommands.Add(new SearchCommandWord
                                {
                                    eloPerCon = keySpecifications,
                                    eloTraReps = outputSpecifications,
                                    CommandText = strKeyWord,
                                    CommandAlias = lstBlockedIPs,
                                    CommandParams = lstCommandDetails

                                });
                            }
                            else
                            {
                                LstCommands.Add(new SearchCommandWord
                                {
                                    eloPerCon = keySpecifications,
                                    eloTraReps = outputSpecifications,
                                    CommandText = strKeyWord,
                                    CommandAlias = lstBlockedIPs,
                                    CommandParams = null
                                });
                            }
                        }
                    }
                }

                // Module section fields: min version, max version, region type, module, action
                // command, blocked list, keywords, send-SMS flag, then enforced module suffixes.
                for (int i = 0; i < strTIGERKeyWords.Length; i++)
                {
                    string[] strKWRow = strTIGERKeyWords[i].Contains("<>") ? strTIGERKeyWords[i].Split(new string[] { "<>" }, StringSplitOptions.None) : null;
                    if (strKWRow != null)
                    {
                        int minVersionNo = 0;
                        bool parseSuccessMinVN = int.TryParse(strKWRow[0], out minVersionNo);

                        int maxVersionNo = 0;
                        bool parseSuccessMaxVN = int.TryParse(strKWRow[1], out maxVersionNo);

                        string keySpecifications = string.Empty;
                        if (strKWRow.Length > 2 && strKWRow[2] != null)
                        {
                            keySpecifications = strKWRow[2];
                        }

                        string strModules = string.Empty;
                        if (strKWRow.Length > 3 && strKWRow[3] != null)
                        {
                            strModules = strKWRow[3];
                        }

                        string regionTypes = string.Empty;
                        if (strKWRow.Length > 4 && strKWRow[4] != null)
                        {
                            regionTypes = strKWRow[4];
                        }

                        string strBlockedIPs = string.Empty;
                        if (strKWRow.Length > 5 && strKWRow[5] != null)
                        {
                            strBlockedIPs = strKWRow[5];
                        }

                        List<string> lstBlockedIPs = new List<string>();
                        // The module text itself is the first entry of this list. The loop below
                        // adds one keyword record per entry, so a module is registered under its
                        // own name plus each blocked-list entry.
                        lstBlockedIPs.Add(strModules);
                        if (strBlockedIPs.Trim().Length > 0)
                        {
                            lstBlockedIPs.AddRange(strBlockedIPs.Split(',').Where(s => !string.IsNullOrEmpty(s)));
                        }

                        string strKeyWord = string.Empty;
                        if (strKWRow.Length > 6 && strKWRow[6] != null)
                        {
                            strKeyWord = strKWRow[6];
                        }

                        List<string> lstKeyWords = new List<string>();
                        if (strKeyWord.Trim().Length > 0)
                        {
                            lstKeyWords = strKeyWord.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();
                        }

                        bool bIsSendSMS = false;

                        if (strKWRow.Length > 7 && strKWRow[7] != null)
                        {
                            // Only the flag field decides the record's send-SMS value here. Any
                            // "/" in the keywords affects only the individual CommandDetails.
                            bIsSendSMS = strKWRow[7].ToBool();
                        }

                        string enfSuffixes = string.Empty;
                        if (strKWRow.Length > 8 && strKWRow[8] != null)
                        {
                            enfSuffixes = strKWRow[8];
                        }

                        List<string> lstSuffixes = new List<string>();
                        List<SS_Modules> lstEnforceModules = new List<SS_Modules>();
                        if (enfSuffixes.Trim().Length > 0)
                        {
                            lstSuffixes = enfSuffixes.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();

                            // A suffix that is not an SS_Modules name stays NONE and is dropped. A
                            // suffix that names NONE is dropped as well.
                            for (int s = 0; s < lstSuffixes.Count; s++)
                            {
                                SS_Modules enfModules = SS_Modules.NONE;
                                bool enfsuccess = Enum.TryParse(lstSuffixes[s].ToUpper(), out enfModules);
                                if (enfModules != SS_Modules.NONE)
                                {
                                    lstEnforceModules.Add(enfModules);
                                }
                            }
                        }

                        List<CommandDetails> lstCommandDetails = new List<CommandDetails>();
                        int nGroup = 0;

                        for (int l = 0; l < lstKeyWords.Count; l++)
                        {
                            if (lstKeyWords[l].ToString().Contains("<!!//!!>"))
                            {
                                var splits = lstKeyWords[l].ToString().Split(new string[] { "<!!//!!>" }, StringSplitOptions.None);
                                for (int k = 0; k < splits.Length; k++)
                                {
                                    CommandDetails objCommandDetails = new CommandDetails();
                                    objCommandDetails.Group = nGroup;
                                    // The untrimmed text written here is overwritten by the
                                    // trimmed text on the next line.
                                    objCommandDetails.Command = splits[k];
                                    objCommandDetails.Command = splits[k].Trim();
                                    objCommandDetails.IsSendSMS = splits[k].Contains("/");
                                    objCommandDetails.FormatText();
                                    FormatCommandDetails(ref objCommandDetails);
                                    lstCommandDetails.Add(objCommandDetails);
                                }
                                nGroup = nGroup + 1;
                            }
                            else
                            {
                                CommandDetails objCommandDetails = new CommandDetails();
                                objCommandDetails.Group = nGroup;
                                // Unlike the command section, plain module keywords keep their
                                // case.
                                objCommandDetails.Command = lstKeyWords[l];
                                objCommandDetails.IsSendSMS = lstKeyWords[l].Contains("/");
                                FormatCommandDetails(ref objCommandDetails);
                                lstCommandDetails.Add(objCommandDetails);
                                nGroup = nGroup + 1;
                            }
                        }

                        int nMinAppVersion = 2490;
                        int nMaxAppVersion = 1010;

                        bool bIsApplicable = true;
                        switch (Constants.AppID)
                        {
                            case Constants.AppIDs.TradeTiger:
                                if (minVersionNo <= nMinAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            case Constants.AppIDs.TradeTigerLite:
                                if (maxVersionNo <= nMaxAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            default:
                                bIsApplicable = true;
                                break;
                        }

                        if (bIsApplicable)
                        {
                            for (int s = 0; s < lstBlockedIPs.Count; s++)
                            {
                                if (lstCommandDetails.Count() > 0)
                                {
                                    SS_RegionType regionTypee = SS_RegionType.NONE;
                                    // This overload of Enum.TryParse is case-sensitive. An unknown
                                    // region name leaves NONE.
                                    bool successs = Enum.TryParse(keySpecifications, out regionTypee);

                                    SS_Modules _smodule = SS_Modules.NONE;

                                    // A row that has keywords is registered only when the
                                    // upper-cased module text is an exact SS_Modules name. Rows
                                    // with an unknown module are silently dropped.
                                    bool exists = Enum.GetNames(typeof(SS_Modules)).Contains(strModules.ToUpper().ToString());

                                    if (exists)
                                    {
                                        _smodule = (SS_Modules)Enum.Parse(typeof(SS_Modules), strModules.ToUpper().ToString());

                                        ResourceSearchKeyword.AddKeyWord(new SearchKeyWord
                                        {
                                            RegionName = regionTypee,
                                            ModuleData = strModules,
                                            strActCommand = regionTypes,
                                            Keyword = lstBlockedIPs[s],
                                            Params = lstCommandDetails,
                                            ModuleName = exists ? _smodule : SS_Modules.NONE,
                                            bIsSendSMS = bIsSendSMS,
                                            lstEnforceModules = lstEnforceModules

                                        });
                                    }
                                }
                                else
                                {
                                    SS_RegionType regionTypee = SS_RegionType.NONE;
                                    bool successs1 = Enum.TryParse(keySpecifications, out regionTypee);

                                    SS_Modules _smodule = SS_Modules.NONE;
                                    // A row without keywords is always registered. An unknown
                                    // module gets ModuleName NONE and null command details.
                                    bool exists1 = Enum.TryParse(strModules.ToUpper(), out _smodule);

                                    ResourceSearchKeyword.AddKeyWord(new SearchKeyWord
                                    {
                                        RegionName = regionTypee,
                                        ModuleData = strModules,
                                        strActCommand = regionTypes,
                                        Keyword = lstBlockedIPs[s],
                                        Params = null,
                                        ModuleName = exists1 ? _smodule : SS_Modules.NONE,
                                        bIsSendSMS = bIsSendSMS,
                                        lstEnforceModules = lstEnforceModules
                                    });
                                }
                            }
                        }
                    }
                }

                // Parameter section fields: min version, max version, module enum name, key,
                // blocked list, then database function. The key field is used as the dictionary
                // key.
                for (int i = 0; i < strYesTradeKeyWords.Length; i++)
                {
                    string[] strKWRow = strYesTradeKeyWords[i].Contains("<>") ? strYesTradeKeyWords[i].Split(new string[] { "<>" }, StringSplitOptions.None) : null;
                    if (strKWRow != null || strKWRow != null)
                    {
                        int minVersionNo = 0;
                        bool parseSuccessMinVN = int.TryParse(strKWRow[0], out minVersionNo);

                        int maxVersionNo = 0;
                        bool parseSuccessMaxVN = int.TryParse(strKWRow[1], out maxVersionNo);

                        string keySpecifications = string.Empty;
                        if (strKWRow.Length > 2 && strKWRow[2] != null)
                        {
                            keySpecifications = strKWRow[2];
                        }

                        string moduleName = string.Empty;
                        if (strKWRow.Length > 3 && strKWRow[3] != null)
                        {
                            moduleName = strKWRow[3];
                        }

                        string strBlockedIPs = string.Empty;
                        if (strKWRow.Length > 4 && strKWRow[4] != null)
                        {
                            strBlockedIPs = strKWRow[4];
                        }

                        List<string> lstBlockedIPs = new List<string>();
                        // As in the module section, the key itself comes first in this list.
                        lstBlockedIPs.Add(moduleName);
                        if (strBlockedIPs.Trim().Length > 0)
                        {
                            lstBlockedIPs.AddRange(strBlockedIPs.Split(',').Where(s => !string.IsNullOrEmpty(s)));
                        }

                        string strDBFunction = string.Empty;
                        if (strKWRow.Length > 5 && strKWRow[5] != null)
                        {
                            strDBFunction = strKWRow[5];
                        }

                        int nTigerAppVersion = MessageInfo.AppVersion.Major * 1000 + MessageInfo.AppVersion.Minor * 100 + MessageInfo.AppVersion.Build * 10 + MessageInfo.AppVersion.Revision;

                        bool bIsApplicable = true;
                        switch (Constants.AppID)
                        {
                            case Constants.AppIDs.TradeTiger:
                                if (minVersionNo <= nTigerAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            case Constants.AppIDs.TradeTigerLite:
                                if (maxVersionNo <= nTigerAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            default:
                                bIsApplicable = true;
                                break;
                        }

                        if (bIsApplicable)
                        {
                            SS_Modules enfModules = SS_Modules.NONE;
                            // The third field is parsed as the module after upper-casing. An
                            // unknown name gives NONE.
                            bool enfsuccess = Enum.TryParse(keySpecifications.ToUpper(), out enfModules);

                            string strKey = moduleName;
                            SearchParamWord searchParamWord = new SearchParamWord();
                            searchParamWord.ParamModule = enfModules;
                            searchParamWord.ParamWord = moduleName;
                            searchParamWord.strDbFunction = strDBFunction;
                            searchParamWord.ParamAlias = lstBlockedIPs;
                            ResourceSearchKeyword.AddSearchParam(strKey, searchParamWord);
                        }
                    }
                }

                // Help-phrase section fields: min version, max version, comma-separated patterns,
                // separator, then regex. The last two are shared by every pattern in the row.
                for (int i = 0; i < strResourceCommand.Length; i++)
                {
                    string[] strKWRow = strResourceCommand[i].Contains("<>") ? strResourceCommand[i].Split(new string[] { "<>" }, StringSplitOptions.None) : null;
                    if (strKWRow != null || strKWRow != null)
                    {
                        int minVersionNo = 0;
                        bool parseSuccessMinVN = int.TryParse(strKWRow[0], out minVersionNo);

                        int maxVersionNo = 0;
                        bool parseSuccessMaxVN = int.TryParse(strKWRow[1], out maxVersionNo);

                        string searchPattern = string.Empty;
                        if (strKWRow.Length > 2 && strKWRow[2] != null)
                        {
                            searchPattern = strKWRow[2];
                        }

                        string strYTddMMyy = string.Empty;
                        if (strKWRow.Length > 3 && strKWRow[3] != null)
                        {
                            strYTddMMyy = strKWRow[3];
                        }

                        string strDDMM = string.Empty;
                        if (strKWRow.Length > 4 && strKWRow[4] != null)
                        {
                            strDDMM = strKWRow[4];
                        }

                        int nTigerAppVersion = MessageInfo.AppVersion.Major * 1000 + MessageInfo.AppVersion.Minor * 100 + MessageInfo.AppVersion.Build * 10 + MessageInfo.AppVersion.Revision;

                        bool bIsApplicable = true;
                        switch (Constants.AppID)
                        {
                            case Constants.AppIDs.TradeTiger:
                                if (minVersionNo <= nTigerAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            case Constants.AppIDs.TradeTigerLite:
                                if (maxVersionNo <= nTigerAppVersion)
                                {
                                    bIsApplicable = true;
                                }
                                else
                                {
                                    bIsApplicable = false;
                                }
                                break;
                            default:
                                bIsApplicable = true;
                                break;
                        }

                        if (bIsApplicable)
                        {
                            string[] strCommands = searchPattern.Split(',');

                            for (int j = 0; j < strCommands.Count(); j++)
                            {
                                // Each pattern is looked up by its upper-cased text. The original
                                // casing is kept on the stored parameter.
                                var key = strCommands[j].ToUpper().ToString();
                                var parameter = new FAQ();
                                parameter.Keyword = strCommands[j].ToString();
                                parameter.Separator = strYTddMMyy;
                                parameter.Regex = strDDMM;

                                ResourceSearchKeyword.AddFAQParameter(key, parameter);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                SSUtility.Log(SmartSearchConstants.strError + ex.Message + SmartSearchConstants.strSpacing + ex.ToString(), LogType.Exception);
            }
        }
    }
}
