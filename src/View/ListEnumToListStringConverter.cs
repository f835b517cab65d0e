/*
 * Turns a list of enum values into a list of their description texts for display; EnumID selects
 * whether the list holds typeRecord, Display or CameraDetector values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Calculator.View
{
  [ValueConversion(typeof (List<Enum>), typeof (List<string>))]
  public class ListEnumToListStringConverter : IValueConverter
  {
    public int EnumID { get; set; }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The cast must match EnumID: 0 for typeRecord, 1 for Display, 2 for CameraDetector. A list
      // of another type throws, and a null list throws when it is enumerated.
      if (this.EnumID == 0)
      {
        List<typeRecord> records = (List<typeRecord>) value;
        List<string> recordDescriptions = new List<string>();
        foreach (Enum @enum in records)
          recordDescriptions.Add(ReflectionHelpers.GetCustomDescription(@enum));
        return recordDescriptions;
      }
      if (this.EnumID == 1)
      {
        List<Display> displays = (List<Display>) value;
        List<string> displayDescriptions = new List<string>();
        foreach (Enum @enum in displays)
          displayDescriptions.Add(ReflectionHelpers.GetCustomDescription(@enum));
        return displayDescriptions;
      }
      // Any other EnumID gives null without reading the value.
      if (this.EnumID != 2)
        return null;
      List<CameraDetector> detectors = (List<CameraDetector>) value;
      List<string> detectorDescriptions = new List<string>();
      foreach (Enum @enum in detectors)
        detectorDescriptions.Add(ReflectionHelpers.GetCustomDescription(@enum));
      return detectorDescriptions;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }
}
