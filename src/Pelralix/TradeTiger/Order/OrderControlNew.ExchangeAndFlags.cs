namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Fields of OrderControlNew that its code-behind reads; each has the type its uses give.
    /// </summary>
    public partial class OrderControlNew
    {
        // The window's exchange: compared with Exchange values, handed to FillOrderDetail and
        // RecallAndSetPosition, and joined with the MCX/NCDEX/depth symbol into the depth key.
        private Global.Exchange m_value;

        // The advance order type the window was opened for (Bracket, CoverOrder, Normal …).
        private Global.AdvOrderType m_AdvanceOrderType;

        // Backing fields of IsPrevEnabled and IsMarginEnabled (set only inside the class).
        private bool isPrevEnabled;
        private bool isMarginEnabled;
    }
}
