using System;
using System.Collections.Generic;

namespace Calculator.Model
{
  public class Combo : ICloneable
  {
    public List<UniunProcGroup> Groups;
    public double SumUsageCPU;
    public double RAM;

    public Combo()
    {
      this.Groups = new List<UniunProcGroup>();
    }

    /// <summary>
    /// Totals are cached. Call this after Groups changes, or SumUsageCPU and RAM go stale.
    /// </summary>
    public void Update()
    {
      this.SumUsageCPU = 0.0;
      this.RAM = 0.0;
      foreach (UniunProcGroup group in this.Groups)
      {
        this.SumUsageCPU += group.UsageCPU;
        this.RAM += group.NeedRAM;
      }
    }

    public int Count
    {
      get
      {
        return this.Groups.Count;
      }
    }

    public object Clone()
    {
      Combo combo = new Combo();
      combo.SumUsageCPU = this.SumUsageCPU;
      foreach (UniunProcGroup group in this.Groups)
      {
        group.Clone();
        combo.Groups.Add(group);
      }
      return (object) combo;
    }

    public override string ToString()
    {
      string str = "";
      double num1 = 0.0;
      foreach (UniunProcGroup group in this.Groups)
      {
        str = str + group.Group.Name + " ";
        double num2 = num1;
        double usageCpu = group.UsageCPU;
        int? countCamers = group.Group.Param.CountCamers;
        double? nullable = countCamers.HasValue ? new double?(usageCpu / (double) countCamers.GetValueOrDefault()) : new double?();
        // A group with no camera count adds 1.0 to the shown total.
        num1 = num2 + (nullable.HasValue ? nullable.GetValueOrDefault() : 1.0);
      }
      return str + ": " + (object) num1;
    }

    /// <summary>
    /// True when both lists have the same length and every given pair is found here, with IndexOf
    /// going through UniunProcGroup.Equals. Two empty lists give true.
    /// </summary>
    internal bool IncludeOnlyThisGroups(List<UniunProcGroup> _Groups)
    {
      int num1 = 0;
      if (_Groups.Count == this.Groups.Count)
      {
        foreach (UniunProcGroup uniunProcGroup in _Groups)
        {
          if (this.Groups.IndexOf(uniunProcGroup) != -1)
            ++num1;
        }
      }
      int num2;
      if (num1 == _Groups.Count)
        num2 = 1;
      else
        num2 = 0;
      return num2 != 0;
    }
  }
}
