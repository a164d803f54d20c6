/*
 * Holds a graph key string and two integer counts as plain mutable values, and nothing here checks
 * or links them.
 */
namespace Pelralix.TradeTiger.Tools.Excelhelper
{
    internal class XLU
    {
        private string _graphKey;
        private int _dataCount;
        private int _expressionCount;

        #region constructor
        /// <summary>
        /// Sets nothing, so GraphKey starts null and both counts start at zero until they are
        /// assigned.
        /// </summary>
        public XLU()
        { }
        #endregion 

        #region properties
        public string GraphKey
        {
            get { return _graphKey; }
            set { _graphKey = value; }
        }

        public int DataCount
        {
            get { return _dataCount; }
            set { _dataCount = value; }
        }

        public int ExpressionCount
        {
            get { return _expressionCount; }
            set { _expressionCount = value; }
        }
        #endregion properties
    }
}
