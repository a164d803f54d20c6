/*
 * Holds a static map from Strategy to AbstStrategy, shared by all instances, and a per-instance
 * map from each token to its strategies.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class Context
    {
        public static Dictionary<Strategy, AbstStrategy> _strategies = new Dictionary<Strategy, AbstStrategy>();
        public Dictionary<int, List<AbstStrategy>> KtokenvStgy = new Dictionary<int, List<AbstStrategy>>();
    }
}
