/*
 * Helpers that read Description attributes from enum members, either for one value or as value and
 * description pairs for a whole enum type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using OPD = Pelralix.TradeTiger.Global.OrderedPair<object, string>;

namespace Pelralix.TradeTiger.Global
{
    public static class EnumUtility
    {
        /// <summary>
        /// The text a member's Description attribute gives, or its name where it has none.
        /// </summary>
        public static string GetValue(Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return attribute != null ? attribute.Description : value.ToString();
        }

        public static object[] GetValuesAndDescriptions(Type enumType)
        {
            // Every member of the type must carry a DescriptionAttribute, because First throws
            // when one has none. Each pair holds the boxed enum value and its text.
            return enumType.GetEnumValues().Cast<object>().Select(e => new OPD(e, e.GetType()
              .GetMember(e.ToString())[0].GetCustomAttributes(true).OfType<DescriptionAttribute>().First().Description)).ToArray();
        }
    }
}
