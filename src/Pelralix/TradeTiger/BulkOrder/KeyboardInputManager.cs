using System.Windows;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Keeps on an element whether its key-up is previewed, and whether that goes for its
    /// children too (the composer sets both in its constructor).
    /// </summary>
    internal static class KeyboardInputManager
    {
        internal static readonly DependencyProperty KeyUpPreviewProperty =
            DependencyProperty.RegisterAttached("KeyUpPreview", typeof(bool), typeof(KeyboardInputManager), new PropertyMetadata(false));

        internal static readonly DependencyProperty KeyUpPreviewChildrenProperty =
            DependencyProperty.RegisterAttached("KeyUpPreviewChildren", typeof(bool), typeof(KeyboardInputManager), new PropertyMetadata(false));

        /// <summary>Sets the element's key-up preview and that of its children.</summary>
        internal static void SetKeyUpPreview(UIElement element, bool preview, bool children)
        {
            element.SetValue(KeyUpPreviewProperty, preview);
            element.SetValue(KeyUpPreviewChildrenProperty, children);
        }
    }
}
