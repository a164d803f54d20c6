/*
 * Provides one shared instance that passes a request to mark a research call as acted on to every
 * handler subscribed to OnMarkCallAsActed.
 */
namespace Pelralix.TradeTiger.Global
{
    public class ResearchMasterUtility
    {
        #region Private Members
        private ResearchMasterUtility()
        {

        }

        /// <summary>
        /// Created during the type's static initialisation; the private constructor keeps this the
        /// only instance.
        /// </summary>
        private static ResearchMasterUtility m_Instance = new ResearchMasterUtility();
        #endregion

        /// <summary>
        /// Public static instance
        /// </summary>
        public static ResearchMasterUtility Reference
        {
            get
            {
                return m_Instance;
            }
        }

        public delegate void OnMarkCallAsActedHandler(string researchID, bool isMasterID);

        public event OnMarkCallAsActedHandler OnMarkCallAsActed;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise the handlers run synchronously on
        /// the caller's thread, in the order they were subscribed.
        /// </summary>
        public void MarkResearchCallAsActed(string researchID, bool isMasterID)
        {
            if (OnMarkCallAsActed != null)
            {
                OnMarkCallAsActed(researchID, isMasterID);
            }
        }
    }
}
