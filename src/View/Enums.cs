/*
 * Bit or byte format and unit prefixes from None to P with explicit int values, plus the
 * ErrorDelegate type taking ValidEventArgs.
 */
using System;

namespace Calculator.View
{
    public enum FormatDimensionEnum : int
    {
        Bit = 0,
        Byte = 1
    }
    public enum DimensionEnum : int
    {
        None = 0,
        K = 1,
        M = 2,      
        G = 3,
        T = 4,
        P = 5
    }

    public delegate void ErrorDelegate(object sender, ValidEventArgs e);
}
