/*
 * Formats a non-negative double as text with a binary size prefix and a word for bits or bytes.
 * With IsAlign set, AlignValue is added first and the result is rounded up to a standard size.
 * When IsHardDisk is also set, that size is a disk capacity from 250 G to 6 T; otherwise it is a
 * step from 2.5 to 64 in the unit reached. A string converter parameter is used as a format that
 * wraps the result as {0}.
 */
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
        return null;
      double dval = (double) value;
      if (dval < 0.0)
        return null;
      string StrFormat = this._format == FormatDimensionEnum.Bit ? "бит" : "байт";
      // Dimension is the unit the input is already in. The loop divides by 1024 until the value is
      // under 1024, and pos records the resulting unit.
      int dim = (int) this._dimension;
      int pos = 0;
      if (this._IsAlign)
        dval += this._AlignValue;
      // Starting from position 2, for example, 3,000,000 is divided twice to 2.86 and pos becomes
      // 4; a value that never falls under 1024 before position 6 leaves pos at 0.
      for (int index = dim; index < 6; ++index)
      {
        if (dval < 1024.0)
        {
          pos = index;
          break;
        }
        dval /= 1024.0;
      }
      string Format = "{0:0.00} {1}{2}";
      if (this._IsAlign)
      {
        if (this._IsHardDisk)
        {
          Format = "{0:0.#} {1}{2}";
          double Giga = Math.Pow(1024.0, 3.0);
          double Tera = Math.Pow(1024.0, 4.0);
          // Scales back by 1024 to the power pos so the value can be compared with the capacities,
          // which are in bytes.
          double ValToByte = dval * Math.Pow(1024.0, pos);
          double[] RangeMass = new double[13]{ 250.0 * Giga, 300.0 * Giga, 450.0 * Giga, 500.0 * Giga, 600.0 * Giga, 750.0 * Giga, 900.0 * Giga, 1.0 * Tera, 2.0 * Tera, 3.0 * Tera, 4.0 * Tera, 5.0 * Tera, 6.0 * Tera };
          int NeededPos = -1;
          for (int i = 0; i < RangeMass.Length; ++i)
          {
            if (ValToByte <= RangeMass[i])
            {
              NeededPos = i;
              break;
            }
          }
          // Above 6 T the number of 6 T disks is the ceiling of dval over 6, so 14 with pos at the
          // T position gives 3, shown as 3 times 6 T.
          if (NeededPos == -1)
          {
            double Mod = Math.Truncate(dval / 6.0);
            double rest = dval - 6.0 * Mod;
            if (rest != 0.0)
              ++Mod;
            Format = Mod.ToString() + " по {0:0} {1}{2}";
            dval = 6.0;
            pos = (int) DimensionEnum.T;
          }
          else if (NeededPos > 6)
          {
            // Steps from the 1 T entry onward are shown in T and smaller ones in G; 320 G picks
            // 450 G.
            pos = (int) DimensionEnum.T;
            dval = RangeMass[NeededPos] / Tera;
          }
          else
          {
            pos = (int) DimensionEnum.G;
            dval = RangeMass[NeededPos] / Giga;
          }
        }
        else
        {
          double[] RangeMass = new double[10]{ 2.5, 3.0, 4.0, 6.0, 8.0, 12.0, 16.0, 32.0, 48.0, 64.0 };
          for (int index = 1; index < RangeMass.Length; ++index)
          {
            // A value between two steps becomes the lower step plus half the gap, rounded, when it
            // is under that midpoint, and the upper step otherwise. So 4.5 becomes 5, 5 becomes 6,
            // and anything from 2.5 to 3 becomes 3 because its half gap rounds to 0. Values above
            // 64 stay as they are, and values below 2.5 become 2.5.
            if (dval <= RangeMass[index] && dval >= RangeMass[index - 1])
            {
              double Range = Math.Round((RangeMass[index] - RangeMass[index - 1]) / 2.0, 0);
              if (dval < RangeMass[index - 1] + Range)
              {
                dval = RangeMass[index - 1] + Math.Truncate(Range);
                break;
              }
              dval = RangeMass[index];
              break;
            }
          }
          if (dval < RangeMass[0])
            dval = RangeMass[0];
          Format = "{0:0.#} {1}{2}";
        }
      }
      string strFin = string.Format(Format, dval, ByteToStringConverter.GetCharDimensionEnum((DimensionEnum) pos), StrFormat);
      if (parameter == null || !(parameter is string))
        return strFin;
      return string.Format((string) parameter, strFin);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return null;
    }

    /// <summary>
    /// Maps a position to its prefix letter; positions without a case give an empty prefix.
    /// </summary>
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
