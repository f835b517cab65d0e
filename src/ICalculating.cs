/// <summary>
/// Contract for a calculator whose Compute takes camera, frame, recording-time and second-stream
/// parameters and exposes Traffic and DiskSpace.
/// </summary>
interface ICalculating
{
    double Traffic { get; }

    double DiskSpace { get; }

    void Compute(int FPS,
                 int CountCamers,
                 uint FrameSize,
                 uint PackageLength,
                 int CountDays,
                 int HoursOfrecording,
                 bool TwoStream,
                 uint TwoFrameSize);
}
