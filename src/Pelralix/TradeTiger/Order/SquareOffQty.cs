namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// A class dealing with squareoff quantity
    /// </summary>
    public class SquareOffQty
    {
        /// <summary>
        /// Gets or sets the value of name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets the value of noof order
        /// </summary>
        public int NoofOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is active or not
        /// </summary>
        public bool IsActive { get; set; }
    }
}
