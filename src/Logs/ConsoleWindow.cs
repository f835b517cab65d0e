using System;
using System.Runtime.InteropServices;

namespace Calculator.Logs
{
    /// <summary>
    /// Окно консоли программы (Windows)
    /// </summary>
    public static class ConsoleWindow
    {
        [DllImport("kernel32.dll")]
        private static extern bool AllocConsole();

        private static bool _isOpen;

        /// <summary>
        /// Открывает окно консоли, если оно еще не открыто
        /// </summary>
        public static void Open()
        {
            if (!_isOpen)
                _isOpen = AllocConsole();
        }

        /// <summary>
        /// Очищает окно консоли, если оно открыто
        /// </summary>
        public static void Clear()
        {
            if (_isOpen)
                Console.Clear();
        }
    }
}
