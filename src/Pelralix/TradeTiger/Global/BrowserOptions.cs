using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Settings for opening an embedded browser window. Sizes default to 0, and no value is checked
    /// here.
    /// </summary>
    public partial class BrowserOptions
    {
        string url;
        string title;
        string name;
        string authUrl;
        string postData;
        double _MinWidth = 0;
        double _Height = 0;
        double _Width = 0;
        WindowStartupLocation _StartUpLoctionBrow;
        Dictionary<string, string> dicHeader = new Dictionary<string, string>();
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        public string AuthUrl
        {
            get { return authUrl; }
            set { authUrl = value; }
        }
        public string PostData
        {
            get { return postData; }
            set { postData = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public double MinWidth
        {
            get { return _MinWidth; }
            set { _MinWidth = value; }
        }
        public double Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        public double Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public WindowStartupLocation StartUpLoctionBrow
        {
            get { return _StartUpLoctionBrow; }
            set { _StartUpLoctionBrow = value; }
        }

        /// <summary>
        /// Setting an existing key replaces its value, so each header name appears once.
        /// </summary>
        public void AddHeader(string key,string value)
        {
            dicHeader[key] = value;
        }

        /// <summary>
        /// Returns a snapshot array; headers added later do not appear in it.
        /// </summary>
        public KeyValuePair<string, string>[] GetHeader()
        {
            return dicHeader.ToArray();
        }

    }
}
