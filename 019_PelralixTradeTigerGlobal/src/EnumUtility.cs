using System;
using System.ComponentModel;
using System.Linq;
using OPD = Pelralix.TradeTiger.Global.OrderedPair<object, string>;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Builds (value, description) pairs for every member of an enum, ready to bind to a list.
    /// </summary>
    public static class EnumUtility
    {
        public static object[] GetValuesAndDescriptions(Type enumType)
        {
            // First() throws unless every member has a DescriptionAttribute.
            return enumType.GetEnumValues().Cast<object>().Select(e => new OPD(e, e.GetType()
              .GetMember(e.ToString())[0].GetCustomAttributes(true).OfType<DescriptionAttribute>().First().Description)).ToArray();
        }
    }
}
