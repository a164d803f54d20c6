namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members of OrderInfo that the order window (OrderControl.Checksquaredoff, txtTrig_TextChanged and
    /// txthide_TextChanged) reads and sets.
    /// </summary>
    public partial class OrderInfo
    {
        /// <summary>The quantity a square-off may take (OrderControl.Checksquaredoff subtracts the
        /// held and the entered quantity from it).</summary>
        public int AllowedQuantity { get; set; }

        /// <summary>The quantity on hold (Checksquaredoff asks for a confirmation only when it is
        /// above zero).</summary>
        public int HoldQuantity { get; set; }

        /// <summary>The order's start date as text, compared with Constants.OrderFromDate.</summary>
        public string FromDate { get; set; }

        /// <summary>The validity date and time texts, both set to Constants.ValidityDaiFormat for a
        /// day order.</summary>
        public string ValidityDate { get; set; }
        public string ValidityTime { get; set; }

        /// <summary>The order's mode text; OrderControl.txtTrig_TextChanged and txthide_TextChanged compare it with a string-table entry.</summary>
        public string Mode { get; set; }
    }
}
