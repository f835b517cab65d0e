/*
 * Outcomes a before-solve handler can write to SolveEventArgs.Action, and the delegate types for
 * the view model's events; MainView sets ErrorInput or NoCheckedGroups and otherwise leaves the
 * action alone.
 */
using System;

namespace Calculator.ViewModel
{
    public enum ActionSolve : int
    {
        None = 0,
        Solve = 1,
        ErrorInput = 2,
        NoCheckedGroups = 3
    }

    public delegate void AfterSolveEventHandler();
    public delegate void BeforeDelGroupEventHandler(object sender, ClearEventArgs e);
    public delegate void BeforeSolveEventHandler(object sender, SolveEventArgs e);
    public delegate void CheckValueEventHandler(object sender, UpDownEventArgs e);
    public delegate void ClearUI(object sender, EventArgs e);
    public delegate void ErrorInputEventHandler();
    public delegate void NoResultAfterSolveEvetHandler(object sender, EventArgs e);
}
