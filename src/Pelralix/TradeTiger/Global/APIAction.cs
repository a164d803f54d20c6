/*
 * Declares APIAction, whose members take implicit values 0, 1 and 2 in order.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger;






using System.Collections.Concurrent;

                

namespace Pelralix.TradeTiger.Global
{
    public enum APIAction
    {
        CKYCKRA,
        ITR_Summary, PanDetailsCkycKRA
    }
}
