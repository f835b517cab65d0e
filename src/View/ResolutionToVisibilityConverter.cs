using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Drawing;

namespace Calculator.View
{
  /// <summary>
  /// Formats each size as "W X H", the form that MyScenes.GetResolutionID splits on 'X'.
  /// </summary>
  [ValueConversion(typeof (List<Size>), typeof (List<string>))]
  public class ResolutionToVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      List<Size> list1 = (List<Size>) value;
      // A null list gives null, so the bound list stays empty.
      if (list1 == null)
        return (object) null;
      List<string> list2 = new List<string>();
      for (int index = 0; index < list1.Count; ++index)
        list2.Add(list1[index].Width.ToString() + " X " + (object) list1[index].Height);
      return (object) list2;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return (object) null;
    }
  }
}
