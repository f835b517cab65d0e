using System.ComponentModel;

/// <summary>
/// In a NutShell - это пространство для всех перечислений
/// </summary>
namespace Calculator
{
    /// <summary>
    /// Механизм работы объектного детектора движения
    /// </summary>
    public enum CameraDetector
    {
        /// <summary>
        /// Description holds the user-facing label. Member order fixes the numeric values, starting
        /// at 0.
        /// </summary>
        [Description("Аппаратный детектор движения на камерах")]
        HardCameraDetector,
        [Description("Программный детектор движения")]
        SoftCameraDetector,
        [Description("Детекция движения отключена")]
        NoCameraDetector
    }

    /// <summary>
    /// Использование дополнительного потока сниженного разрешения
    /// </summary>
    public enum twoStream
    {
        /// <summary>
        /// Yes is 0 and No is 1, so a default twoStream value means Yes.
        /// </summary>
        [Description("Использовать доп. поток низкого разрешения")]
        Yes,
        [Description("Не использовать доп. поток низкого разрешения")]
        No
    }

    /// <summary>
    /// Использование дополнительного DisplayProperty
    /// </summary>
    public enum Display
    {
        [Description("Сервер с отображением")]
        ServerWithDisplay,
        [Description("Сервер без отображения")]
        ServerWithOutDisplay,
        [Description("УРМ оператора")]
        WorkStation
    }
   
    /// <summary>
    /// Высота сервера
    /// </summary>
    public enum formFactor
    {
        [Description("Сервер в стойку 1U")]
        Server1U,
        [Description("Сервер в стойку 2U")]
        Server2U,
        [Description("Сервер настольный")]
        Server4U
    }

    /// <summary>
    /// Запись постоянно, при срабатывании детектора или без записи
    /// </summary>
    public enum typeRecord
    {
        /// <summary>
        /// WithOutRecord is 0, so a default typeRecord means no recording.
        /// </summary>
        [Description("Без записи")]
        WithOutRecord,
        [Description("Постоянно")]
        Const,
        /// <summary>
        /// Reordering members in these enums changes any value stored or compared as a number.
        /// </summary>
        [Description("По детектору движения")]
        Detector
    }

    /// <summary>
    /// Структура для хранения параметров каждой камеры
    /// </summary>
    public struct Scene
    {
        /// <summary>
        /// ID названия сцены
        /// </summary>
        public int NameID;
        /// <summary>
        /// ID выбранного разрешения
        /// </summary>
        public int ResolutionID;
        /// <summary>
        /// ID выбранного кодека
        /// </summary>
        public int CodecID;
        /// <summary>
        /// Размер кадра в байтах
        /// </summary>
        public uint FrameSize;
        /// <summary>
        /// ID выбранной сцены в контейнере AllScene
        /// </summary>
        public int ImagesID;
    }

    /// <summary>
    /// Данные об использовании цпу
    /// </summary>
    public struct InfoCPU
    {
        /// <summary>
        /// Название процессора
        /// </summary>
        public string NameProcessor;
        /// <summary>
        /// Загруженность основного потока
        /// </summary>
        public double? UsageCPU;
        /// <summary>
        /// Загруженность доп потока потока
        /// </summary>
        public double? TwoUsageCPU;
    }

}
