/*
 * Holds a title paired with a value of any type.
 */
using System;

namespace Calculator.Exports
{
    public class Cells
    {
        public string Title { get; set; }
        public Object Value { get; set; }
    }
}
