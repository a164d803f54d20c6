using System.Configuration;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class NewEvents
    {
        /// <summary>The request's index field (IPO.getRequest); written after the fixed fields, in the order set.</summary>
        public string TS_Index
        {
            get { return Field("TS_Index"); }
            set { arrOfRequests["TS_Index"] = value; }
        }

        /// <summary>The request's transaction code (IPO.getRequest: ModuleRequestCode.Value).</summary>
        public string TranCode
        {
            get { return Field("TranCode"); }
            set { arrOfRequests["TranCode"] = value; }
        }

        /// <summary>The module asked for (IPO.getRequest: the IPO list's ModuleType number).</summary>
        public string Module
        {
            get { return Field("Module"); }
            set { arrOfRequests["Module"] = value; }
        }

        /// <summary>The version from which the data is asked for ("0" for all).</summary>
        public string StartVersion
        {
            get { return Field("StartVersion"); }
            set { arrOfRequests["StartVersion"] = value; }
        }

        /// <summary>The exchange time of the request.</summary>
        public string ExchangeTime
        {
            get { return Field("ExchangeTime"); }
            set { arrOfRequests["ExchangeTime"] = value; }
        }

        /// <summary>The version up to which the data is asked for ("0" for the latest).</summary>
        public string EndVersion
        {
            get { return Field("EndVersion"); }
            set { arrOfRequests["EndVersion"] = value; }
        }

        private string Field(string name)
        {
            string value;
            return arrOfRequests.TryGetValue(name, out value) ? value : string.Empty;
        }
    }

    /// <summary>The transaction code of the news modules' requests (IPO.getRequest); appSettings "ModuleRequestCode", empty when unset.</summary>
    internal static class ModuleRequestCode
    {
        public static readonly string Value = ConfigurationManager.AppSettings["ModuleRequestCode"] ?? string.Empty;
    }
}
