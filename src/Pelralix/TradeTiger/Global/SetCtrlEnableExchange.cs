/*
 * Enables the exchange control for new or reloaded previous orders that are not a modify, not TSL
 * and have the flag unset. It also enables any SellFromDPSR invoke, which returns true before the
 * other checks.
 */
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class SetCtrlEnableExchange : IMultiValueConverter
    {
        public SetCtrlEnableExchange() { }
        public object Convert(object[] value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // All five casts run before the SellFromDPSR test, so even that case needs every
                // value present with the right type; otherwise the catch logs and returns false.
                OrderInvoke call = (OrderInvoke)value[0];
                OrderType ordertype = (OrderType)value[1];
                AdvOrderType ordAdvtype = (AdvOrderType)value[2];
                RecommendedSource hmatlType = (RecommendedSource)value[3];
                bool build = (bool)value[4];
                // Example: SellFromDPSR with order type Modify still gives true, where
                // SetCtrlEnable gives false.
                if (call == OrderInvoke.SellFromDPSR)
                {
                    return true;
                }
                if (call == OrderInvoke.NewOrder || call == OrderInvoke.LoadPrevOrder)
                {
                    if (ordertype == OrderType.Modify || ordAdvtype == AdvOrderType.TSL)
                        return false;
                    if (build)
                        return false;
                    else
                        return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Exception:- " + ex.Message + " StackTrace " + ex.StackTrace);
                return false;
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
