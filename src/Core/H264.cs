namespace Calculator.Core
{
    /// <summary>
    /// Расчет трафика и дискового пространства для потока H.264.
    /// <remarks>
    /// Каждая камера постоянно передает FPS × (FrameSize + PackageLength) байт в секунду;
    /// архив хранит этот основной поток HoursOfrecording часов в сутки CountDays суток.
    /// Дополнительный поток FPS × (TwoFrameSize + PackageLength) добавляется только к трафику.
    /// Трафик - в Мбит/с, дисковое пространство - в Мбайт (1 М = 1024 × 1024).
    /// </remarks>
    /// </summary>
    public class H264 : ICalculating
    {
        private const double Mega = 1024.0 * 1024.0;

        private double _traffic;
        private double _diskSpace;

        /// <summary>
        /// Сетевой трафик, Мбит/с
        /// </summary>
        public double Traffic
        {
            get { return _traffic; }
        }

        /// <summary>
        /// Дисковое пространство, Мбайт
        /// </summary>
        public double DiskSpace
        {
            get { return _diskSpace; }
        }

        public void Compute(int FPS, int CountCamers, uint FrameSize, uint PackageLength, int CountDays,
            int HoursOfrecording, bool TwoStream, uint TwoFrameSize)
        {
            // Байт в секунду от всех камер по основному потоку
            double mainBytes = (double)FPS * ((double)FrameSize + PackageLength) * CountCamers;
            double twoBytes = TwoStream ? (double)FPS * ((double)TwoFrameSize + PackageLength) * CountCamers : 0;

            _traffic = (mainBytes + twoBytes) * 8 / Mega;
            _diskSpace = mainBytes * 3600 * HoursOfrecording * CountDays / Mega;
        }
    }
}
