using System;
using System.Data;

namespace Calculator.Model
{
    public class Processor : IEquatable<Processor>, ICloneable
    {
        /// <summary>
        /// Имя процессора.
        /// </summary>
        public String Name;
        /// <summary>
        /// Производитель процессора.
        /// </summary>
        public String AdditionalName;
        /// <summary>
        /// Рейтинг процессора.
        /// </summary>
        public Double Rating;

        public DataTable ConfigurationTable;

        /// <summary>
        /// Equality is by Name only, culture- and case-sensitive, and List.IndexOf uses it.
        /// Equals(object) and GetHashCode are not overridden, so non-generic comparisons and
        /// hashing still go by reference.
        /// </summary>
        public bool Equals(Processor other)
        {
            // сравнение по имени процессора
            if (String.Compare(Name, other.Name) != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Определяет тип как копируемый
        /// </summary>
        /// <returns>Shallow copy.</returns>
        public object Clone()
        {
            // ConfigurationTable is not copied.
            return new Processor()
            {
                Name = this.Name,
                AdditionalName = this.AdditionalName,
                Rating = this.Rating
            };
        }

        public override string ToString()
        {
            return AdditionalName + " " + Name;
        }
    }
}
