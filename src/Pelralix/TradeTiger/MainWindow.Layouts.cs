using System.IO;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the saved-layout save, load and remove (MainWindow.SaveLayout1_Click, LoadLayout1_Click, RemoveLayout_Click) read.
    /// The layouts are the *.layout files of the user's layout folder (FoldersPath.Reference.LayoutUserDefinedFolderPath);
    /// the load-layout menu button shows the current one: its Label the layout's name, its Tag ".\\" + the file's name.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The load-layout button's label while no saved layout is loaded (the lite mode): RemoveLayout_Click removes only
        /// a layout that the button shows. The text stands under its resource key, as Constants holds such texts.
        /// </summary>
        private const string LiteModeText = "CMDLITEMODE";

        /// <summary>
        /// What RemoveLayout_Click says when no saved layout is loaded to remove, under its resource key (see LiteModeText).
        /// </summary>
        private const string XmlLayoutModeText = "SXMLLAYOUTMOD";

        /// <summary>
        /// Fills the load-layout menu button with the saved layouts, one item for each *.layout file of the user's layout
        /// folder; RemoveLayout_Click clears the button's items before it calls this.
        /// </summary>
        private void LoadLayoutMenu()
        {
            string folder = FoldersPath.Reference.LayoutUserDefinedFolderPath;
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*.layout"))
            {
                RibbonMenuItem item = new RibbonMenuItem();
                item.Header = Path.GetFileNameWithoutExtension(file);
                item.Tag = ".\\" + Path.GetFileName(file);
                item.Click += LayoutMenuItem_Click;
                mbtnLoadLayout.Items.Add(item);
            }
        }

        /// <summary>
        /// The menu of saved layouts made again after a layout is saved (SaveLayout1_Click), with the new layout in it.
        /// </summary>
        private void UpdateMenu()
        {
            mbtnLoadLayout.Items.Clear();
            LoadLayoutMenu();
        }

        /// <summary>
        /// A saved layout's menu item: the layout becomes the button's current one (its name and file, as SaveLayout1_Click
        /// sets them) and is loaded by LoadLayout1_Click.
        /// </summary>
        private void LayoutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RibbonMenuItem item = (RibbonMenuItem)sender;
            mbtnLoadLayout.Label = item.Header.ToString();
            mbtnLoadLayout.Tag = item.Tag;
            Pelralix.TradeTiger.Global.GlobalChartSettings.saveLayout = item.Header.ToString();
            LoadLayout1_Click(item, e);
        }

        /// <summary>
        /// Hands the layout save's activity record (SaveLayout1_Click, saved under folder) to the user activity log.
        /// </summary>
        private void SendUAT_SaveLayout(string folder, UATFile uatFile)
        {
            UATLogger.Log(uatFile);
        }
    }
}
