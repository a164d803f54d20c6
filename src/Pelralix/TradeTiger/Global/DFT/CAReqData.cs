using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for structure containing the value for the exchange and the version
    /// </summary>
    public class CAReqData
    {
        #region PRIVATE MEMBER VARIABLES

        /// <summary>
        /// Plain holder of one exchange code and version pair. CAChartDataDFTReqStruct creates two
        /// of these for each requested version.
        /// </summary>
        private Int16 _exhange;
        private Int32 _version;

        #endregion 

        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        public CAReqData()
        {
        }

        #endregion 

        #region PUBLIC INTERFACES

        /// <summary>
        /// get or set the value for the exchange
        /// </summary>
        public short Exchange
        {
            get
            {
                return _exhange;
            }
            set
            {
                _exhange = value;
            }
        }

        /// <summary>
        /// get or set the value for the version
        /// </summary>
        public Int32 Version
        {
            get
            {
                return _version;
            }
            // No range check is done here. The value is whatever Int32.Parse produced from the
            // caller's input.
            set
            {
                _version = value;
            }
        }

        #endregion 
    }
}
