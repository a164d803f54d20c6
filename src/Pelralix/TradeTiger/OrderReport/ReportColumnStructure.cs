/*
 * Holds the settings for one report column as plain read/write properties with no validation. The
 * column-building methods create one instance per column and assign its properties one by one.
 */
namespace Pelralix.TradeTiger.OrderReport
{
	public class ReportColumnStructure
	{
		/// <summary>
		/// Any field that is never assigned keeps its language default: null for the strings, false
		/// for the flags and 0 for the index.
		/// </summary>
		private string _columnName;
		private string _alignment;
		private string _dataType;
		private string _displayName;
		private bool _isVisible;
		private bool _isSummary;
		private int _visibleIndex;

		#region ReportColumn Constructor

		/// <summary>
		/// Every field is left at its default, so callers must set the properties they need after
		/// construction.
		/// </summary>
		public ReportColumnStructure()
		{
		}
		#endregion

		#region Public Properties

		public string COLUMNNAME
		{
			get
			{
				return _columnName;
			}
			set
			{
				_columnName = value;
			}
		}
		public string ALIGNMENT
		{
			get
			{
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}
		public string DATATYPE
		{
			get
			{
				return _dataType;
			}
			set
			{
				_dataType = value;
			}
		}
		public string DISPLAYNAME
		{
			get
			{
				return _displayName;
			}
			set
			{
				_displayName = value;
			}
		}
		
		public bool ISVISIBLE
		{
			get
			{
				return _isVisible;
			}
			set
			{
				_isVisible = value;
			}
		}
		public bool ISSUMMARY
		{
			get
			{
				return _isSummary;
			}
			set
			{
				_isSummary = value;
			}
		}
		public int VISIBLEINDEX
		{
			get
			{
				return _visibleIndex;
			}
			set
			{
				_visibleIndex = value;
			}
		}
		#endregion
	}
}
