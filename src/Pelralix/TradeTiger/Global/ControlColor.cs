/*
 * Holds a control name and its background brush in a serializable form, raising change
 * notification when the brush is set.
 */
using System.ComponentModel;
using System.Windows.Media;
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class ControlColor : INotifyPropertyChanged
    {
        /// <summary>
        /// The brush is kept as its ToString text so the object can serialize. The BackColor getter
        /// parses that text back with ColorConverter, returning a new SolidColorBrush on every
        /// read.
        /// </summary>
        private string backColor;

        [NonSerialized]
        private TypeConverter converter;
        
        public ControlColor()
        {
        }
        public string ControlName { get; set; }

        public Brush BackColor
        {
            set
            {
                backColor = value.ToString();
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackColor"));
                }
            }
            get
            {
                converter = new ColorConverter();
                return new SolidColorBrush((Color) converter.ConvertFrom(backColor));
            }
        }

        #region INotifyPropertyChanged Members ************************
        /// <summary>
        /// Subscribers are excluded from serialization.
        /// </summary>
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
