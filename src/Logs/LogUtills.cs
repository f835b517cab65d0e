using Calculator.Properties;

namespace Calculator.Logs
{
    /// <summary>
    /// Переключатели журнала из настроек программы (Calculator.exe.config), по умолчанию выключены
    /// </summary>
    public static class LogUtills
    {
        /// <summary>
        /// Писать ли журнал в файл
        /// </summary>
        public static bool NeedWriteLogs()
        {
            return Settings.Default.NeedWriteLogs;
        }

        /// <summary>
        /// Показывать ли окно консоли с журналом
        /// </summary>
        public static bool NeedShowConsole()
        {
            return Settings.Default.NeedShowConsole;
        }
    }
}
