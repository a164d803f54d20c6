/*
 * Abstract base with a readonly Name set once in the constructor. Items stays null until assigned.
 */
namespace A
{
    using System.Collections.Generic;

    internal abstract class SearchSourceBase
    {
        public readonly string Name;
        public List<AEPB> Items;

        public SearchSourceBase(string name)
        {
            this.Name = name;
        }
    }
}
