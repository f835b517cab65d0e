/*
 * Declares IStatistic, which takes per-stream parameters through SetParam and returns a list of
 * Processor objects and a collection of InfoCPU records.
 */
using System.Collections.Generic;

namespace Calculator.Model
{
    public interface IStatistic
    {
        void SetParam(int FPS, int SceneID, int CodecID, int InsideDetector, typeRecord Record, Display View, string Resolution);
        System.Collections.Generic.List<Processor> GetProcessorList();
        System.Collections.Generic.ICollection<InfoCPU> GetInfo();
        
    }
}
