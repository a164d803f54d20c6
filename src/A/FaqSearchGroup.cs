/*
 * A search group that starts with one FaqSearchCategory and, in B, passes the input to C of every
 * UDPB from QMPB.A(this) with showAll false, then raises one PropertyChanged after all of them
 * have run.
 */
using System.ComponentModel;
using Tools = Pelralix.TradeTiger.Tools;

namespace A
{
    internal class FaqSearchGroup : SDPB, INotifyPropertyChanged
    {
        public FaqSearchGroup(string header) : base(header)
        {
            QPQB.A(QMPB.A(this), new FaqSearchCategory());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                CMPB.A(PropertyChanged, this, DMPB.A(propertyName));
            }
        }

        internal override void B(Tools.SmartSearchInput input)
        {
            foreach (UDPB udpb in QMPB.A(this))
            {
                udpb.C(input, false);
            }
            OnPropertyChanged(AJPB.A(461));
        }
    }
}
