namespace Pelralix.TradeTiger.Global.UserActivity
{
    using System.Collections.Generic;

    using System.Collections.Generic;
    using System.Runtime.Serialization;


    using System.Drawing.Drawing2D;

    /// <summary>
    /// The uat graphical view.
    /// </summary>
    [DataContractAttribute]
    public class UATGraphicalView : UAT.UATHeader
    {
        /// <summary>
        /// The list of ex sc.
        /// </summary>
        public List<string> ListOfExSc;

        /// <summary>
        /// Initializes a new instance of the <see cref="UATGraphicalView"/> class.
        /// </summary>
        public UATGraphicalView()
            : base()
        {
            // This code identifies the record type to consumers, so it must not collide with the
            // codes used by sibling records.
            this.TranCode = 10854;
        }

       
    }
}
