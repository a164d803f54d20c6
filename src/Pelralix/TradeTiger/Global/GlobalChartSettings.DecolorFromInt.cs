using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalChartSettings
    {
        private static Color getDecolorFromint(byte cR, byte cG, byte cB, byte cA)
        {
            return ColorTranslator.FromWin32(int.Parse(GetHexInt(cR, cG, cB, cA)));
        }
    }
}
