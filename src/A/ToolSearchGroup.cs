/*
 * A search group that starts with one PGPB and, in B, passes the input to C of every UDPB from
 * QMPB.A(this) with showAll false, then raises one PropertyChanged after all of them have run.
 */
using System.ComponentModel;
using Tools = Pelralix.TradeTiger.Tools;

namespace A
{
    internal class ToolSearchGroup : SDPB, INotifyPropertyChanged
    {
        public ToolSearchGroup(string header) : base(header)
        {
            QPQB.A(QMPB.A(this), new PGPB());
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
