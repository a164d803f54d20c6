/*
 * Returns the text of an enum value's Description attribute, or the value's name when the member
 * has no such attribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Pelralix.TradeTiger.Global
{
    public static class EnumExtensions
    {
        public static string GetDescriptionN(this Enum element)
        {
            // A flags combination or an undefined number has no single member name, so no member
            // is found and the ToString text, such as "A, B" or "5", is returned.
            MemberInfo[] members = element.GetType().GetMember(element.ToString());
            if (members != null && members.Length != 0)
            {
                object[] attributes = members[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes != null && attributes.Length != 0)
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }
            return element.ToString();
        }
    }
}
