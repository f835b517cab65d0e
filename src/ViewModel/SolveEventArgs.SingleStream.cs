/*
 * Carries an ActionSolve value that starts as None, which a handler may change for the sender to
 * read afterwards.
 */
using System;

namespace Calculator.ViewModel
{
  public class SolveEventArgs : EventArgs
  {
    private ActionSolve _action;

    public SolveEventArgs()
    {
      this._action = ActionSolve.None;
    }

    public ActionSolve Action
    {
      get
      {
        return this._action;
      }
      set
      {
        this._action = value;
      }
    }
  }
}
