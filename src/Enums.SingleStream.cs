/*
 * Three enums list the choices for a camera group: recording mode, whether the cameras' motion
 * detector is used, and whether video is displayed. MainView compares combo box items with the
 * GetCustomDescription text of these values.
 */
using System.ComponentModel;

namespace Calculator
{
    public enum typeRecord
    {
        [Description("Без записи")]
        WithOutRecord = 0,
        [Description("Постоянно")]
        Const = 1,
        [Description("По детектору движения")]
        Detector = 2,
        
    }
    public enum CameraDetector
    {
        [Description("Использовать детектор движения камер")]
        WithCameraDetector = 0,
        [Description("Не использовать детектор движения камер")]
        WithOutCameraDetector = 1,
    }
    public enum Display
    {
        [Description("C отображением")]
        WithDisplay = 0,
        [Description("Без отображения")]
        WithOutDisplay = 1
    }
   
}
