using System.Windows.Controls;

namespace A
{
    /// <summary>
    /// The bookmark list and result panel of a search view, handed on as one value.
    /// </summary>
    internal class XRJ
    {
        public ListView bookmarks;
        public StackPanel resultPanel;
    }

    /// <summary>
    /// Base of the search parameter holders.
    /// </summary>
    internal class SNJ
    {
    }
}
