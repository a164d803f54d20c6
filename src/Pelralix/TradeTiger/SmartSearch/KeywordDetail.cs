/*
 * Immutable record of a search keyword: its name, its KeyWordType and whether it is an alias, all
 * fixed at construction in readonly fields.
 */
using System;

using A;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class KeywordDetail
    {
        public readonly string Name;
        public readonly KeyWordType Type;
        public readonly bool IsAlias;

        
        public KeywordDetail(string name, KeyWordType type, IModule owner, bool isAlias = false)
        {
            Name = name;
            Type = type;
            IsAlias = isAlias;
        }
    }
}
