using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace Pelralix.TradeTiger.Global
{    
    /// <summary>
    /// The change event is marked field-not-serialized, so subscribers are not written out with the
    /// entry.
    /// </summary>
    [Serializable]
    public class ToolMenus : INotifyPropertyChanged
    {
        /// <summary>
        /// The toolbar item is a live control and is left out of serialization, so after
        /// deserialization it is null and has to be reassigned.
        /// </summary>
        [NonSerialized]
        private ToolStripItem tsItem;

        private bool isVisible;

        private int visibleIndex;
        
        private int actualIndex;
        
        private string menuHeader;

        public ToolMenus()
        {
            // -1 is the starting visible index for a new entry, set here because the field would
            // otherwise default to 0.
            this.visibleIndex = -1;
        }

        /// <summary>
        /// Gets or sets ToolMenu
        /// </summary>
        public ToolStripItem ToolMenu
        {
            get
            {
                return this.tsItem;
            }

            set
            {
                this.tsItem = value;
                // Every setter raises the change event, even when the new value equals the old
                // one.
                this.NotifyPropertyChanged("ToolMenu");
            }
        }

        /// <summary>
        /// Gets or sets IsVisible
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
                this.NotifyPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets or sets VisibleIndex
        /// </summary>
        public int VisibleIndex
        {
            get
            {
                return this.visibleIndex;
            }

            set
            {
                this.visibleIndex = value;
                this.NotifyPropertyChanged("VisibleIndex");
            }
        }

        /// <summary>
        /// Gets or sets ActualIndex
        /// </summary>
        public int ActualIndex
        {
            get
            {
                return this.actualIndex;
            }

            set
            {
                this.actualIndex = value;
                this.NotifyPropertyChanged("ActualIndex");
            }
        }

        /// <summary>
        /// Gets or sets MenuHeader
        /// </summary>
        public string MenuHeader
        {
            get
            {
                return this.menuHeader;
            }

            set
            {
                this.menuHeader = value;
                this.NotifyPropertyChanged("MenuHeader");
            }
        }

        /// <summary>
        /// Chart tool group, tool name, id and image that a chart template copies from the shared
        /// tool menu list.
        /// </summary>
        public string Group { get; set; }

        public string Tool { get; set; }

        public string ToolID { get; set; }

        public string ToolImageURL { get; set; }

        /// <summary>
        /// Occurs when value is changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// update properties for any change occur
        /// </summary>
        /// <param name="propertyName">value</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged == null)
            {
                return;
            }

            // The handler is copied to a local before it is invoked, so the call uses one fixed
            // set of subscribers even if the event changes after the null check.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            object sender = this;
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
            propertyChanged(sender, e);
        }
    }
}
