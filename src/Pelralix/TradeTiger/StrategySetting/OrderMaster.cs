/*
 * Serializable holder for one public dictionary mapping int keys to OrderDetails records.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategySetting
{
    [Serializable]
    public class OrderMaster
    {
        public Dictionary<int, OrderDetails> dicOrderMaster = new Dictionary<int, OrderDetails>();
        public OrderMaster() { }
    }
}
