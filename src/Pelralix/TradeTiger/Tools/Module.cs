using System;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// This a template class
    /// for define the module tag 
    /// </summary>
    [Serializable]
    public class Module
    {
        #region properties
        /// <summary>
        /// Plain serializable record with no change notification. Flags start false and ImageCount
        /// starts at 0 until they are set.
        /// </summary>
        public Module()
        { }
        /// <summary>
        /// Property For Module Header Name
        /// </summary>
        public string ModuleHeader { get; set; }
        /// <summary>
        /// Property for if User click "Remind Later" set true else false
        /// </summary>
        public bool IsRemindLater { get; set; }
        /// <summary>
        /// Property For Indicate that this module all set of images shows perticular time
        /// </summary>
        public bool IsDisplayForCurrSession { get; set; }
        /// <summary>
        /// Property For Indicate that the first time of login
        /// </summary>
        public bool IsDisplayAfterLogin { get; set; }
        /// <summary>
        /// Property for declare Total Number of Images Inside   perticular module
        /// </summary>
        public int ImageCount { get; set; }
        #endregion
    }
}
