using System;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class IgniteUtility
    {
        public delegate Pelralix.TradeTiger.Global.PlanWindow OnPopUpCreatPlanHandler(Pelralix.TradeTiger.Global.Exchange exchange, string tradStyle);
        [NonSerialized]
        private OnPopUpCreatPlanHandler popUpCreatPlanHandler;

        public event OnPopUpCreatPlanHandler OnPopUpCreatPlan
        {
            add
            {
                OnPopUpCreatPlanHandler temp = popUpCreatPlanHandler;
                OnPopUpCreatPlanHandler newEventHandler;
                do
                {
                    newEventHandler = temp;
                    OnPopUpCreatPlanHandler temp2 = (OnPopUpCreatPlanHandler)Delegate.Combine(newEventHandler, value);
                    temp = System.Threading.Interlocked.CompareExchange(ref popUpCreatPlanHandler, temp2, newEventHandler);
                }
                while (temp != newEventHandler);
            }
            remove
            {
                OnPopUpCreatPlanHandler temp = popUpCreatPlanHandler;
                OnPopUpCreatPlanHandler newEventHandler;
                do
                {
                    newEventHandler = temp;
                    OnPopUpCreatPlanHandler temp2 = (OnPopUpCreatPlanHandler)Delegate.Remove(newEventHandler, value);
                    temp = System.Threading.Interlocked.CompareExchange(ref popUpCreatPlanHandler, temp2, newEventHandler);
                }
                while (temp != newEventHandler);
            }
        }
    }
}
