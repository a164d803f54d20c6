using System.Collections.Generic;
using System.Configuration;
using System.Linq;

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

        /// <summary>The news request's operation (NewsEvents.SendRequest: Constants.add, one letter).</summary>
        public char Operation
        {
            get { string value = Field("Operation"); return value.Length > 0 ? value[0] : default(char); }
            set { arrOfRequests["Operation"] = value.ToString(); }
        }

        /// <summary>The receiver the news request is meant for (NewsEvents.SendRequest: Constants.ANRcvrClient).</summary>
        public string UCD
        {
            get { return Field("UCD"); }
            set { arrOfRequests["UCD"] = value; }
        }

        /// <summary>The news request's id (NewsEvents.SendRequest: "1").</summary>
        public string ID
        {
            get { return Field("ID"); }
            set { arrOfRequests["ID"] = value; }
        }

        /// <summary>What the news request asks for: "0" the headlines, Constants.DetailID a headline's detail.</summary>
        public string RequestCode
        {
            get { return Field("RequestCode"); }
            set { arrOfRequests["RequestCode"] = value; }
        }

        /// <summary>The news request's third parameter: the last headline held ("0" for all), or the news id of a detail.</summary>
        public string Parameter3
        {
            get { return Field("Parameter3"); }
            set { arrOfRequests["Parameter3"] = value; }
        }

        /// <summary>The news request's fourth parameter: "0", or the scrip name of a detail.</summary>
        public string Parameter4
        {
            get { return Field("Parameter4"); }
            set { arrOfRequests["Parameter4"] = value; }
        }

        /// <summary>The macro events request's parameters, in the order the server reads them (MacroEvents.SendRequest).</summary>
        public List<LoginRequestParameter> parameters = new List<LoginRequestParameter>();

        /// <summary>
        /// The macro events request: the header, then each parameter's value in its order joined with \x0001 (a null
        /// value empty), then the end marker, as ToString writes the named fields.
        /// </summary>
        public string Format()
        {
            return headerrequest + string.Join("\x0001", parameters.Select(parameter => System.Convert.ToString(parameter.parameterData))) + CConstants.EndDataDelimeter;
        }

        private string Field(string name)
        {
            string value;
            return arrOfRequests.TryGetValue(name, out value) ? value : string.Empty;
        }
    }

    /// <summary>One parameter of a macro events request (NewEvents.parameters): its value and its type.</summary>
    public class LoginRequestParameter
    {
        public object parameterData { get; set; }
        public ValueType parameterType { get; set; }
    }

    /// <summary>The types of a request parameter's value (LoginRequestParameter.parameterType).</summary>
    public enum ValueType
    {
        System_string,
        System_int,
        System_ClientType
    }

    /// <summary>The kind of client a macro events request is made for (MacroEvents.SendRequest: Common).</summary>
    public enum ClientType
    {
        Common
    }

    /// <summary>The transaction code of the news modules' requests (IPO.getRequest); appSettings "ModuleRequestCode", empty when unset.</summary>
    internal static class ModuleRequestCode
    {
        public static readonly string Value = ConfigurationManager.AppSettings["ModuleRequestCode"] ?? string.Empty;
    }
}
