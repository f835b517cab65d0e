/*
 * Carries the index of an item to clear and a Cansel flag, false at first, which a handler may set
 * to true to report cancellation back to the sender.
 */
using System;

namespace Calculator.ViewModel
{
  public class ClearEventArgs : EventArgs
  {
    private int _index;
    private bool _cansel;

    public ClearEventArgs(int Index)
    {
      this._index = Index;
      this._cansel = false;
    }

    public int Index
    {
      get
      {
        return this._index;
      }
    }

    public bool Cansel
    {
      get
      {
        return this._cansel;
      }
      set
      {
        this._cansel = value;
      }
    }
  }
}
