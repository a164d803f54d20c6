/*
 * Holds one crosshair readout row: a field label, its value text and a foreground brush. Each
 * setter except ActualKey raises PropertyChanged, so bound WPF views refresh when it changes.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Pelralix.TradeTiger.WpfChart
{
    public class CrossHairData : INotifyPropertyChanged
    {
        string field, value;
        Brush foreColor;

        public string Field { get { return field; } set { field = value; OnPropertyChanged("Field"); } }
        public string Value { get { return value; } set { this.value = value; OnPropertyChanged("Value"); } }
        /// <summary>
        /// Hidden from property grids by Browsable(false), like ForeColor, and it raises no change
        /// notification.
        /// </summary>
        [Browsable(false)]
        public string ActualKey { get; set; }
         [Browsable(false)]
        public Brush ForeColor { get { return foreColor; } set { foreColor = value; OnPropertyChanged("ForeColor"); } }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the event is null, so nothing is raised.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
     }
}
