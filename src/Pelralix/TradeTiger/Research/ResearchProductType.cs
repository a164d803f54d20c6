/*
 * Holds a source name and a product type string together with a flag marking the product as
 * linear. Each property only reads or writes its backing field.
 */
namespace Pelralix.TradeTiger.Research
{
    public class ResearchProductType
    {
        private string _sourceName;
        public string SourceName
        {
            get
            {
                return _sourceName;
            }
            set
            {
                _sourceName = value;
            }
        }
        private string _pType;
        public string PType
        {
             get
             {
                return _pType;
            }
            set
            {
                _pType = value;
            }
        }

        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        private bool _isLinear = false;
        public bool IsLinear
        {
            get
            {
                return _isLinear;
            }
            set
            {
                _isLinear = value;
            }
        }

    }
}
