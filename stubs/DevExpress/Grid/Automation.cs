// Part of a plain stand-in for DevExpress WPF 18.1: the grid's automation peers, which report rows and cells to accessibility tools.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;

namespace DevExpress.Xpf.Grid.Automation
{
    public class GridControlAutomationPeer : FrameworkElementAutomationPeer
    {
        protected DataPanelAutomationPeer dataPanelPeer;

        public GridControlAutomationPeer(GridControl gridControl) : base(gridControl) { }

        public DataControlBase DataControl => (DataControlBase)Owner;

        protected virtual DataPanelAutomationPeer CreateDataPanelPeer() => new DataPanelAutomationPeer(DataControl);

        protected virtual void ResetDataPanelChildrenForce() => dataPanelPeer?.ResetChildrenCoreForce();

        protected override List<AutomationPeer> GetChildrenCore()
        {
            if (dataPanelPeer == null) dataPanelPeer = CreateDataPanelPeer();
            return new List<AutomationPeer> { dataPanelPeer };
        }
    }

    public class DataPanelAutomationPeer : FrameworkElementAutomationPeer
    {
        public DataPanelAutomationPeer(DataControlBase dataControl) : base(dataControl) { DataControl = dataControl; }

        public DataControlBase DataControl { get; }
        public GridControl GridControl => DataControl as GridControl;

        public void ResetChildrenCoreForce() => ResetChildrenCache();

        protected override List<AutomationPeer> GetChildrenCore() =>
            Enumerable.Range(0, DataControl.VisibleRowCount).Select(i => (AutomationPeer)new GridRowAutomationPeer(i, DataControl)).ToList();

        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.DataGrid;
    }

    public class GridRowAutomationPeer : DataPanelAutomationPeer
    {
        public GridRowAutomationPeer(int rowHandle, DataControlBase dataControl) : base(dataControl) { RowHandle = rowHandle; }

        public int RowHandle { get; }

        protected virtual GridCellAutomationPeer GetCellPeer(int columnIndex, bool force = false) => new GridCellAutomationPeer(RowHandle, columnIndex, DataControl);

        protected override List<AutomationPeer> GetChildrenCore() =>
            Enumerable.Range(0, GridControl?.Columns.Count ?? 0).Select(i => (AutomationPeer)GetCellPeer(i)).ToList();

        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.DataItem;
    }

    public class GridCellAutomationPeer : DataPanelAutomationPeer
    {
        public GridCellAutomationPeer(int rowHandle, int columnIndex, DataControlBase dataControl) : base(dataControl) { RowHandle = rowHandle; ColumnIndex = columnIndex; }

        public int RowHandle { get; }
        public int ColumnIndex { get; }
        public ColumnBase Column => GridControl?.Columns[ColumnIndex];
        public string Value => System.Convert.ToString(DataControl.GetCellValue(RowHandle, Column));
        public bool IsReadOnly => Column?.ReadOnly ?? true;

        protected override List<AutomationPeer> GetChildrenCore() => null;
        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.Custom;
        protected override string GetNameCore() => Value;
    }
}
