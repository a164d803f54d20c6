/*
 * Holds the display settings of one level: visibility, percentage, GDI+ colour, dash style and
 * line thickness. Every setter raises PropertyChanged with its property's name, so WPF bindings
 * and other listeners see each edit, including one that writes a value equal to the old one.
 * PFLevel edits this object through its data context, and the converters turn its colour and dash
 * style into WPF values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.GraphSettings
{
    public class PFLevelData : INotifyPropertyChanged
    {
        #region Private Variables

        bool _isPFLevelvisible;
        float _pFLevelpercenatage;
        Color _pFLevelColor;
        DashStyle _pFLevlDashStyle;
        float _pFLevlThickness;
        #endregion
        #region Public properties

        public PFLevelData()
        {
        }
        /// <summary>
        /// Assigns through the properties, so each assignment raises PropertyChanged. No listener
        /// can be attached yet, so nothing is notified.
        /// </summary>
        public PFLevelData(bool isPFLevelVisible, float pFLevelPercentage, Color pFLevelColor, DashStyle PFLevlDashStyle, float PFLevlThickness)
        {
            try
            {
                this.IsPFLevelVisible = isPFLevelVisible;
                this.PFLevelPercentage = pFLevelPercentage;
                this.PFLevelColor = pFLevelColor;
                this.PFLevlDashStyle = PFLevlDashStyle;
                this.PFLevlThickness = PFLevlThickness;
            }
            catch (Exception _ex)
            {
                GeneralEvents._OnErrorOcuured(GeneralEvents.Reference, this, _ex.ToString());
            }
        }
        public bool IsPFLevelVisible
        {
            get { return _isPFLevelvisible; }
            set
            {
                _isPFLevelvisible = value;
                // Each name string must match its property name exactly; otherwise bindings on
                // that property never refresh after a change.
                OnPropertyChanged("IsPFLevelVisible");
            }
        }
        public float PFLevelPercentage
        {
            get { return _pFLevelpercenatage; }
            set
            {
                _pFLevelpercenatage = value;
                OnPropertyChanged("PFLevelPercentage");
            }
        }
        public Color PFLevelColor
        {
            get { return _pFLevelColor; }
            set
            {
                _pFLevelColor = value;
                OnPropertyChanged("PFLevelColor");
            }
        }
        public DashStyle PFLevlDashStyle
        {
            get { return _pFLevlDashStyle; }
            set
            {
                _pFLevlDashStyle = value;
                OnPropertyChanged("PFLevlDashStyle");
            }
        }
        public float PFLevlThickness
        {
            get { return _pFLevlThickness; }
            set
            {
                _pFLevlThickness = value;
                OnPropertyChanged("PFLevlThickness");
            }
        }
        #endregion
        #region INotifyPropertyChanged Members
        /// <summary>
        /// Keeps the attached listeners out of any serialized form of the object, so serializing a
        /// level does not also try to serialize its subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {

            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
