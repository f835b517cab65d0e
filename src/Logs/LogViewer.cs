using System.Diagnostics;

namespace Calculator.Logs
{
    /// <summary>
    /// Вывод трассировки программы в окно консоли
    /// </summary>
    public static class LogViewer
    {
        public static void Init(bool show)
        {
            if (!show)
                return;
            ConsoleWindow.Open();
            Trace.Listeners.Add(new ConsoleTraceListener());
        }
    }
}
