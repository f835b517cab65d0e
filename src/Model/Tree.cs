/*
 * Defines the processor and group records used by the solver; processors are equal when their Name
 * strings compare equal, which lets List.IndexOf in FindSolutionForGroups find the StatisticProc
 * entry for a statistics row, and groups are equal by Name.
 */
using System;

namespace Calculator.Model
{
    public class Processor : IEquatable<Processor>, ICloneable
    {
        public String Name;
        public String AdditionalName;

        public Processor() { }
        public bool Equals(Processor other)
        {
            return (String.Compare(this.Name, other.Name) == 0) ? true : false;
        }
        /// <summary>
        /// Both operands must be non-null, since Name is read from each; the comparison goes
        /// through String.Compare.
        /// </summary>
        public static Boolean operator== (Processor left, Processor right)
        {
            return (String.Compare(left.Name, right.Name) == 0) ? true : false;
        }
        public static Boolean operator!= (Processor left, Processor right)
        {
            return (String.Compare(left.Name, right.Name) == 0) ? false : true;
        }


        public object Clone()
        {
            return new Processor() { Name = this.Name, AdditionalName = this.AdditionalName };
        }

        public override string ToString()
        {
            return this.AdditionalName + ' ' + this.Name;
        }
    }

    public class Group : IEquatable<Group>, ICloneable
    {
        public String Name;
        public InputData Param;

        public Group() { }
        public Group(String Name, InputData Parameter)
        {
            this.Name = Name;
            this.Param = Parameter;
        }
        public bool Equals(Group other)
        {
            return this.Name == other.Name;
        }
        public object Clone()
        {
            // Param is cloned through InputData.Clone, so the copy can be edited without changing
            // the source group's settings.
            return new Group() { Name = this.Name, Param = (InputData)this.Param.Clone() };
        }

        public override string ToString()
        {
            return Name + ": " + Param.ToString();
        }
    }
}
