/*
 * Pairs one log message with the time it was created.
 */
using System;

namespace NIP24
{
  public class ProgressMsg
  {
    public DateTime Date { get; set; }
    public string Message { get; set; }

    public ProgressMsg(string msg)
    {
      Date = DateTime.Now;
      Message = msg;
    }
  }
}
