/*
 * Holds one navigation entry's selection flag and index and raises PropertyChanged only when a
 * value really changes, so a bound view redraws just the entries whose state moved.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.Tools
{
    public class ImageNavigation : INotifyPropertyChanged
    {
        private bool _IsSelected;
        private int _CurrIndex;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sends PropertyChanged with the given name to any subscribers; when nobody has subscribed
        /// the event is null and the call does nothing.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }
        public ImageNavigation()
        {

        }
        /// <summary>
        /// Property to if selected set true else false
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Assigning the value it already holds raises no event, so repeated selection of
                // the same entry causes no extra refresh.
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }

            }
        }
        /// <summary>
        /// Property to track the current index
        /// </summary>
        public int CurrIndex
        {
            get { return _CurrIndex; }
            set
            {
                if (_CurrIndex != value)
                {
                    _CurrIndex = value;
                    this.OnPropertyChanged("CurrIndex");
                }

            }
        }
    }
}
