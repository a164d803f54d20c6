/*
 * Keeps a list of ITool items plus a long date value that the serialization constructor restores
 * from the "currDate" entry; it also exposes a lock object and a static list of ITradeAlertNew.
 */
#region Assemblies
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;
#endregion
namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : System.Collections.Generic.List<ITool>
    {

        private long currDate;
        public long CurrDate
        {
            get { return currDate; }
            set { currDate = value; }
        }
        public LatestToolHolder()
            : base()
        {
        }

        public object serialProcess = new object();
        /// <summary>
        /// Restores only currDate, so the list itself starts empty here.
        /// </summary>
        protected LatestToolHolder(System.Runtime.Serialization.SerializationInfo info)
        {
            currDate = (long)info.GetValue("currDate", typeof(long));
        }

        #region List to Toollist by New Version
        /// <summary>
        /// Static, so every instance shares this one list.
        /// </summary>
        public static System.Collections.Generic.List<ITradeAlertNew> liTool = new System.Collections.Generic.List<ITradeAlertNew>();
        #endregion
    }
}
