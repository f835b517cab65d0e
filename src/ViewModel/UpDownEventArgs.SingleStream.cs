/*
 * Reports a change of a named unsigned value with its old and new values. Only NewValue is
 * writable, so a handler can replace the new value and the sender can read it back.
 */
using System;

namespace Calculator.ViewModel
{
  public class UpDownEventArgs : EventArgs
  {
    private uint _oldVal;
    private uint _newVal;
    private string _NameSender;

    public UpDownEventArgs(string NameSender, uint OldValue, uint NewValue)
    {
      this._oldVal = OldValue;
      this._newVal = NewValue;
      this._NameSender = NameSender;
    }

    public uint OldValue
    {
      get
      {
        return this._oldVal;
      }
    }

    public string NameSender
    {
      get
      {
        return this._NameSender;
      }
    }

    public uint NewValue
    {
      get
      {
        return this._newVal;
      }
      set
      {
        this._newVal = value;
      }
    }
  }
}
