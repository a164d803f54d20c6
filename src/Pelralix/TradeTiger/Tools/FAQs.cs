/*
 * An AEPB subtype that carries an integer ActionIndex and FAQ text, both plain read-write
 * properties with no checks.
 */
using A;

namespace Pelralix.TradeTiger.Tools
{
    public class FAQs: AEPB
    {
        private int _actionIndex;
        public int ActionIndex { get { return _actionIndex; } set { _actionIndex = value; } }

        private string _faq;
        public string FAQ { get { return _faq; } set { _faq = value; } }

        public FAQs()
        {

        }
    }
}
