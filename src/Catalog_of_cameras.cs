/*
 * Declares two plain value structs: Scene, four integer IDs plus an unsigned frame size, and
 * InfoCPU, a CPU usage that may be absent together with a processor name.
 */
using System.Windows.Controls;

using System.Windows.Markup;
using System.Windows;
using System.Data.SQLite;
using Calculator.Model;

namespace Calculator
{
    public struct Scene
    {
        public int NameID;
        public int ResolutionID;
        public int CodecID;
        public uint FrameSize;
        public int ImagesID;
    }
    public struct InfoCPU
    {
        public double? UsageCPU;
        public string NameProcessor;
        
    }
}
