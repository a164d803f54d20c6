/*
 * Shows a list of SquareOffQty rows, using itself as DataContext, and reports the user's choice
 * through events. AddSquareOff replaces the contents of the list in place, so LstSquareOff keeps
 * returning the same instance. The Yes button raises OnSquareOff with the active rows, and No
 * raises OnCancelSquareOff.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.Order
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class SquareOffMaxTrade : UserControl
    {
        private List<SquareOffQty> _lst = new List<SquareOffQty>();

        public delegate void SquareOffHandler(IEnumerable<SquareOffQty> selectSquareOff);
        public event SquareOffHandler OnSquareOff;

        public delegate void CancelSquareOffHandler();
        public event CancelSquareOffHandler OnCancelSquareOff;

        public List<SquareOffQty> LstSquareOff
        {
            get
            {
                return _lst;
            }
        }

        public SquareOffMaxTrade()
        {
            InitializeComponent();
            DataContext = this;
        }

        public void AddSquareOff(List<SquareOffQty> lst)
        {
            _lst.Clear();
            _lst.AddRange(lst);
        }

        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            // The Where sequence is lazy, so handlers see IsActive values as they are when they
            // enumerate it, not as they were at click time.
            this.OnSquareOff?.Invoke(this._lst.Where(x => x.IsActive));
        }

        private void BtnNo_Click(object sender, RoutedEventArgs e)
        {
            this.OnCancelSquareOff?.Invoke();
        }
    }
}
#pragma warning restore 1591
