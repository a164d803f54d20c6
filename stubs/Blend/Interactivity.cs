// Stand-in for the two types of Blend's Microsoft.Expression.Interactivity.Core that TradeTiger names (Blend's SDK is not served by NuGet).
using System.Windows.Controls;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>Named as the type of a field that nothing sets.</summary>
    public class CallMethodAction
    {
    }

    /// <summary>What a scroll command of the smart-search views receives: the scrolled viewer and the list in it.</summary>
    public class ScrollChangedEventArgs
    {
        public ScrollViewer ScrollViewer { get; set; }

        public ItemsControl ItemsControl { get; set; }
    }
}
