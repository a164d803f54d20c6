using A;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// Interaction logic for ResearchCallControl.xaml
    /// </summary>
    public partial class ResearchCallControl : UserControl
    {
       
    }

}
