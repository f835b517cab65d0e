/*
 * Combines several processor-group pairs into one candidate; SumUsageCPU and RAM are totals over
 * Groups that only Update recomputes, so it has to run after Groups changes.
 */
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
      return combo;
    }

    public override string ToString()
    {
      string names = "";
      double sum = 0.0;
      foreach (UniunProcGroup group in this.Groups)
      {
        names = names + group.Group.Name + " ";
        // A null camera count makes the quotient null, and such a group adds 1 to the sum.
        double? value = group.UsageCPU / group.Group.Param.CountCamers;
        sum += value ?? 1.0;
      }
      return names + ": " + sum;
    }

    /// <summary>
    /// True when both lists have the same length and every entry of _Groups is found here via
    /// UniunProcGroup.Equals. An empty _Groups returns true whatever this combo holds, and repeated
    /// entries in _Groups each count as found.
    /// </summary>
    internal bool IncludeOnlyThisGroups(List<UniunProcGroup> _Groups)
    {
      int count = 0;
      if (_Groups.Count == this.Groups.Count)
      {
        foreach (UniunProcGroup uniunProcGroup in _Groups)
        {
          if (this.Groups.IndexOf(uniunProcGroup) != -1)
            ++count;
        }
      }
      return count == _Groups.Count;
    }
  }
}
