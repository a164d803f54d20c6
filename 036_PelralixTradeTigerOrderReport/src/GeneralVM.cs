using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Base of the report view models: raises PropertyChanged for the property a setter names.
    /// </summary>
    public class GeneralVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
