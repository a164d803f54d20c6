namespace Pelralix.TradeTiger.WpfChart.Tools
{
    /// <summary>
    /// Delegates of the events a drawing tool raises (ITools.RaiseOnMouseClick, RaiseOnMouseDoubleClick).
    /// </summary>
    public class ClassForDelegate
    {
        public delegate void MouseClickEventHandler(ITools oITools);
        public delegate void MouseDoubleClickEventHandler(ITools oITools);
    }
}
