using System;

namespace Calculator.Model
{
    /// <summary>
    /// Камеры имеющие одинаковые входные параметры.
    /// </summary>
    public class Group : IEquatable<Group>, ICloneable
    {
        /// <summary>
        /// Имя группы.
        /// </summary>
        public String Name;
        /// <summary>
        /// Входные параметры камер.
        /// </summary>
        public InputData Param;

        public Group()
        {   
        }

        public Group(String Name, InputData Parameter)
        {
            this.Name = Name;
            Param = Parameter;
        }
        /// <summary>
        /// Equality is by Name only. Find names groups g1, g2, ... by row, so names are unique
        /// within one run.
        /// </summary>
        public bool Equals(Group other)
        {
            return (Name == other.Name);
        }

        /// <summary>
        /// Определяет тип как копируемый
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new Group()
            {
                Name = this.Name,
                Param = ((InputData)(Param.Clone()))
            };
        }

        public override string ToString()
        {
            return Name + ": " + Param.ToString();
        }
    }
}
