using System.Windows.Controls;

namespace Pelralix.TradeTiger.MenuContainer
{
    /// <summary>The context menu of a news or corporate action row (cmNewsNEvents), with the items the news screens wire.</summary>
    public partial class NewsNEventsContextMenu : UserControl
    {
        public NewsNEventsContextMenu()
        {
            InitializeComponent();
        }
    }
}
