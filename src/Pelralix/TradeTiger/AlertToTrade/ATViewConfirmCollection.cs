using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Typed collection of confirmation rows; all behaviour comes from ObservableCollectionEx.
    /// </summary>
    public class ATViewConfirmCollection : ObservableCollectionEx<Global.ResponseATViewConfirmation>
    {
    }
}
