/*
 * Holds an image's display name and path and raises PropertyChanged when either changes, so bound
 * views can pick up a new name or path without the collection itself being replaced.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.Tools
{
    public class ModuleImage : INotifyPropertyChanged
    {
        #region properties
        /// <summary>
        /// properties for setting
        /// Images Details
        /// </summary>
        string _ImgName;
        string _ImgPath;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The argument must match the property's name exactly, because listeners look the property
        /// up by this string; both setters below pass their own name.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        /// <summary>
        /// Property For Image Name
        /// </summary>
        public string ImgName
        {
            get { return _ImgName; }
            set
            {
                if (_ImgName != value)
                {
                    _ImgName = value;
                    this.OnPropertyChanged("ImgName");
                }

            }
        }
        /// <summary>
        /// Property For Absolute Path of Each Image
        /// </summary>
        public string ImgPath
        {
            get { return _ImgPath; }
            set
            {
                // Strings compare by value here, so setting a path equal to the current one raises
                // no event.
                if (_ImgPath != value)
                {
                    _ImgPath = value;
                    this.OnPropertyChanged("ImgPath");
                }

            }
        }
    }
    #endregion
}
