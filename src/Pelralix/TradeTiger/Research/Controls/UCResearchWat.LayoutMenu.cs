using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// What the research watch's constructor and its context menu's handlers call: the layout items,
    /// written as the strategy watch's (UCStrategyWatch.mnuSaveLayout_Click / mnuRemoveLayout_Click) do them for its main
    /// grid.
    /// </summary>
    public partial class UCResearchWat
    {
        /// <summary>
        /// The file of the current product's grid layout under the research layout folder.
        /// </summary>
        private string ResearchLayoutFile()
        {
            return Path.Combine(Directory.GetCurrentDirectory() + FoldersPath.Reference.ResearchLayoutLocationPath,
                Constants.LoginID + "_" + currentProductType + LabelResource.Research_RestoreResearchLayout);
        }

        /// <summary>
        /// Saves the layout of the grid the menu was opened on (the research grid ti) for the current product.
        /// </summary>
        private void mnuSaveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menu = sender as MenuItem;
                if (menu == null) { return; }
                ContextMenu contextMenu = menu.Parent as ContextMenu;
                if (contextMenu == null) { return; }
                GridControl grid = contextMenu.PlacementTarget as GridControl;
                if (grid == null) { return; }

                string strLayout = ResearchLayoutFile();
                Directory.CreateDirectory(Path.GetDirectoryName(strLayout));
                grid.SaveLayoutToXml(strLayout);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuSaveLayout_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Deletes the saved layout of the current product, when one is saved.
        /// </summary>
        private void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strLayout = ResearchLayoutFile();
                if (File.Exists(strLayout))
                {
                    File.Delete(strLayout);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write(this, "Problem in Window mnuRemoveLayout_Click : " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
