using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// Graph.GraphContainer.mnuGraph_FibTime_Click to select Fibtime indicator
        /// </summary>
        public void mnuGraph_FibTime_Click(object sender, EventArgs e)
        {
            try
            {
                // The per-tool counter is reset each time the tool is chosen.
                FibTimeToolNo = 0;
                // The cursor is created from the chart control's handle. Reflection then sets its
                // non-public "handle" field to the cursor loaded from the .cur file. This depends
                // on that field name existing in the framework's Cursor class.
                Cursor cursor = new System.Windows.Forms.Cursor(this.Handle);
                IntPtr cursorHandle = LoadCursorFromFile(Application.StartupPath + "\\Cursors\\FibTime.cur");
                var ptra = cursor.GetType().InvokeMember("handle", BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, cursor, new object[] { cursorHandle });
                this.Cursor = cursor;
                this.IndicatorType = IndicatorType.FibTime;
                // Focusing the WPF docking host lets keyboard input reach the chart while the tool
                // is active.
                ActiproSoftware.Windows.Controls.Docking.ToolWindow parent = this.HostWindow as ActiproSoftware.Windows.Controls.Docking.ToolWindow;
                if (parent != null)
                {
                    parent.Focus();
                    System.Windows.Input.Keyboard.Focus(parent);
                }
                // A repaint shows the new tool state right away.
                this.Invalidate();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GWrite(this, "mnuGraph_FibTime_Click Error:" + ex.Message + ",Handling:" + ex.ToString());
            }
        }

        /// <summary>
        /// Selects the Rectangle Box drawing tool
        /// </summary>
        public void mnuGraph_RectangleBox_Click(object sender, EventArgs e)
        {
            try
            {
                // As with FibTime, the counter is reset and the cursor handle is replaced through
                // reflection.
                RectangleBoxToolNo = 0;
                Cursor cursor = new System.Windows.Forms.Cursor(this.Handle);
                IntPtr cursorHandle = LoadCursorFromFile(Application.StartupPath + "\\Cursors\\RectangleBox.cur");
                var ptra = cursor.GetType().InvokeMember("handle", BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, cursor, new object[] { cursorHandle });
                this.Cursor = cursor;
                this.IndicatorType = IndicatorType.RectangleBox;
                ActiproSoftware.Windows.Controls.Docking.ToolWindow parent = this.HostWindow as ActiproSoftware.Windows.Controls.Docking.ToolWindow;
                if (parent != null)
                {
                    parent.Focus();
                    System.Windows.Input.Keyboard.Focus(parent);
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GWrite(this, "mnuGraph_RectangleBox_Click Error:" + ex.Message + ",Handling:" + ex.ToString());
            }
        }
    }
}
