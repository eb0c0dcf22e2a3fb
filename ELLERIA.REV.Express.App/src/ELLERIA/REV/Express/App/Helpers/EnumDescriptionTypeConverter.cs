/*
 * Turns enum values into display text from each member's DescriptionAttribute, falling back to the
 * member name, and turns that text back into enum values. ConvertFrom calls ConvertTo on each
 * member name, so both directions use the same text. Both methods return null if anything throws.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ELLERIA.REV.Express.App.Helpers
{
	public class EnumDescriptionTypeConverter : EnumConverter
	{
		public EnumDescriptionTypeConverter(Type type)
			: base(type)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			try
			{
				if (destinationType != typeof(string))
				{
					return base.ConvertTo(context, culture, value, destinationType);
				}
				if (value == null)
				{
					return string.Empty;
				}
				// A non-Enum value, such as the name string ConvertFrom passes, is looked up on
				// this converter's own EnumType.
				Type enumType = value is Enum ? value.GetType() : base.EnumType;
				if (enumType == null)
				{
					return string.Empty;
				}
				string name = value.ToString();
				if (string.IsNullOrEmpty(name))
				{
					return "";
				}
				MemberInfo[] member = enumType.GetMember(name);
				if (member == null || member.Length == 0)
				{
					return string.Empty;
				}
				DescriptionAttribute attribute = member[0].GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
				if (attribute == null || string.IsNullOrEmpty(attribute.Description))
				{
					// A member with no description, or an empty one, shows its own name.
					return name;
				}
				return attribute.Description;
			}
			catch
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			try
			{
				if (!(value is string valueText))
				{
					return base.ConvertFrom(context, culture, value);
				}
				Type destinationType = typeof(string);
				Type enumType = base.EnumType;
				string[] names = Enum.GetNames(enumType);
				foreach (string item in names)
				{
					string displayText = (string)ConvertTo(context, culture, item, destinationType);
					// Ordinal, case-sensitive match. If two members share a description, the first
					// name in Enum.GetNames order wins.
					if (displayText == valueText)
					{
						return Enum.Parse(enumType, item);
					}
				}
				// Text that matches no member comes back as the raw string, not as an enum value.
				return valueText;
			}
			catch
			{
				return null;
			}
		}
	}
}
