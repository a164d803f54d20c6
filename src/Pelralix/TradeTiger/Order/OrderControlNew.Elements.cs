using System.Windows;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The element look-ups OrderControlNew's members call (three versions'
    /// names for one step): the element of the given name in the window's name scope, which the
    /// order checks hand back as the field to focus.
    /// </summary>
    public partial class OrderControlNew
    {
        private T FindChild<T>(string name) where T : class
        {
            return FindName(name) as T;
        }

        private UIElement FindChildElement(string name)
        {
            return FindName(name) as UIElement;
        }

        private object GetElement(string name)
        {
            return FindName(name);
        }
    }
}
