using System;
using System.Windows.Data;

namespace Calculator.View
{
  [ValueConversion(typeof (double), typeof (string))]
  public class ByteToStringConverter : IValueConverter
  {
    private DimensionEnum _dimension;
    private FormatDimensionEnum _format;
    private bool _IsAlign;
    private double _AlignValue;
    private bool _IsHardDisk;

    public ByteToStringConverter()
    {
      this._dimension = DimensionEnum.None;
      this._format = FormatDimensionEnum.Byte;
      this._IsAlign = false;
      this._IsHardDisk = false;
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || !(value is double))
        return (object) null;
      double num1 = (double) value;
      if (num1 < 0.0)
        return (object) null;
      string str1 = this._format == FormatDimensionEnum.Bit ? "бит" : "байт";
      // Dimension is the unit the input is already in. The loop divides by 1024 until the value is
      // under 1024, and num3 records the resulting unit.
      int num2 = (int) this._dimension;
      int num3 = 0;
      // AlignValue is added before scaling, so it is in the input's unit.
      if (this._IsAlign)
        num1 += this._AlignValue;
      for (int index = num2; index < 6; ++index)
      {
        if (num1 < 1024.0)
        {
          num3 = index;
          break;
        }
        num1 /= 1024.0;
      }
      string str2 = "{0:0.00} {1}{2}";
      if (this._IsAlign)
      {
        if (this._IsHardDisk)
        {
          str2 = "{0:0.#} {1}{2}";
          double num4 = Math.Pow(1024.0, 3.0);
          double num5 = Math.Pow(1024.0, 4.0);
          // This converts back to the base unit so the value can be compared with the standard
          // disk sizes in the table.
          double num6 = num1 * Math.Pow(1024.0, (double) num3);
          double[] numArray = new double[13]{ 250.0 * num4, 300.0 * num4, 450.0 * num4, 500.0 * num4, 600.0 * num4, 750.0 * num4, 900.0 * num4, 1.0 * num5, 2.0 * num5, 3.0 * num5, 4.0 * num5, 5.0 * num5, 6.0 * num5 };
          int index = -1;
          for (int i = 0; i < numArray.Length; ++i)
          {
            if (num6 <= numArray[i])
            {
              index = i;
              break;
            }
          }
          // Above 6 T the size is shown as a count of 6 T disks, rounded up. For example, 14 T
          // gives 3 "по 6 ТБ".
          if (index == -1)
          {
            double num7 = Math.Truncate(num1 / 6.0);
            double num8 = num1 - 6.0 * num7;
            if (num8 != 0.0)
              ++num7;
            str2 = num7.ToString() + " по {0:0} {1}{2}";
            num1 = 6.0;
            num3 = 4;
          }
          else if (index > 6)
          {
            num3 = 4;
            num1 = numArray[index] / num5;
          }
          else
          {
            num3 = 3;
            num1 = numArray[index] / 1024.0 / 1024.0 / 1024.0;
          }
        }
        else
        {
          // RAM snaps to the nearest standard size between two steps. For example, 5 between 4 and
          // 6 gives 6. 3.4 between 3 and 4 gives 4, because the half-gap rounds to 0.
          double[] numArray = new double[10]{ 2.5, 3.0, 4.0, 6.0, 8.0, 12.0, 16.0, 32.0, 48.0, 64.0 };
          for (int index = 1; index < numArray.Length; ++index)
          {
            if (num1 <= numArray[index] && num1 >= numArray[index - 1])
            {
              double num4 = Math.Round((numArray[index] - numArray[index - 1]) / 2.0, 0);
              if (num1 < numArray[index - 1] + num4)
              {
                num1 = numArray[index - 1] + Math.Truncate(num4);
                break;
              }
              num1 = numArray[index];
              break;
            }
          }
          // Anything below the smallest step is raised to 2.5.
          if (num1 < numArray[0])
            num1 = numArray[0];
          str2 = "{0:0.#} {1}{2}";
        }
      }
      string str3 = string.Format(str2, (object) num1, (object) ByteToStringConverter.GetCharDimensionEnum((DimensionEnum) num3), (object) str1);
      // A string parameter is used as an outer format that wraps the result.
      if (parameter == null || !(parameter is string))
        return (object) str3;
      return (object) string.Format((string) parameter, (object) str3);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return (object) null;
    }

    private static string GetCharDimensionEnum(DimensionEnum Dim)
    {
      switch (Dim)
      {
        case DimensionEnum.K:
          return "К";
        case DimensionEnum.M:
          return "М";
        case DimensionEnum.G:
          return "Г";
        case DimensionEnum.T:
          return "Т";
        case DimensionEnum.P:
          return "П";
        default:
          return "";
      }
    }

    public FormatDimensionEnum FormatDimension
    {
      get
      {
        return this._format;
      }
      set
      {
        this._format = value;
      }
    }

    public DimensionEnum Dimension
    {
      get
      {
        return this._dimension;
      }
      set
      {
        this._dimension = value;
      }
    }

    public bool IsAlign
    {
      get
      {
        return this._IsAlign;
      }
      set
      {
        this._IsAlign = value;
      }
    }

    public bool IsHardDisk
    {
      get
      {
        return this._IsHardDisk;
      }
      set
      {
        this._IsHardDisk = value;
      }
    }

    public double AlignValue
    {
      get
      {
        return this._AlignValue;
      }
      set
      {
        this._AlignValue = value;
      }
    }
  }
}
