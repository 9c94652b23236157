/*
 * Holds the result of one company activity check and the time it was made, for display as a
 * record's status. A record is in one of three states: active, not active, or not known. The
 * not-known state shows the stored error text, or a "not checked" text when there is none.
 */
using System;
using System.ComponentModel;

namespace NIP24
{
  public class Firm
  {
    /// <summary>
    /// Set to the creation time by both constructors, so it is the moment the result was recorded,
    /// not the moment of the request.
    /// </summary>
    DateTime date;
    /// <summary>
    /// Null when the check failed, because the error constructor never sets it.
    /// </summary>
    bool? active;
    string err;

    /// <summary>
    /// Status firmy
    /// </summary>
    [DisplayName("Status")]
    public string Status
    {
      get
      {
        if (!active.HasValue)
        {
          if (err == null)
          {
            return Properties.Resources.NotChecked;
          }
          else
          {
            return err;
          }
        }
        // active now has a value, so err is ignored even if it is set.
        if (!active.Value)
        {
          return Properties.Resources.FirmNotActive;
        }
        return Properties.Resources.FirmActive;
      }
    }

    /// <summary>
    /// Kod
    /// </summary>
    [DisplayName("Kod")]
    public int Code
    {
      get
      {
        if (!active.HasValue)
        {
          // An error result also gives -1, because the error constructor leaves active null.
          return -1;
        }
        if (!active.Value)
        {
          return 0;
        }
        return 1;
      }
    }

    /// <summary>
    /// Data sprawdzenia
    /// </summary>
    [DisplayName("Data sprawdzenia")]
    public string Date
    {
      get
      {
        return date.ToString(Helper.DateTimeFormat);
      }
    }

    public Firm(bool active)
    {
      date = DateTime.Now;
      this.active = active;
    }

    public Firm(string err)
    {
      date = DateTime.Now;
      this.err = err;
    }

    /// <summary>
    /// Lets the result appear as its status text wherever the object is turned into a string.
    /// </summary>
    public override string ToString()
    {
      return Status;
    }
  }
}
