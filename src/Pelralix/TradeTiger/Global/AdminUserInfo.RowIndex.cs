namespace Pelralix.TradeTiger.Global
{
    public partial class AdminUserInfo
    {
        /// <summary>
        /// The client's place in the client list as shown, sorted by customer name (set when the list arrives).
        /// </summary>
        public int RowIndex { get; set; }
    }
}
