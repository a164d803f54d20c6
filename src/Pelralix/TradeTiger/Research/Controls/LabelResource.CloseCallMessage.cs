namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// The texts the strategy watch shows about a research call.
    /// </summary>
    public static partial class LabelResource
    {
        /// <summary>
        /// The question asked before an order on a closed call goes on, in the words the currency fundamental watch
        /// asks it.
        /// </summary>
        public const string Research_CLOSECALLMESSAGEBUY = "Selected scrip is already closed. Trade on Research Call is not permissible.\r\nDo you want to continue?";
    }
}
