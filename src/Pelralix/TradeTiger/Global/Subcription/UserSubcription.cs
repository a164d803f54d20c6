/*
 * Holds one module's subscription dates and reports expiry by comparing calendar dates with the
 * exchange clock.
 */
namespace Pelralix.TradeTiger.Global.Subcription
{
    #region References

    using System;
    using System.Windows;

    using Pelralix.TradeTiger.Global;

    using TradeTiger.Global;

    using Button = System.Windows.Controls.Button;
    using MessageBox = System.Windows.MessageBox;

    #endregion


    public class UserSubcription
    {
        #region Private Fields

        private ModuleID moduleID;

        private DateTime subcriptiondate;

        private DateTime expirationDate;
        
        #endregion

        #region Public Fields

        /// <summary>
        /// Times of day are ignored, so a subscription expiring on day D still counts as active for
        /// all of day D and as expired from the next exchange day.
        /// </summary>
        public bool IsExpired { get { return expirationDate.Date < Constants.ExchangeTime.Date; } }

        /// <summary>
        /// Gets or sets ModuleID.
        /// </summary>
        public ModuleID ModuleID
        {
            get
            {
                return this.moduleID;
            }
            set
            {
                this.moduleID = value;
            }
        }

        /// <summary>
        /// Gets or sets SubcriptionDate.
        /// </summary>
        public DateTime SubcriptionDate
        {
            get
            {
                return this.subcriptiondate;
            }
            set
            {
                this.subcriptiondate = value;
            }
        }

        /// <summary>
        /// Gets or sets ExpirationDate.
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                return this.expirationDate;
            }
            set
            {
                this.expirationDate = value;
            }
        }


        #endregion
    }
}
