/*
 * Describes one result column by internal name, caption, data type and display format. The
 * constructors differ in what they fill.
 */
using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class XColumn
    {
        #region Variables
        private string _caption;
        private string _name;
        private Type _dataType;
        private string _displayFormat;
        #endregion

        #region Constructor
        /// <summary>
        /// This leaves every member null, including DataType, unlike the other two constructors.
        /// </summary>
        public XColumn()
        {

        }

        /// <summary>
        /// The caption doubles as the name, and DataType defaults to object. For example,
        /// XColumn("LTP") has Name and Caption both "LTP" and no display format.
        /// </summary>
        public XColumn(string caption)
        {
            _caption = caption;
            _name = caption;
            _dataType = typeof(object);
        }

        /// <summary>
        /// Name and caption can differ here, and the format is stored as given, even null; DataType
        /// is still object until set.
        /// </summary>
        public XColumn(string name, string caption, string displayFormat)
        {
            _caption = caption;
            _name = name;
            _displayFormat = displayFormat;
            _dataType = typeof(object);
        }
        #endregion

        #region Properties
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public Type DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        public string DisplayFormat
        {
            get { return _displayFormat; }
            set { _displayFormat = value; }
        }
        #endregion
    }
}
