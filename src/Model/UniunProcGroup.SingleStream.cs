/*
 * Pairs a processor with a camera group and the CPU usage and memory measured for them; equality
 * needs the same Proc and Group, and sorting puts the highest per-camera usage first.
 */
using System;

namespace Calculator.Model
{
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

    public bool Equals(UniunProcGroup other)
    {
      bool EqualProc = this.Proc == other.Proc;
      bool EqualGroup = this.Group == other.Group;
      return EqualProc && EqualGroup;
    }

    /// <summary>
    /// Returns -1 as a marker for zero usage; otherwise gives usage per camera, dividing by 1 when
    /// the camera count is null.
    /// </summary>
    public double GetOneCamCPU()
    {
      if (this.UsageCPU == 0.0)
        return -1.0;
      return this.UsageCPU / (this.Group.Param.CountCamers ?? 1);
    }

    public override string ToString()
    {
      return this.Proc.Name + ": " + this.Group.Name;
    }

    public object Clone()
    {
      return new UniunProcGroup() { Proc = (Processor) this.Proc.Clone(), NeedRAM = this.NeedRAM, UsageCPU = this.UsageCPU, Group = (Group) this.Group.Clone() };
    }

    /// <summary>
    /// Ranks by per-camera usage in descending order: 60 over 3 cameras is 20 and 30 over 1 camera
    /// is 30, so the first returns 1 and sorts after the second.
    /// </summary>
    public int CompareTo(object obj)
    {
      if (obj == null)
        return 1;
      if (!(obj is UniunProcGroup))
        throw new ArgumentException("Object is not a UniunProcGroup");
      UniunProcGroup other = (UniunProcGroup) obj;
      // Zero usage counts as 0, also for a group with no cameras (0 / 0 would not compare).
      double UsageCPU1 = this.UsageCPU == 0.0 ? 0.0 : this.UsageCPU / (this.Group.Param.CountCamers ?? 1);
      double UsageCPU2 = other.UsageCPU == 0.0 ? 0.0 : other.UsageCPU / (other.Group.Param.CountCamers ?? 1);
      if (UsageCPU1 < UsageCPU2)
        return 1;
      if (UsageCPU1 == UsageCPU2)
        return 0;
      return -1;
    }
  }
}
