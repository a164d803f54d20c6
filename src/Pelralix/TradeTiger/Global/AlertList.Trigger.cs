using System;

namespace Pelralix.TradeTiger.Global
{
    public partial class AlertList
    {
        /// <summary>Whether the alert watches the scrip: its token (a chart's key) opens with the exchange and the scrip code.</summary>
        public bool IsOfScrip(string exchange, string scripCode)
        {
            string[] key = (Token ?? string.Empty).Split('$');
            return key.Length > 1 && key[0] == exchange && key[1] == scripCode;
        }

        /// <summary>
        /// Whether a last traded price of the alert's scrip meets its condition on its level (the trigger value it was
        /// saved with): at or below it for PriceBelow, within AlertTriggerValue of it either side for PriceinTools, at or
        /// above it otherwise. An alert that fired does not again.
        /// </summary>
        public bool IsHitBy(float ltp)
        {
            if (TriggerTime.HasValue || ltp <= 0)
                return false;
            decimal price = (decimal)ltp;
            switch ((Constants.ToolsCondition)ToolConditionValue)
            {
                case Constants.ToolsCondition.PriceBelow:
                    return price <= TriggerValue;
                case Constants.ToolsCondition.PriceinTools:
                    return Math.Abs(price - TriggerValue) <= AlertTriggerValue;
                default:
                    return price >= TriggerValue;
            }
        }

        /// <summary>The alert fires at the price and time: it takes them as its trigger price and time.</summary>
        public void Fire(float ltp, DateTime time)
        {
            TriggerTime = time;
            TriggeredPrice = Math.Round((decimal)ltp, 2);
            IsTriggered = AlertTriggered = true;
        }
    }
}
