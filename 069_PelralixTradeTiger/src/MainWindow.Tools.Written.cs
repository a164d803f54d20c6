using System.Windows;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Makes a tool window in the dock site under the given key (CreateHeatMapToolWindow): its title and
        /// content as given; the caller floats and places it.
        /// </summary>
        private ToolWindow CreateWindowTool(DockSite dockSite, string key, string title, ImageSource image, object content)
        {
            ToolWindow toolWindow = new ToolWindow();
            toolWindow.Key = key;
            toolWindow.Title = title;
            toolWindow.Content = content;
            dockSite.ToolWindows.Add(toolWindow);
            return toolWindow;
        }
    }
}
