/*
 * Serializable data holder for a feature's id and name plus the id of its section; the properties
 * just read and write their fields without validation.
 */
namespace Pelralix.TradeTiger.CMSRepository
{
    [System.Serializable]
    public class Feature
    {
        #region Core Component

        private int _iFeatureId;

        public int FeatureId
        {
            get { return _iFeatureId; }
            set { _iFeatureId = value; }
        }

        private string _strFeatureName;

        public string FeatureName
        {
            get { return _strFeatureName; }
            set { _strFeatureName = value; }
        }

        private int _iSectionId;

        /// <summary>
        /// Matches Section.SectionId; nothing here checks that such a section exists.
        /// </summary>
        public int SectionId
        {
            get { return _iSectionId; }
            set { _iSectionId = value; }
        }

        #endregion
    }
}
