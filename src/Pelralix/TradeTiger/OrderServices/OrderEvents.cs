/*
 * Subscribers get each generated order with a validity flag and an error message through a static
 * event. They are called on the raising thread, and nothing happens when no one is subscribed.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Timers;

namespace Pelralix.TradeTiger.OrderServices
{
    public class OrderEvents
    {
        public static event Action<IOrder, bool, string> OnOrderActionHandler;

        public static void RaiseOnOrderGeneration(IOrder iOrder, bool isValid, string errorMsg)
        {
            if (OnOrderActionHandler != null)
            {
                OnOrderActionHandler(iOrder, isValid, errorMsg);
            }
        }
    }
}
