using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Pelralix.TradeTiger.Order
{
    public class PreOrdersWindow : ElementHost
    {
        /// <summary>
        /// Null is cast to string to pick the string constructor; that constructor does not apply a
        /// theme or set a DataContext.
        /// </summary>
        public PreOrders preOrders = new PreOrders((string)null);

        /// <summary>
        /// Constructor of Control
        /// </summary>
        public PreOrdersWindow()
        {
            this.Child = preOrders;
            this.Dock = DockStyle.Fill;
            // Caps the hosted pop-up at 480 by 185 pixels while it fills its parent.
            this.MaximumSize = new System.Drawing.Size(480, 185);
        }

        /// <summary>
        /// Method - SetData
        /// </summary>
        public void SetData()
        {
            // Clearing first keeps repeated calls from adding duplicate rows.
            ClearData();

            foreach (var oOrderInfo in OrderLib.GetPreOrders())
            {
                preOrders.SetData(oOrderInfo);
            }
        }

        /// <summary>
        /// Method - ClearData
        /// </summary>
        public void ClearData()
        {
            preOrders.ClearData();
        }

        /// <summary>
        /// Method - ApplyTheme
        /// </summary>
        /// <param name="resourceDictionary"></param>
        public void ApplyTheme(System.Windows.ResourceDictionary resourceDictionary)
        {
            preOrders.ApplyTheme(resourceDictionary);
        }

        /// <summary>
        /// Method - GetSelectedOrderInfo
        /// </summary>
        public OrderInfo GetSelectedOrderInfo()
        {
            return preOrders.GetSelectedOrderInfo();
        }

        /// <summary>
        /// Method - ProcessCmdKey
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // Escape is handled here at the Windows Forms level, and other keys are offered to the
            // global handler before normal processing.
            if (keyData == System.Windows.Forms.Keys.Escape)
            {
                GeneralEvents.Reference.InvokeClosePopup(this, "PreOrders", false);
                return true;
            }
            else if (GeneralEvents.Reference.InvokeCheckKeyDown(this, keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
