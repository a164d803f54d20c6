/*
 * Serializable record of a saved login, with a public parameterless constructor and get/set
 * properties only.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Tracing;
using System.Linq.Expressions;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Timers;
using Microsoft.Win32;
using Xceed.Zip;
using Pelralix.TradeTiger.Global;
using WpfMessageBox = System.Windows.MessageBox;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class StayLoggedIn
    {
        public StayLoggedIn() { }

        public string LoginId { get; set; }
        public string LoginDate { get; set; }
        /// <summary>
        /// LoginDate and IsStayLoggedIn are strings, so their format is left to the code that
        /// writes and reads them. TrdPassword is the only byte array, and Version is the only value
        /// that is not a string.
        /// </summary>
        public string IsStayLoggedIn { get; set; }
        public string CustName { get; set; }
        public byte[] TrdPassword { get; set; }
        public Version Version { get; set; }
        public string LoginPassword { get; set; }
        public string LoginAddress { get; set; }
        public string Segments { get; set; }
    }
}
