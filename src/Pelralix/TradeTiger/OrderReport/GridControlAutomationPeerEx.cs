/*
 * Extends the DevExpress grid so UI automation clients can see and fill the grid's auto filter row
 * and new item row, which the automation tree would otherwise not expose. GridControlEx swaps in
 * GridControlAutomationPeerEx, which builds DataPanelAutomationPeerEx as its data panel peer. That
 * panel peer appends one peer for each of the two special rows to the normal row peers. Each
 * special row peer has a fixed name and creates cell peers that implement IValueProvider. Setting
 * a value through those cells writes a filter value, or opens the new row's editor and types into
 * it.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Automation;

namespace Pelralix.TradeTiger.OrderReport
{
    public class GridControlEx : GridControl
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once and kept in the inherited automationPeer field, so repeated
            // requests from the automation system return the same instance and its child tree.
            if (automationPeer == null)
                automationPeer = new GridControlAutomationPeerEx(this);
            return automationPeer;
        }
    }

    public class GridControlAutomationPeerEx : GridControlAutomationPeer
    {
        public GridControlAutomationPeerEx(GridControl gridControl) : base(gridControl)
        {
        }

        /// <summary>
        /// Using the derived panel peer here is what makes the two special row peers appear in the
        /// automation tree.
        /// </summary>
        protected override DataPanelAutomationPeer CreateDataPanelPeer()
        {
            return new DataPanelAutomationPeerEx(DataControl);
        }

        /// <summary>
        /// This forces the panel peer to rebuild its children; if no panel peer has been created
        /// yet, there is nothing to reset and the call does nothing.
        /// </summary>
        protected override void ResetDataPanelChildrenForce()
        {
            if (dataPanelPeer != null)
                dataPanelPeer.ResetChildrenCoreForce();
        }
    }

    public class DataPanelAutomationPeerEx : DataPanelAutomationPeer
    {
        public DataPanelAutomationPeerEx(DataControlBase gridControl) : base(gridControl)
        {
        }

        /// <summary>
        /// The special rows are added after the base row peers, auto filter row first and then new
        /// item row, each found by the grid's reserved row handle; new peer objects are made on
        /// every call.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            var list = base.GetChildrenCore();
            list.Add(new AutoFilterRowAutomationPeer(GridControl.AutoFilterRowHandle, DataControl));
            list.Add(new NewItemRowAutomationPeer(GridControl.NewItemRowHandle, DataControl));
            return list;
        }
    }

    public class AutoFilterRowAutomationPeer : GridRowAutomationPeer
    {
        public AutoFilterRowAutomationPeer(int rowHandle, DataControlBase dataControl) : base(rowHandle, dataControl)
        {
        }

        /// <summary>
        /// Automation clients find this row by this fixed name, since it has no data item to name
        /// it.
        /// </summary>
        protected override string GetNameCore()
        {
            return "Auto filter Row";
        }

        /// <summary>
        /// Every request builds a fresh cell peer, and the force argument is ignored.
        /// </summary>
        protected override GridCellAutomationPeer GetCellPeer(int columnIndex, bool force = false)
        {
            return new AutoFilterCellAutomationPeer(RowHandle, columnIndex, DataControl);
        }
    }

    public class AutoFilterCellAutomationPeer : GridCellAutomationPeer, IValueProvider
    {
        public AutoFilterCellAutomationPeer(int rowHandle, int columnIndex, DataControlBase dataControl) : base(rowHandle, columnIndex, dataControl)
        {
        }

        /// <summary>
        /// Setting the value writes the string straight into the column's AutoFilterValue; on a
        /// read-only column the call is silently ignored.
        /// </summary>
        void IValueProvider.SetValue(string value)
        {
            if (!Column.ReadOnly)
                Column.AutoFilterValue = value;
        }
    }

    public class NewItemRowAutomationPeer : GridRowAutomationPeer
    {
        public NewItemRowAutomationPeer(int rowHandle, DataControlBase dataControl) : base(rowHandle, dataControl)
        {
        }

        protected override string GetNameCore()
        {
            return "New item Row";
        }

        protected override GridCellAutomationPeer GetCellPeer(int columnIndex, bool force = false)
        {
            return new NewItemCellAutomationPeer(RowHandle, columnIndex, DataControl);
        }
    }

    public class NewItemCellAutomationPeer : GridCellAutomationPeer, IValueProvider
    {
        public NewItemCellAutomationPeer(int rowHandle, int columnIndex, DataControlBase dataControl) : base(rowHandle, columnIndex, dataControl)
        {
        }

        /// <summary>
        /// This copies what a user does when typing: it focuses the new item row and the column,
        /// opens the editor and writes the value. It returns quietly when the column is read-only
        /// or the control is not a GridControl with a TableView.
        /// </summary>
        void IValueProvider.SetValue(string value)
        {
            if (!Column.ReadOnly)
            {
                var grid = DataControl as GridControl;
                if (grid == null)
                    return;

                var view = grid.View as TableView;
                if (view == null)
                    return;

                // Focus has to be set before ShowEditor, because the editor opens on the focused
                // row and column.
                view.FocusedRowHandle = GridControl.NewItemRowHandle;

                var gridColumn = Column as GridColumn;
                if (gridColumn != null)
                    view.FocusedColumn = gridColumn;

                // ActiveEditor is read right after ShowEditor; the layout is updated first when the
                // editor has not been created yet.
                view.ShowEditor();

                if (view.ActiveEditor == null)
                    view.UpdateLayout();
                // If the editor still does not exist after the layout pass, the value is dropped
                // without error.
                if (view.ActiveEditor != null)
                    view.ActiveEditor.EditValue = value;
            }
        }
    }
}
