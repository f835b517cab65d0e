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

    /// <summary>
    /// Sorts systems by machine count, ascending.
    /// </summary>
    public static int SystemCompare(CalcSystem sys1, CalcSystem sys2)
    {
      return sys1.Count.CompareTo(sys2.Count);
    }

    /// <summary>
    /// Rounds a RAM amount up to the next step and returns it one unit larger. For 3000: 3000/1024
    /// is about 2.93, so 1024+512 = 1536, which returns 1.5. Values under 1024 always give 2, and
    /// 2097152 gives 4.
    /// </summary>
    private double UpdateRam(double RAM)
    {
      double num1 = 0.0;
      double num2 = 0.0;
      double num3 = 0.0;
      if (RAM >= 1024.0)
      {
        num1 = RAM / 1024.0;
        ++num3;
      }
      if (num1 >= 1024.0)
      {
        num1 /= 1024.0;
        ++num3;
      }
      if (num3 == 1.0)
        num2 = 1024.0 + (Math.Truncate(num1 / 512.0) + 1.0) * 512.0;
      else
        num2 = 1024.0 + (Math.Truncate(num1) + 1.0) * 1024.0;
      return num2 / 1024.0;
    }

    public void AllocateRAM()
    {
      // Count must be nonzero. The total is split per machine before it is rounded.
      this.RAM = this.UpdateRam(this.RAM / (double) this.Count);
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
        return (double) this._HardDisk;
      }
      set
      {
        // Fractions are dropped, so the stored disk space is always a whole number.
        this._HardDisk = (int) value;
      }
    }

    public override string ToString()
    {
      return string.Format("[{0}]x{1}", (object) this.Proc.Name, (object) this.Count);
    }

    public object Clone()
    {
      return (object) new CalcSystem() { Proc = this.Proc, Count = this.Count, RAM = this.RAM };
    }
  }
}
