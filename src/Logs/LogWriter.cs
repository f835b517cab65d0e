using System;
using System.Diagnostics;
using System.IO;

namespace Calculator.Logs
{
    /// <summary>
    /// Запись трассировки программы в файл Calculator.log рядом с программой
    /// </summary>
    public static class LogWriter
    {
        public static void Init(bool write)
        {
            if (!write)
                return;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calculator.log");
            Trace.Listeners.Add(new TextWriterTraceListener(path));
            Trace.AutoFlush = true;
        }
    }
}
