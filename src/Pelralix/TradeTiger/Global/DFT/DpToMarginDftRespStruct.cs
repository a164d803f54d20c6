/*
 * Carries a single text Message in a response; the property stores whatever it is given, including
 * null.
 */
#region Using

using System.Xml.Serialization;

#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class DpToMarginDftRespStruct
    {
        #region Data Member

        private string _Message;

        #endregion

        #region Accessors and Mutators
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        #endregion
    }
}
