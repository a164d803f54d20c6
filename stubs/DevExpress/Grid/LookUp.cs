// Part of a plain stand-in for DevExpress WPF 18.1: the look-up editor whose popup is a grid; the grid holds the same items.
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    public class LookUpEdit : LookUpEditBase
    {
        readonly GridControl grid = new GridControl();

        public LookUpEdit() { grid.View = new TableView(); }

        public bool AutoPopulateColumns { get => grid.AutoPopulateColumns; set => grid.AutoPopulateColumns = value; }

        public GridControl GetGridControl()
        {
            grid.ItemsSource = ItemsSource;
            return grid;
        }
    }
}
