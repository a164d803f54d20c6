/*
 * Describes one market-watch grid column: its field, caption, width, position and visibility. Only
 * IsVisible and VisibleIndex raise PropertyChanged, so bindings refresh on changes to those two
 * alone. The aliases Header, ColumnHeaders and Visible read and write Caption and IsVisible.
 */
using System;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    [Serializable()]
    public class MktWatchColumn : INotifyPropertyChanged
    {
        private bool isVisible = false;
        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; this.NotifyPropertyChanged("IsVisible"); }
        }
        public string ColumnName { get; set; }
        private int visibleIndex;
        public int VisibleIndex
        {
            get { return this.visibleIndex; }
            set { this.visibleIndex = value; this.NotifyPropertyChanged("VisibleIndex"); }
        }
        public string FieldName { get; set; }
        public int Index { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Header and ColumnHeaders set Caption directly and raise no change notice.
        /// </summary>
        public string Header { get { return Caption; } set { Caption = value; } }
        public string ColumnHeaders { get { return Caption; } set { Caption = value; } }
        /// <summary>
        /// Setting Visible goes through IsVisible, so the notice it raises names "IsVisible", not
        /// "Visible".
        /// </summary>
        public bool Visible { get { return IsVisible; } set { IsVisible = value; } }
        public string MWFields { get; set; }
        public int Width { get; set; }
        public bool IsBlankColumn { get; set; }
        public bool IsToAdd { get; set; }
        /// <summary>
        /// Whether the column shows in the market-watch window itself.
        /// </summary>
        public bool Window { get; set; }
        /// <summary>
        /// The event's backing field is excluded from serialization, so subscribers are not
        /// serialized with the column, and a deserialized column starts with no handlers.
        /// </summary>
        [field:NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
