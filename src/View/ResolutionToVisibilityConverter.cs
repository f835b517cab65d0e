/*
 * Turns a list of sizes into "width X height" strings that MyScenes.GetResolutionID can parse
 * back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Drawing;

namespace Calculator.View
{
  [ValueConversion(typeof (List<Size>), typeof (List<string>))]
  public class ResolutionToVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      List<Size> sizes = (List<Size>) value;
      // A null list gives null rather than an empty list, and the order of the sizes is kept.
      if (sizes == null)
        return null;
      List<string> resolutions = new List<string>();
      for (int index = 0; index < sizes.Count; ++index)
        resolutions.Add(sizes[index].Width.ToString() + " X " + sizes[index].Height);
      return resolutions;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
