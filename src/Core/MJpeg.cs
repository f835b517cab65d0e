namespace Calculator.Core
{
    /// <summary>
    /// Расчет для потока MJPEG: формулы те же, что у H.264; кодек отличается размером кадра
    /// и заголовком кадра (PackageLength), которые приходят из MyScenes.
    /// </summary>
    public class MJpeg : H264
    {
    }
}
