using System;

namespace Calculator.Model
{
  /// <summary>
  /// Pairs one processor with one camera group and stores the CPU load and RAM worked out for that
  /// pair.
  /// </summary>
  public class UniunProcGroup : IEquatable<UniunProcGroup>, ICloneable, IComparable
  {
    public Processor Proc;
    public Group Group;
    public double UsageCPU;
    public double NeedRAM;

    public UniunProcGroup()
    {
    }

    public UniunProcGroup(Processor CurrProc, Group CurrGroup)
    {
      this.Proc = CurrProc;
      this.Group = CurrGroup;
    }

    /// <summary>
    /// Compares Proc and Group with ==, so two pairs match only when both parts match.
    /// </summary>
    public bool Equals(UniunProcGroup other)
    {
      bool flag1 = this.Proc == other.Proc;
      bool flag2 = this.Group == other.Group;
      int num;
      if (flag1)
        num = flag2 ? 1 : 0;
      else
        num = 0;
      return num != 0;
    }

    public double GetOneCamCPU()
    {
      // Returns -1 while no usage has been worked out, so callers can tell "not computed" apart
      // from a real load.
      if (this.UsageCPU == 0.0)
        return -1.0;
      double usageCpu = this.UsageCPU;
      // A group with no camera count is treated as one camera, so the whole load counts as
      // per-camera.
      int? countCamers = this.Group.Param.CountCamers;
      return usageCpu / (double) (countCamers.HasValue ? countCamers.GetValueOrDefault() : 1);
    }

    public override string ToString()
    {
      return this.Proc.Name + ": " + this.Group.Name;
    }

    public object Clone()
    {
      return (object) new UniunProcGroup() { Proc = (Processor) this.Proc.Clone(), NeedRAM = this.NeedRAM, UsageCPU = this.UsageCPU, Group = (Group) this.Group.Clone() };
    }

    /// <summary>
    /// Orders by CPU per camera, highest first. For example, 60 over 4 cameras gives 15, which
    /// sorts before 10. A null argument sorts before every pair.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null)
        return 1;
      if (!(obj is UniunProcGroup))
        throw new ArgumentException("Object is not a UniunProcGroup");
      double num1 = this.UsageCPU;
      int? countCamers1 = this.Group.Param.CountCamers;
      // Zero usage counts as 0, also for a group with no cameras (0 / 0 would not compare).
      double num2 = num1 == 0.0 ? 0.0 : num1 / (double) (countCamers1.HasValue ? new int?(countCamers1.GetValueOrDefault()) : new int?(1)).Value;
      double num3 = ((UniunProcGroup) obj).UsageCPU;
      int? countCamers2 = ((UniunProcGroup) obj).Group.Param.CountCamers;
      double num4 = num3 == 0.0 ? 0.0 : num3 / (double) (countCamers2.HasValue ? new int?(countCamers2.GetValueOrDefault()) : new int?(1)).Value;
      if (num2 < num4)
        return 1;
      if (num2 == num4)
        return 0;
      return num2 > num4 ? -1 : -1;
    }
  }
}
