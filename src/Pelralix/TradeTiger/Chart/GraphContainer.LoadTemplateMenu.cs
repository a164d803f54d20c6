using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        public void mnuGraph_LoadTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu item's tag identifies the template to apply. The empty second argument
                // is passed on unchanged.
                this.ApplyTemplate(ToolStripMenuItem_Helper.GetTag(sender), "");
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(this, "GraphContainer.cs: " + "mnuGraph_LoadTemplate_Click() :" + " - " + Ex.Message + " : " + Ex.StackTrace);
            }
        }
    }
}
