namespace Calculator.View
{
    /// <summary>
    /// Описывает функции обработки ошибок ввода информации формы
    /// </summary>
    /// <param name="sender">объект-инициатор события</param>
    /// <param name="e">данные события об ошибке</param>
    public delegate void ErrorDelegate(object sender, ValidEventArgs e);
}
