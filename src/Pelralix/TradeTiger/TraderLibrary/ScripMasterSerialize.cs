/*
 * Packs scrip master data, with its local and server version numbers and exchange, into one object
 * marked for runtime serialization.
 */
using System;

namespace Pelralix.TradeTiger.TraderLibrary
{
    [Serializable]
    public partial class ScripMasterSerialize
    {
        public long LocalVersion;
        public long ServerVersion;
        public object DicMasterColleciton;
        public object DicIndexMasterColl;
        public object DicListIndexgroup;
        /// <summary>
        /// Serialized like the public fields despite being private.
        /// </summary>
        private string ttVersion;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string Exchange = string.Empty;
        public ScripMasterSerialize()
        {
        }

        public ScripMasterSerialize(object dicMasterColleciton)
        {
            DicMasterColleciton = dicMasterColleciton;
        }

        public string TTVersion
        {
            get { return ttVersion; }
            set { ttVersion = value; }
        }
    }
}
