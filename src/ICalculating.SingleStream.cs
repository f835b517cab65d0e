/// <summary>
/// Computes from frame rate, camera count, frame and package sizes, days and hours; Traffic and
/// DiskSpace expose results.
/// </summary>
interface ICalculating
{

    void Compute(int FPS, int CountCamers, uint FrameSize, uint PackageLength, int CountDays, int HoursOfrecording);
    double Traffic { get; }
    double DiskSpace { get; }
}
