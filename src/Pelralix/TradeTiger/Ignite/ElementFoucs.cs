using System.Windows;
using System.Windows.Controls.Primitives;

#region Class
namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Attached string naming which element should take focus; the default is the empty string.
    /// </summary>
    public class ElementFoucs
    {
        #region Method
        /// <summary>
        /// Dependency property to attach with class.
        /// </summary>
        public static readonly DependencyProperty IsFocusProperty =
            DependencyProperty.RegisterAttached("IsFocus", typeof(string), typeof(ElementFoucs), new PropertyMetadata(string.Empty));

        /// <summary>
        /// To get IsFocus Dependency of Elements.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetIsFocus(DependencyObject obj)
        {
            return (string)obj.GetValue(IsFocusProperty);
        }

        /// <summary>
        /// Set IsFocus Dependency of Elements.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetIsFocus(DependencyObject obj, string value)
        {
            obj.SetValue(IsFocusProperty, value);
        }
        #endregion
    }
}
#endregion
