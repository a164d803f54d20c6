/*
 * Converts between the members of one enum type and the text of their Description attributes
 * through the EnumConverter API. The constructor records the type and collects the descriptions
 * that GetStandardValues later offers. ConvertFrom maps strings to members and members to
 * descriptions, and ConvertTo maps members to descriptions. Every conversion reports its errors
 * through GeneralEvents instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

#nullable disable
namespace Pelralix.TradeTiger.Global;

public class EnumToDescriptionConverter : EnumConverter
{
	protected Type myVal;

	private List<string> descriptions;

	public EnumToDescriptionConverter(Type type)
		: base(type)
	{
		try
		{
			myVal = type;
			FieldInfo[] fields = type.GetFields();
			if (fields.Length != 0)
			{
				// Only fields that carry a Description attribute contribute, so members without
				// one never appear among the standard values.
				descriptions = new List<string>();
				for (int i = 0; i < fields.Length; i++)
				{
					DescriptionAttribute[] array = (DescriptionAttribute[])fields[i].GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);
					if (array.Length != 0)
					{
						descriptions.Add(array[0].Description);
					}
				}
			}
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.Fire(this, ex.ToString());
		}
	}

	public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
	{
		try
		{
			// A null value throws on GetType inside the try; the error is reported and the result
			// is null.
			if (value.GetType() == typeof(string))
			{
				return GetEnumValue(myVal, (string)value);
			}
			if (value is Enum)
			{
				return GetEnumDescription((Enum)value);
			}
			return base.ConvertFrom(context, culture, value);
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.Fire(this, ex.ToString());
		}
		return null;
	}

	public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
	{
		try
		{
			if (value != null && value.GetType() == myVal && destinationType == typeof(string))
			{
				return GetEnumDescription((Enum)value);
			}
			if (value != null && typeof(string) == value.GetType() && destinationType == typeof(string))
			{
				return value;
			}
			// Any other value or destination type is returned as given, without conversion.
			return value;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.Fire(this, ex.ToString());
		}
		return null;
	}

	public static string GetEnumDescription(Enum value)
	{
		try
		{
			DescriptionAttribute[] array = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);
			String value2;
			// A member without a Description falls back to its name. A value that matches no
			// single named member has no field, so the lookup throws and string.Empty is returned.
			if (array.Length == 0)
			{
				value2 = value.ToString();
			}
			else
			{
				value2 = array[0].Description;
			}
			return value2;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.Fire(null, ex.ToString());
		}
		return string.Empty;
	}

	private static object GetEnumValue(Type type, string PValue)
	{
		try
		{
			// Each field's description is checked before its name. For a member Buy described as
			// "B", both "B" and "Buy" return Buy.
			foreach (FieldInfo fieldInfo in type.GetFields())
			{
				DescriptionAttribute[] array = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), inherit: false);
				if (array.Length != 0)
				{
					if (array[0].Description == PValue)
					{
						return fieldInfo.GetValue(fieldInfo.Name);
					}
				}
				if (fieldInfo.Name == PValue)
				{
					return fieldInfo.GetValue(fieldInfo.Name);
				}
			}
			// Text that matches no member comes back unchanged as a string, not as an enum value.
			return PValue;
		}
		catch (Exception ex)
		{
			GeneralEvents.Reference.Fire(null, ex.ToString());
		}
		return null;
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		return base.GetProperties(context, value, attributes);
	}

	public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		return new StandardValuesCollection(descriptions);
	}
}
