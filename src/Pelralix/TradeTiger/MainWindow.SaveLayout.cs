using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Runtime.Remoting;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using Microsoft.Windows.Controls.Ribbon;
using A;
using Pelralix.TradeTiger.Links;




namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
    

        private void SaveLayout()
        {
            VBBB.A(this, ADU.A(120279), null);
        }
}
}
