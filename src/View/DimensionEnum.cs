using System;

namespace Calculator.View
{
    /// <summary>
    /// Префикс единицы измерения
    /// </summary>
    public enum DimensionEnum
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Kilo
        /// </summary>
        K,
        /// <summary>
        /// Mega
        /// </summary>
        M,
        /// <summary>
        /// Giga
        /// </summary>
        G,
        /// <summary>
        /// Tera
        /// </summary>
        T,
        /// <summary>
        /// Peta
        /// </summary>
        P
    }

    /// <summary>
    /// Единица измерения
    /// </summary>
    public enum FormatDimensionEnum
    {
        /// <summary>
        /// Bit
        /// </summary>
        Bit,
        /// <summary>
        /// Byte
        /// </summary>
        Byte
    }


}
