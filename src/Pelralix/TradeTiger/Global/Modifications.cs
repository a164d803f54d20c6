using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// This class is used to capture the Modifications details that are made from time to time. We add these attributes just for tracking purpose.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = true)]
    public class Modifications : Attribute
    {
        #region Fields

        private readonly DateTime modifyDate;
        private readonly string comments;
        private readonly string version;

        #endregion

        #region Constructor

        /// <summary>
        /// This constructor is used to get the information from the attribute file
        /// </summary>
        /// <param name="modifyDate">Date Modified</param>
        /// <param name="changes">Comments</param>
        /// <param name="version">Version</param>
        public Modifications(string modifyDate, string changes, string version)
        {
            // Parsed with the current culture, so the date text must match that culture's format
            // or a FormatException is thrown; an empty string also throws.
            this.modifyDate = Convert.ToDateTime(modifyDate);
            this.comments = changes;
            this.version = version;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This property is used to get the Date Modified for the resource file.
        /// </summary>
        public DateTime DateModified
        {
            get { return modifyDate; }
        }

        /// <summary>
        /// This property is used to get the Comments for the resource file.
        /// </summary>
        public string Changes
        {
            get { return comments; }
        }

        /// <summary>
        /// This property is used to get the version number for the resource file.
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        #endregion
    }
}
