namespace Calculator.Core
{
    /// <summary>
    /// Расчет для потока H.265: формулы те же, что у H.264; кодек отличается размером кадра,
    /// который приходит из MyScenes.
    /// </summary>
    public class H265 : H264
    {
    }
}
