using System;

namespace Calculator.Model
{
    /// <summary>
    /// Конфигурация - процессор, его разрядность и фирма производитель.
    /// </summary>
    public class Configuration : ICloneable
    {
        /// <summary>
        /// Процессор.
        /// </summary>
        public string Name;

        /// <summary>
        /// Описание фирмы производителя.
        /// </summary>
        public string Descr;
        
        /// <summary>
        /// Разрядность процессора.
        /// </summary>
        public int Count;
        
        /// <summary>
        /// Система счисления процессора.
        /// </summary>
        public int Number;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public Configuration()
            {}

        /// <summary>
        /// Деструктор.
        /// </summary>
        ~Configuration()
            {}

        /// <summary>
        /// Возвращает систему счисления.
        /// </summary>
        public int NumberSystem
        {
            // Read-only view of the public field Number, which callers can still assign directly.
            get { return Number; }
        }
        
        /// <summary>
        /// Возвращает разрядность процессора.
        /// </summary>
        public int CountSystem
        {
            // Returns Count, the bit width, as stored; no range is checked.
            get { return Count; }
        }
        
        /// <summary>
        /// Возвращает имя процессора.
        /// </summary>
        public string Processor
        {
            get { return Name; }
        }
        
        /// <summary>
        /// Возвращает описание производителя.
        /// </summary>
        public string Description
        {
            get { return Descr; }
        }

        /// <summary>
        /// Клонирует объект.
        /// </summary>
        /// <returns>Возвращает копию конфигурации.</returns>
        public object Clone()
        { 
            // Copies all four fields into a new object. The strings are shared, but they are
            // immutable, so assigning a field on either object later does not change the other.
            return new Configuration 
            { 
                Name = this.Name, Count=this.Count, Number = this.Number, Descr = this.Descr
            };
        }
    }
}
