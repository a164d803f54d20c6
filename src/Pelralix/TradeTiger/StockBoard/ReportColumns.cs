/*
 * Defines a column description (name, header, alignment, data type, visible index and an IsActual
 * flag) and a ReportColumns class whose only member is a lazily created shared instance. The
 * description has no validation: VisibleIndex can be any int and the strings may be null.
 */
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.StockBoard
{
    public class ReportColumnStructure
    {
        string columnName;
        bool isActual;
        string headerName;
        string alignment;
        string dataType;
        int visibleIndex;

        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public bool IsActual
        {
            get { return isActual; }
            set { isActual = value; }
        }

        public string HeaderName
        {
            get { return headerName; }
            set { headerName = value; }
        }

        public string Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value; }
        }
    }

    public class ReportColumns
    {
        static volatile ReportColumns reportColumns;

        public static ReportColumns Reference
        {
            get
            {
                // The first read creates the instance and stores it; later reads return the stored
                // one. volatile makes the stored reference visible to reads on other threads.
                if (reportColumns == null)
                {
                    ReportColumns stockView = new ReportColumns();
                    reportColumns = stockView;
                }
                return reportColumns;
            }
        }
    }
}
