/*
 * Holds one smart-search keyword: its text and alias, a parameter list, the module and region it
 * belongs to, a header, parent and child module data, an active flag and the values read from the
 * keyword file. The properties only store values, and ToString renders the keyword as
 * newline-separated text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.SmartSearch {
    public class SearchKeyWord {
        private string _keyword;
        private string _aliasName;
        private List<CommandDetails> _params;
        private SS_Modules _moduleName;
        private SS_RegionType _regionName;
        private string _moduleHeader;
        private bool _isParentmodule;
        private List<SS_Modules> _childModuleList;
        /// <summary>
        /// Defaults to false, so a keyword stays inactive until this is set.
        /// </summary>
        private bool _isActive;

        public string Keyword { get => _keyword; set => _keyword = value; }
        public string AliasName { get => _aliasName; set => _aliasName = value; }
        public List<CommandDetails> Params { get => _params; set => _params = value; }
        public SS_Modules ModuleName { get => _moduleName; set => _moduleName = value; }
        public SS_RegionType RegionName { get => _regionName; set => _regionName = value; }
        public string ModuleHeader { get => _moduleHeader; set => _moduleHeader = value; }
        public bool IsParentmodule { get => _isParentmodule; set => _isParentmodule = value; }
        public List<SS_Modules> ChildModuleList { get => _childModuleList; set => _childModuleList = value; }
        /// <summary>
        /// Only active keywords are offered by the module lookups.
        /// </summary>
        public bool IsActive { get => _isActive; set => _isActive = value; }
        /// <summary>The module text of the keyword file's row, its action command, whether the keyword sends an SMS and the
        /// modules it enforces (SmartSearchViewModel.LoadFromExcel fills them).</summary>
        public string ModuleData { get; set; }
        public string strActCommand { get; set; }
        public bool bIsSendSMS { get; set; }
        public List<SS_Modules> lstEnforceModules { get; set; }

        /// <summary>
        /// Writes the keyword, then the alias, then each parameter, each followed by a newline; for
        /// Keyword "nifty", alias "N" and two parameters that gives four lines with a trailing
        /// newline.
        /// </summary>
        public override string ToString() {
            StringBuilder builder = new StringBuilder();
            builder.Append(Keyword);
            builder.Append(Environment.NewLine);
            builder.Append(AliasName);
            builder.Append(Environment.NewLine);

            // A null or empty parameter list adds nothing, leaving just the two name lines.
            if (Params != null) {
                if (Params.Count > 0) {
                    if (Params.Count > 0) {
                        for (int i = 0; i < Params.Count; i++) {
                            // Append(object) writes the parameter's own ToString text; a null
                            // entry adds only its newline.
                            builder.Append(Params[i]);
                            builder.Append(Environment.NewLine);
                        }
                    }
                }
            }

            return builder.ToString();
        }
    }
}
