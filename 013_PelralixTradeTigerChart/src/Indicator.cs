using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Base of the drawing tools; it only holds the tool type.
    /// </summary>
    [Serializable]
    public class Indicator
    {
        public Constants.ToolType toolType;

    }
}
