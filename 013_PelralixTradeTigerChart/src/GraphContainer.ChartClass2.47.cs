using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Color= System.Drawing.Color;
using Point= System.Drawing.Point;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Resources = Pelralix.TradeTiger.Global.Constants.Messages;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        public void mnuGraph_PrevHigh_Click(object sender, EventArgs e)
        {
            Toggle_PrevHighLine(Resources.DIRECT);
        }

        public void mnuGraph_PrevLow_Click(object sender, EventArgs e)
        {
            Toggle_PrevLowLine(Resources.DIRECT);
        }

        public void mnuGraph_PrevOpen_Click(object sender, EventArgs e)
        {
            Toggle_PrevOpenLine(Resources.DIRECT);
        }
    }
}
