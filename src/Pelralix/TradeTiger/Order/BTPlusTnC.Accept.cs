using System;

namespace Pelralix.TradeTiger.Order
{
    public partial class BTPlusTnC
    {
        /// <summary>What the opener does when the terms are accepted (Submit with the box ticked), run before the window closes.</summary>
        public Action AcceptAction { get; set; }
    }
}
