/*
 * Holds one scrip's PE band: name and year type as properties, integer-keyed float values, and an
 * IsSaved flag that starts false.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public class DFTPEBand
    {
        private string _ScripName;
        public string ScripName
        {
            get { return _ScripName; }
            set { _ScripName = value; }
        }


        private string _YearType;
        public string YearType
        {
            get { return _YearType; }
            set { _YearType = value; }
        }

        /// <summary>
        /// Created empty with each instance, so callers can add values without first checking for
        /// null.
        /// </summary>
        public Dictionary<int, float> dicPEValues = new Dictionary<int, float>();
        public bool IsSaved;
    }
}
