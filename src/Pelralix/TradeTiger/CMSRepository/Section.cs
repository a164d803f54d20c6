/*
 * Serializable data holder for a section's id and name, the parent that Feature.SectionId points
 * to.
 */
namespace Pelralix.TradeTiger.CMSRepository
{
    [System.Serializable]
    public class Section
    {
        #region Members

        private int _iSectionId;
        private string _strSectionName;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the id at 0 and the name null until the properties are set.
        /// </summary>
        public Section()
        {
        }

        #endregion

        #region Properties

        public int SectionId
        {
            get { return _iSectionId; }
            set { _iSectionId = value; }
        }

        public string SectionName
        {
            get { return _strSectionName; }
            set { _strSectionName = value; }
        }

        #endregion
    }
}
