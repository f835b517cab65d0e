using System;

namespace Calculator.ViewModel
{
    /// <summary>
    /// Результат попытки расчета
    /// </summary>
    public enum ActionSolve
    {
        /// <summary>
        /// None is 0, so an unassigned ActionSolve field reads as None.
        /// </summary>
        None, 
        Solve,
        ErrorInput,
        NoCheckedGroups
    }
    /// <summary>
    /// Произошла попытка расчета
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void BeforeSolveEventHandler(object sender, SolveEventArgs e);


    /// <summary>
    /// These carry no sender or arguments, so a handler cannot tell which object raised them.
    /// </summary>
    public delegate void AfterSolveEventHandler();

    public delegate void ErrorResultAfterSolveEvetHandler();

    /// <summary>
    /// Unlike the two delegates above, this one passes sender and EventArgs like a standard .NET
    /// event.
    /// </summary>
    public delegate void NoResultAfterSolveEvetHandler(object sender, EventArgs e);

    /// <summary>
    /// Ошибка во вводе
    /// </summary>
    public delegate void ErrorInputEventHandler();

    /// <summary>
    /// Добавление новой группы
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void AddGroupHandler(object sender, EventArgs e);

    /// <summary>
    /// перед удалением группы
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void BeforeDelGroupEventHandler(object sender, ClearEventArgs e);

    /// <summary>
    /// Очистить форму
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ClearUI(object sender, EventArgs e);

    /// <summary>
    /// возникновение ошибки при вводе и её устранение
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void CheckValueEventHandler(object sender, UpDownEventArgs e);
}
