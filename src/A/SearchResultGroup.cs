/*
 * Exposes a read-only Header taken from a static value and an IsMoreTextVisible property whose
 * setter only stores the value.
 */
using System.Windows;

namespace A
{
    class SearchResultGroup : UDPB
    {
        public string Header
        {
            get
            {
                return XDPB.E;
            }
        }
        private Visibility isMoreTextVisible;
        public SearchResultGroup()
        {
        }

        public Visibility IsMoreTextVisible
        {
            get { return isMoreTextVisible; }
            set { isMoreTextVisible = value; }
        }
    }
}
