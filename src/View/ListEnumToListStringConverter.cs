using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Calculator.View
{
  [ValueConversion(typeof (List<Enum>), typeof (List<string>))]
  public class ListEnumToListStringConverter : IValueConverter
  {
    public int EnumID { get; set; }

    /// <summary>
    /// EnumID must match the element type of the bound list: 0 typeRecord, 1 Display, 2
    /// CameraDetector. A different list type makes the cast throw. Any other EnumID gives null.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (this.EnumID == 0)
      {
        List<typeRecord> list = (List<typeRecord>) value;
        List<string> stringList1 = new List<string>();
        foreach (Enum @enum in list)
          stringList1.Add(ReflectionHelpers.GetCustomDescription((object) @enum));
        return (object) stringList1;
      }
      if (this.EnumID == 1)
      {
        List<Display> list = (List<Display>) value;
        List<string> stringList1 = new List<string>();
        foreach (Enum @enum in list)
          stringList1.Add(ReflectionHelpers.GetCustomDescription((object) @enum));
        return (object) stringList1;
      }
      if (this.EnumID != 2)
        return (object) null;
      List<CameraDetector> cameraDetectorList = (List<CameraDetector>) value;
      List<string> stringList2 = new List<string>();
      foreach (Enum @enum in cameraDetectorList)
        stringList2.Add(ReflectionHelpers.GetCustomDescription((object) @enum));
      return (object) stringList2;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return (object) null;
    }
  }
}
