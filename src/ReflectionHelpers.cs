/*
 * Maps enum members to and from the text of their Description attributes, falling back to the
 * member name where none is set; the converters use these methods to show enum values as text and
 * to read them back.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace Calculator
{
  public static class ReflectionHelpers
  {
    public static string GetCustomDescription(this object objEnum)
    {
      // Looks up the field named by the value's ToString, so the value must name exactly one
      // declared member.
      DescriptionAttribute[] descriptionAttributeArray = (DescriptionAttribute[]) objEnum.GetType().GetField(objEnum.ToString()).GetCustomAttributes(typeof (DescriptionAttribute), false);
      if (descriptionAttributeArray.Length <= 0)
        return objEnum.ToString();
      return descriptionAttributeArray[0].Description;
    }

    public static string Description(Enum value)
    {
      return ReflectionHelpers.GetCustomDescription(value);
    }

    /// <summary>
    /// Compares descriptions without regard to case and returns the first matching member, or null
    /// when none matches; a member without a description never matches.
    /// </summary>
    public static object StringToEnum(string description, System.Type EnumType)
    {
      string[] names = Enum.GetNames(EnumType);
      Array values = Enum.GetValues(EnumType);
      for (int index = 0; index < names.Length; ++index)
      {
        FieldInfo field = EnumType.GetField(names[index]);
        foreach (DescriptionAttribute descriptionAttribute in field.GetCustomAttributes(typeof (DescriptionAttribute), true))
        {
          if (string.Compare(descriptionAttribute.Description, description, true) == 0)
            return values.GetValue(index);
        }
      }
      return null;
    }

    /// <summary>
    /// True when the description names the member Yes (twoStream.Yes); false for any other
    /// member or for text that names none.
    /// </summary>
    public static bool EnumValueToBool(string description, System.Type EnumType)
    {
      object obj = ReflectionHelpers.StringToEnum(description, EnumType);
      return obj != null && obj.ToString() == "Yes";
    }
  }
}
