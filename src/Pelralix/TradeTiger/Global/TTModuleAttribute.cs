/*
 * Attribute for fields, carrying a module level and a description.
 */
using System;


namespace Pelralix.TradeTiger.Global
{
    [AttributeUsage(AttributeTargets.Field)]

    public class TTModuleAttribute : Attribute
    {
        public ModuleLevel Level { get; set; }
        public string Description { get; set; }

    }
}
