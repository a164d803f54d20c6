/*
 * Enables a control only for a new or reloaded previous order that is not a modify, not a TSL
 * advanced order and has the boolean flag unset. Five bound values are read in the order invoke
 * type, order type, advanced order type, recommended source and flag.
 */
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class SetCtrlEnable : IMultiValueConverter
    {
        public SetCtrlEnable() { }
        public object Convert(object[] value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A wrong type or a short value array throws inside the try, which logs and
                // returns false, so bad input disables the control.
                OrderInvoke call = (OrderInvoke)value[0];
                OrderType ordertype = (OrderType)value[1];
                AdvOrderType ordAdvtype = (AdvOrderType)value[2];
                RecommendedSource hmaltType = (RecommendedSource)value[3];
                bool build = (bool)value[4];
                if (call == OrderInvoke.NewOrder || call == OrderInvoke.LoadPrevOrder)
                {
                    // Modify and TSL are checked before the flag, but every failing test gives the
                    // same false.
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
