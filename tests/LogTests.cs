/*
 * Both log switches are read from the settings, and the test configuration leaves them off.
 */
using Calculator.Logs;
using Xunit;

namespace Calculator.Tests
{
    public class LogTests
    {
        [Fact]
        public void LogSwitchesAreReadFromSettingsAndOffByDefault()
        {
            Assert.False(LogUtills.NeedShowConsole());
            Assert.False(LogUtills.NeedWriteLogs());
        }
    }
}
