/*
 * Shows an enum value as its description text and, for the enum chosen by EnumID, reads
 * description text back into a member.
 */
using System;
using System.Windows.Data;

namespace Calculator.View
{
  [ValueConversion(typeof (Enum), typeof (string))]
  public class EnumToStringConverter : IValueConverter
  {
    public int EnumID { get; set; }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return null;
      return ReflectionHelpers.Description((Enum) value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string description = (string) value;
      // EnumID 0 reads typeRecord and 1 reads Display; other IDs and unmatched text give null.
      switch (this.EnumID)
      {
        case 0:
          return ReflectionHelpers.StringToEnum(description, typeof (typeRecord));

        case 1:
          return ReflectionHelpers.StringToEnum(description, typeof (Display));

        default:
          return null;
      }
    }
  }
}
