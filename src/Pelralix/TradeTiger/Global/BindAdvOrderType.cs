/*
 * Holds one AdvOrderType value behind the read-write AdvOrd property.
 */
namespace Pelralix.TradeTiger.Global
{
    public class BindAdvOrderType
    {
        AdvOrderType advOrd;

        public AdvOrderType AdvOrd
        {
            get { return advOrd; }
            set { advOrd = value; }
        }

    }
}
