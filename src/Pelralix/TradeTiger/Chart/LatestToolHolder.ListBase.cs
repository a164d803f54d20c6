using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using wpfPoint = System.Windows.Point;
using dotPoint = System.Drawing.Point;
using winRectangle = System.Windows.Shapes.Rectangle;
using dotRectangle = System.Drawing.Rectangle;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : List<ITool>
    {
    }
}
