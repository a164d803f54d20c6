/*
 * Stores a DataTable handed in at construction and, when the Save item of the form's context menu
 * is clicked, asks the user for a destination through a save dialog. The filter the user picks
 * decides between a comma and a tab separator, and DumpToFile then writes a header plus one line
 * per table row using that separator. Errors during the write are shown in a message box rather
 * than thrown to the caller. InitializeComponent must run first, since it creates the menu items
 * and wires the Save handler.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that writes the tick table it is given to a text or CSV file picked by the user.
    /// </summary>
    public class FrmGraphTickListing : Form
    {
        /// <summary>
        /// Only the reference is kept, so rows the caller adds to the same table after construction
        /// are included in a later save.
        /// </summary>
        private DataTable dtTickListTemp;
        private IContainer components;
        private ContextMenuStrip cmsTickListing;
        private ToolStripMenuItem tsmSave;
        private ToolStripMenuItem tsmRefresh;
        private ToolStripMenuItem tsmArrange;
        private ToolStripMenuItem tsmSortByName;
        private ToolStripMenuItem tsmSortByValue;

        /// <summary>
        /// ScripName and GraphType are accepted but not kept; only the table is stored.
        /// </summary>
        public FrmGraphTickListing(DataTable dtTickListTemp, string ScripName, WinFormChartConstant.GraphDataType GraphType)
        {
            this.InitializeComponent();
            this.dtTickListTemp = dtTickListTemp;
        }

        private void SaveTickListToFile(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The dialog opens in the shared export folder, but the user may browse elsewhere.
            saveFileDialog1.InitialDirectory = Pelralix.TradeTiger.Tools.FoldersPath.Reference.ExportPath;
            saveFileDialog1.Title = "Save As";
            saveFileDialog1.Filter = "Text Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
            // Cancelling or closing the dialog skips the write, and no file is created.
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                string filter;
                // FilterIndex is 1-based, so 2 is the second filter entry; any other index takes
                // the text branch.
                if (saveFileDialog1.FilterIndex == 2)
                {
                    filter = ",";
                }
                else
                {
                    filter = "\t";
                }
                // The chosen separator is passed on and written between every column.
                this.DumpToFile(saveFileDialog1.FileName, filter);
            }
        }

        /// <summary>
        /// Columns are written in the order 0, 4, 5, 1, 8, 2. The header names must stay in that
        /// same order. Any exception ends the write and is reported to the user.
        /// </summary>
        private void DumpToFile(string fileName, string fileType)
        {
            try
            {
                // Passing false for append overwrites any existing file at that path instead of
                // adding to it.
                using (StreamWriter writer = new StreamWriter(fileName, false))
                {
                    writer.WriteLine("Sno" + fileType + "LTP" + fileType + "Qty" + fileType + "OI" + fileType + "Time" + fileType + "Trans");
                    // An empty table produces a file holding only the header line.
                    for (int i = 0; i <= (this.dtTickListTemp.Rows.Count - 1); i++)
                    {
                        // Column 2 is unboxed with a direct float cast, so it must hold a float. The
                        // other columns go through Convert.ToSingle.
                        writer.WriteLine(this.dtTickListTemp.Rows[i][0].ToString() + fileType + 
                            Convert.ToSingle(this.dtTickListTemp.Rows[i][4]) + fileType + 
                            Convert.ToSingle(this.dtTickListTemp.Rows[i][5]) + fileType + 
                            Convert.ToSingle(this.dtTickListTemp.Rows[i][1]) + fileType + 
                            Convert.ToSingle(this.dtTickListTemp.Rows[i][8]) + fileType + 
                            (float)this.dtTickListTemp.Rows[i][2]);
                        // Flushing per row keeps the rows already written on disk if a later row
                        // throws.
                        writer.Flush();
                    }
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                // The form is passed as owner, so the error box stays in front of this dialog.
                MessageBox.Show(this, ex.Message, "Save As", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The components container owns the context menu strip, so disposing it also releases the
        /// menu and its items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five menu items and attaches the strip as the form's context menu; Save is
        /// the only item given a Click handler here, which links right-click Save to the file
        /// export.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmGraphTickListing));
            this.cmsTickListing = new ContextMenuStrip(this.components);
            this.tsmSave = new ToolStripMenuItem();
            this.tsmRefresh = new ToolStripMenuItem();
            this.tsmArrange = new ToolStripMenuItem();
            this.tsmSortByName = new ToolStripMenuItem();
            this.tsmSortByValue = new ToolStripMenuItem();
            this.cmsTickListing.SuspendLayout();
            base.SuspendLayout();
            this.cmsTickListing.Items.AddRange(new ToolStripItem[] { this.tsmSave, this.tsmRefresh, this.tsmArrange, this.tsmSortByName, this.tsmSortByValue });
            this.cmsTickListing.Name = "contextMenuStrip1";
            this.cmsTickListing.Size = new System.Drawing.Size(149, 114);
            this.tsmSave.Name = "tsmSave";
            this.tsmSave.Size = new System.Drawing.Size(148, 22);
            this.tsmSave.Text = "Save";
            this.tsmSave.Click += new EventHandler(this.SaveTickListToFile);
            this.tsmRefresh.Name = "tsmRefresh";
            this.tsmRefresh.Size = new System.Drawing.Size(148, 22);
            this.tsmRefresh.Text = "Refresh";
            this.tsmArrange.Name = "tsmArrange";
            this.tsmArrange.Size = new System.Drawing.Size(148, 22);
            this.tsmArrange.Text = "Arrange Table";
            this.tsmSortByName.Name = "tsmSortByName";
            this.tsmSortByName.Size = new System.Drawing.Size(148, 22);
            this.tsmSortByName.Text = "Sort by Name";
            this.tsmSortByValue.Name = "tsmSortByValue";
            this.tsmSortByValue.Size = new System.Drawing.Size(148, 22);
            this.tsmSortByValue.Text = "Sort by Value";
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x1c0, 0x162);
            this.ContextMenuStrip = this.cmsTickListing;
            this.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGraphTickListing";
            this.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "_Ticklisting";
            this.cmsTickListing.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
