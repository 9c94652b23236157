/*
 * Runs the selected company checks (activity, VAT register, VIES) for a list of records on a
 * background worker, while showing progress, a log and the elapsed time. The constructor counts
 * the pending checks to size the progress bar, then starts the worker and a one-second timer. The
 * worker fills each record's Firm, VAT and VIES results and copies each result to other pending
 * records with the same NIP. It then reports how many units were finished, and ProgressChanged
 * adds that number to the bar. When the worker completes, the timer stops; the cancel button
 * checks the timer to tell a running worker from a finished one.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace NIP24
{
  /// <summary>
  /// Interaction logic for ProgressWindow.xaml
  /// </summary>
  public partial class ProgressWindow : Window
  {
    ItemCollection items;
    BackgroundWorker worker;
    DateTime start;
    System.Timers.Timer timer;

    public ProgressWindow(ItemCollection items)
    {
      InitializeComponent();
      this.items = items;
      buttonCancel.Click += ButtonCancel_Click;

      // One unit per enabled check that is still missing on an eligible record; the same number is
      // the bar's maximum and the starting "left" count.
      int n = GetUnprocessedRecordsCount();
      labelTotal.Content = n;
      labelLeft.Content = n;
      labelDone.Content = 0;
      progressBar.Minimum = 0;
      progressBar.Maximum = n;

      worker = new BackgroundWorker();
      worker.DoWork += Worker_DoWork;
      worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
      worker.ProgressChanged += Worker_ProgressChanged;
      worker.WorkerSupportsCancellation = true;
      worker.WorkerReportsProgress = true;
      // The worker starts before start and timer are set; the worker only uses these through the
      // completed handler, which runs on the UI thread after this constructor returns.
      worker.RunWorkerAsync();

      start = DateTime.Now;
      timer = new System.Timers.Timer();
      timer.Interval = 1000;
      timer.Elapsed += Timer_Elapsed;
      timer.Enabled = true;
    }

    /// <summary>
    /// Touches the list view directly, so it must run on the UI thread; code on the worker thread
    /// uses AddDispatched.
    /// </summary>
    public void Add(string msg)
    {
      listView.Items.Add(new ProgressMsg(msg));
      listView.ScrollIntoView(listView.Items[listView.Items.Count - 1]);
    }

    public void AddDispatched(string msg)
    {
      // Invoke is synchronous, so the worker waits until the line has been added.
      this.Dispatcher.Invoke(new Action(() => {
        Add(msg);
      }));
    }

    private int GetUnprocessedRecordsCount()
    {
      int n = 0;
      foreach (Record record in items)
      {
        // A sale record counts only when CheckSales is on, and a purchase record only when
        // CheckPurchases is on. Records of any other type always count.
        if (!record.Type.Equals(RecordType.SALE) || Properties.Settings.Default.CheckSales)
        {
          if (!record.Type.Equals(RecordType.PURCHASE) || Properties.Settings.Default.CheckPurchases)
          {
            if (Properties.Settings.Default.CheckFirmStatus && (record.Firm == null))
            {
              // For example, with all three checks enabled, a record whose Firm is set but whose
              // VAT and VIES are null adds 2.
              n++;
            }
            if (Properties.Settings.Default.CheckVATStatus && (record.VAT == null))
            {
              n++;
            }
            if (Properties.Settings.Default.CheckVIESStatus && (record.VIES == null))
            {
              n++;
            }
          }
        }
      }
      return n;
    }

    private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      int max = (int)progressBar.Maximum;
      // ProgressPercentage carries a count of finished units, not a percentage, and it is added to
      // the current value. For example, with a value of 3 and a report of 3, the value becomes 6
      // and "left" becomes the maximum minus 6.
      int value = (int)(progressBar.Value + e.ProgressPercentage);
      labelLeft.Content = max - value;
      labelDone.Content = value;
      progressBar.Value = value;
    }

    private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Turning the timer off also marks the worker as finished for ButtonCancel_Click, so a later
      // click only closes the window.
      timer.Enabled = false;
      buttonCancel.Content = "Zamknij";
      if (e.Error != null)
      {
        Add(string.Format("Proces przerwany z powodu błędu: {0}", e.Error.Message));
      }
      else if (e.Cancelled)
      {
        Add("Process przerwany przez użytkownika.");
      }
      else
      {
        Add("Process zakończony pomyślnie.");
      }
    }

    private void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
      // One client serves every request in this run; its LastError is read right after each call
      // to explain a failed result.
      var client = Helper.GetClient();
      string normnip = null;
      foreach (Record record in items)
      {
        if (!record.Type.Equals(RecordType.SALE) || Properties.Settings.Default.CheckSales)
        {
          if (!record.Type.Equals(RecordType.PURCHASE) || Properties.Settings.Default.CheckPurchases)
          {
            
            if (Properties.Settings.Default.CheckFirmStatus && (record.Firm == null))
            {
              AddDispatched(string.Format("NIP {0}: Sprawdzenie aktywności firmy", record.NIP));
              // A number that is no Polish NIP skips only this check, with no progress report, so a
              // foreign EU number still gets its VIES check. Firm stays null, so the next run counts
              // and tries it again.
              if ((normnip = CheckPL(record.NIP)) == null)
              {
                AddDispatched(string.Format("NIP {0}: Numer jest nieprawidłowy", record.NIP));
              }
              else
              {
                // A false result with an empty LastError is taken as a real "not active" answer; a
                // false result with an error text is stored as an error result.
                bool active = client.IsActive(normnip);
                if (active || string.IsNullOrEmpty(client.LastError))
                {
                  AddDispatched(string.Format("NIP {0}: OK", record.NIP));
                  record.Firm = new Firm(active);
                }
                else
                {
                  AddDispatched(string.Format("NIP {0}: Błąd: {1}", record.NIP, client.LastError));
                  record.Firm = new Firm(client.LastError);
                }
                // The 1 counts this record, and the copy count covers other records with the same
                // NIP that received the result, so those records are not checked again.
                worker.ReportProgress(1 + CopyFirmResult(record));
              }
            }

            // Cancellation is checked after each of the three steps, so a request stops the worker
            // at the next step boundary.
            if (worker.CancellationPending)
            {
              e.Cancel = true;
              return;
            }
            
            if (Properties.Settings.Default.CheckVATStatus && (record.VAT == null))
            {
              AddDispatched(string.Format("NIP {0}: Sprawdzenie statusu w rejestrze VAT", record.NIP));
              if ((normnip = CheckPL(record.NIP)) == null)
              {
                AddDispatched(string.Format("NIP {0}: Numer jest nieprawidłowy", record.NIP));
              }
              else
              {
                // The number passed here is the bare NIP, with any PL prefix removed by CheckPL.
                VATStatus vat = client.GetVATStatus(normnip, true);
                if (vat != null)
                {
                  AddDispatched(string.Format("NIP {0}: OK", record.NIP));
                  record.VAT = new VAT(vat);
                }
                else
                {
                  AddDispatched(string.Format("NIP {0}: Błąd: {1}", record.NIP, client.LastError));
                  record.VAT = new VAT(client.LastError);
                }
                worker.ReportProgress(1 + CopyVATResult(record));
              }
            }

            if (worker.CancellationPending)
            {
              e.Cancel = true;
              return;
            }
            
            if (Properties.Settings.Default.CheckVIESStatus && (record.VIES == null))
            {
              AddDispatched(string.Format("NIP {0}: Sprawdzenie statusu w systemie VIES", record.NIP));
              if ((normnip = CheckEU(record.NIP)) == null)
              {
                AddDispatched(string.Format("NIP {0}: Numer jest nieprawidłowy", record.NIP));
                // Moves straight to the next record without a progress report; this record's
                // earlier steps have already run.
                continue;
              }
              // VIES takes the number with its country prefix; CheckEU adds PL to a bare NIP.
              VIESData vies = client.GetVIESData(normnip);
              if (vies != null)
              {
                AddDispatched(string.Format("NIP {0}: OK", record.NIP));
                record.VIES = new VIES(vies);
              }
              else
              {
                AddDispatched(string.Format("NIP {0}: Błąd: {1}", record.NIP, client.LastError));
                record.VIES = new VIES(client.LastError);
              }
              worker.ReportProgress(1 + CopyVIESResult(record));
            }

            if (worker.CancellationPending)
            {
              e.Cancel = true;
              return;
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns a number usable for the Polish checks: either a valid NIP as given, or the rest of a
    /// valid EU VAT number whose prefix is PL in either case and whose rest is a valid NIP. A valid
    /// number from any other country gives null.
    /// </summary>
    private string CheckPL(string nip)
    {
      if (NIP.IsValid(nip))
      {
        return nip;
      }
      if (EUVAT.IsValid(nip))
      {
        string country = nip.Substring(0, 2);
        string ssn = nip.Substring(2);
        if (country.ToUpper().Equals("PL") && NIP.IsValid(ssn))
        {
          return ssn;
        }
      }
      return null;
    }

    /// <summary>
    /// The reverse of CheckPL: a valid EU VAT number is returned unchanged, a valid bare NIP gets
    /// the PL prefix, and anything else gives null.
    /// </summary>
    private string CheckEU(string nip)
    {
      if (EUVAT.IsValid(nip))
      {
        return nip;
      }
      if (NIP.IsValid(nip))
      {
        return "PL" + nip;
      }
      return null;
    }

    /// <summary>
    /// Gives the same Firm instance to every other still-empty record whose NIP string is equal,
    /// and returns how many records received it. The source record is skipped because its Firm is
    /// already set.
    /// </summary>
    private int CopyFirmResult(Record record)
    {
      int n = 0;
      foreach (Record r in items)
      {
        // The NIP strings are compared exactly, so "PL" plus a number and the bare number are
        // treated as different records.
        if (r.NIP.Equals(record.NIP) && (r.Firm == null))
        {
          // A copy is made only for a sale record with CheckSales on or a purchase record with
          // CheckPurchases on. Records of any other type are skipped here and keep their own
          // check.
          if (!r.Type.Equals(RecordType.SALE) || !Properties.Settings.Default.CheckSales)
          {
            if (!r.Type.Equals(RecordType.PURCHASE) || !Properties.Settings.Default.CheckPurchases)
            {
              continue;
            }
          }
          r.Firm = record.Firm;
          n++;
        }
      }
      return n;
    }

    private int CopyVATResult(Record record)
    {
      int n = 0;
      foreach (Record r in items)
      {
        if (r.NIP.Equals(record.NIP) && (r.VAT == null))
        {
          if (!r.Type.Equals(RecordType.SALE) || !Properties.Settings.Default.CheckSales)
          {
            if (!r.Type.Equals(RecordType.PURCHASE) || !Properties.Settings.Default.CheckPurchases)
            {
              continue;
            }
          }
          r.VAT = record.VAT;
          n++;
        }
      }
      return n;
    }

    private int CopyVIESResult(Record record)
    {
      int n = 0;
      foreach (Record r in items)
      {
        if (r.NIP.Equals(record.NIP) && (r.VIES == null))
        {
          if (!r.Type.Equals(RecordType.SALE) || !Properties.Settings.Default.CheckSales)
          {
            if (!r.Type.Equals(RecordType.PURCHASE) || !Properties.Settings.Default.CheckPurchases)
            {
              continue;
            }
          }
          r.VIES = record.VIES;
          n++;
        }
      }
      return n;
    }

    /// <summary>
    /// System.Timers.Timer raises this event on a pool thread, so the label is updated through the
    /// dispatcher.
    /// </summary>
    private void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
      this.Dispatcher.Invoke(new Action(() => {
        TimeSpan ts = DateTime.Now - start;
        // Only the hour, minute and second parts are shown; for example, 3725 seconds shows as
        // 01:02:05, and whole days are not shown.
        labelTime.Content = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
      }));
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      // The timer is still enabled only while the worker runs; CancelAsync just sets a flag that
      // the worker reads at its next step boundary.
      if (timer.Enabled)
      {
        worker.CancelAsync();
        buttonCancel.IsEnabled = false;
      }
      // The window closes at once, even if a check is still in progress.
      Close();
    }
  }
}
