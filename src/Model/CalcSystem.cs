/*
 * Describes one computed system: a processor taken Count times, whose per-system memory
 * AllocateRAM splits from a total and rounds up to a step; the remaining members expose values for
 * display.
 */
using System;

namespace Calculator.Model
{
  public class CalcSystem : ICloneable
  {
    public Processor Proc;
    public int Count;
    public double RAM;
    public int Number;
    private int _AverageCountCameras;
    private int _HardDisk;

    public static int SystemCompare(CalcSystem sys1, CalcSystem sys2)
    {
      return sys1.Count.CompareTo(sys2.Count);
    }

    /// <summary>
    /// Divides by 1024 up to twice, then rounds up to a step. 3000 gives 2.93 after one division,
    /// so 1024 + 1×512 = 1536 and the result is 1.5. 500 gives 2. 2,000,000 is divided twice to
    /// 1.91, so 1024 + 2×1024 and the result is 3.
    /// </summary>
    private double UpdateRam(double RAM)
    {
      double result = 0.0;
      double megabytes = 0.0;
      double divisions = 0.0;
      if (RAM >= 1024.0)
      {
        result = RAM / 1024.0;
        ++divisions;
      }
      if (result >= 1024.0)
      {
        result /= 1024.0;
        ++divisions;
      }
      if (divisions == 1.0)
        megabytes = 1024.0 + (Math.Truncate(result / 512.0) + 1.0) * 512.0;
      else
        megabytes = 1024.0 + (Math.Truncate(result) + 1.0) * 1024.0;
      return megabytes / 1024.0;
    }

    public void AllocateRAM()
    {
      // Splits the total across Count systems before rounding, so Count must already be set.
      this.RAM = this.UpdateRam(this.RAM / this.Count);
    }

    public int NumberSystem
    {
      get
      {
        return this.Number;
      }
    }

    public int CountSystem
    {
      get
      {
        return this.Count;
      }
    }

    public string Processor
    {
      get
      {
        return this.Proc.ToString();
      }
    }

    public double NeedRAM
    {
      get
      {
        return this.RAM;
      }
    }

    public int AverageCountCameras
    {
      get
      {
        return this._AverageCountCameras;
      }
      set
      {
        this._AverageCountCameras = value;
      }
    }

    public double HardDiskSpace
    {
      get
      {
        return this._HardDisk;
      }
      set
      {
        this._HardDisk = (int) value;
      }
    }

    public override string ToString()
    {
      return string.Format("[{0}]x{1}", this.Proc.Name, this.Count);
    }

    public object Clone()
    {
      // The copy keeps Proc, Count and RAM only; Number, the camera count and the disk space start
      // at zero.
      return new CalcSystem() { Proc = this.Proc, Count = this.Count, RAM = this.RAM };
    }
  }
}
