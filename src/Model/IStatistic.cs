/*
 * Contract for CPU statistics: SetParam takes scene and recording settings, GetInfo returns
 * InfoCPU entries, GetProcessorList lists processors.
 */
using System.Collections.Generic;

namespace Calculator.Model
{
    public interface IStatistic
    {
        ICollection<InfoCPU> GetInfo(bool twostream);

        void SetParam(int FPS, int SceneID, int CodecID, int InsideDetector, typeRecord Record, Display View, string Resolution);

        List<Processor> GetProcessorList();
    }

}
