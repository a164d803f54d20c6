using DevExpress.XtraEditors;
using System;

namespace Pelralix.TradeTiger.Order
{
	/// <summary>
	/// A class dealing with my spin edit
	/// </summary>
    public class MySpinEdit : SpinEdit
    {
        /// <summary>
        /// This override only calls the base class, so focus behaves exactly like SpinEdit.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }
    }
}
