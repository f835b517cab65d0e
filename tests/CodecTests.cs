/*
 * Checks Compute on H264 and on MJpeg, which inherits its formulas: traffic sums both streams,
 * while disk space counts only the main one.
 */
using Calculator.Core;
using Xunit;

namespace Calculator.Tests
{
    public class CodecTests
    {
        private const double Mega = 1024.0 * 1024.0;

        [Fact]
        public void ComputeGivesTrafficOfBothStreamsAndDiskOfTheMainOne()
        {
            var codec = new H264();
            // 10 камер, 25 к/с, кадр 100000 + 60 байт, второй поток 20000 + 60 байт, 8 ч в сутки, 30 суток
            codec.Compute(25, 10, 100000, 60, 30, 8, true, 20000);

            // 100060 and 20060 are each frame size plus the 60 byte header.
            Assert.Equal(25.0 * (100060 + 20060) * 10 * 8 / Mega, codec.Traffic, 6);
            Assert.Equal(25.0 * 100060 * 10 * 3600 * 8 * 30 / Mega, codec.DiskSpace, 6);
        }

        [Fact]
        public void WithoutSecondStreamItsFrameSizeIsLeftOut()
        {
            var codec = new MJpeg();
            // TwoFrameSize 20000 is passed but left out, because TwoStream is false.
            codec.Compute(10, 4, 200000, 62, 7, 24, false, 20000);

            Assert.Equal(10.0 * 200062 * 4 * 8 / Mega, codec.Traffic, 6);
            Assert.Equal(10.0 * 200062 * 4 * 3600 * 24 * 7 / Mega, codec.DiskSpace, 6);
        }
    }
}
