using System.ComponentModel;

namespace NIP24
{
  /// <summary>
  /// Read-only view of an AccountStatus for display. Category groups the rows and DisplayName
  /// labels them; no property has a setter, so nothing here can change the status.
  /// </summary>
  public class Account
  {
    /// <summary>
    /// Every getter reads this object on each call with no caching or conversion. A later change to
    /// the same status instance therefore shows up in this view. If status is null, every getter
    /// throws NullReferenceException.
    /// </summary>
    private AccountStatus status;

    /// <summary>
    /// Nazwa planu
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Nazwa")]
    public string BillingPlanName
    {
      // Category "Bieżący plan" holds the plan's terms: prices, limits and whether going over the
      // plan is allowed.
      get { return status.BillingPlanName; }
    }

    /// <summary>
    /// Cena netto abonamentu miesięcznego
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Cena netto abonamentu miesięcznego")]
    public decimal SubscriptionPrice
    {
      get { return status.SubscriptionPrice; }
    }

    /// <summary>
    /// Koszt netto pojedynczego zapytania poza planem w planie standardowym
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Koszt netto pojedynczego zapytania poza planem w planie standardowym")]
    public decimal ItemPrice
    {
      get { return status.ItemPrice; }
    }

    /// <summary>
    /// Koszt netto pojedynczego zapytania - VAT/VIES/Status działalności podmiotu w planie indywidualnym
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Koszt netto pojedynczego zapytania - VAT/VIES/Status działalności podmiotu w planie indywidualnym")]
    public decimal ItemPriceStatus
    {
      get { return status.ItemPriceStatus; }
    }

    /// <summary>
    /// Koszt netto pojedynczego zapytania - dane do faktury w planie indywidualnym
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Koszt netto pojedynczego zapytania - dane do faktury w planie indywidualnym")]
    public decimal ItemPriceInvoice
    {
      get { return status.ItemPriceInvoice; }
    }

    /// <summary>
    /// Koszt netto pojedynczego zapytania - pełne dane podmiotu w planie indywidualnym
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Koszt netto pojedynczego zapytania - pełne dane podmiotu w planie indywidualnym")]
    public decimal ItemPriceAll
    {
      get { return status.ItemPriceAll; }
    }

    /// <summary>
    /// Maksymalna liczba zapytań w planie
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Maksymalna liczba zapytań w planie")]
    public int Limit
    {
      // Limit and OverPlanAllowed are separate values. This class does not combine them or compare
      // them with TotalCount.
      get { return status.Limit; }
    }

    /// <summary>
    /// Minimalny odstęp czasu między zapytaniami
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Minimalny odstęp czasu między zapytaniami")]
    public int RequestDelay
    {
      // Passed through unchanged. No unit is applied or converted here.
      get { return status.RequestDelay; }
    }

    /// <summary>
    /// Maksymalna ilość domen (kluczy API)
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Maksymalna ilość domen (kluczy API)")]
    public int DomainLimit
    {
      get { return status.DomainLimit; }
    }

    /// <summary>
    /// Możliwość przekroczenia maksymalnej liczby zapytań w planie
    /// </summary>
    [Category("Bieżący plan")]
    [DisplayName("Możliwość przekroczenia maksymalnej liczby zapytań w planie")]
    public bool OverPlanAllowed
    {
      get { return status.OverPlanAllowed; }
    }

    /// <summary>
    /// Dostęp do kodów TERYT
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do kodów TERYT")]
    public bool TerytCodes
    {
      // Category "Funkcjonalność" holds one flag per feature the plan grants.
      get { return status.TerytCodes; }
    }

    /// <summary>
    /// Dostęp z wykorzystaniem dodatku MS Excel
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp z wykorzystaniem dodatku MS Excel")]
    public bool ExcelAddIn
    {
      get { return status.ExcelAddIn; }
    }

    /// <summary>
    /// Dostęp do statystyk wykonanych zapytań
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do statystyk wykonanych zapytań")]
    public bool Stats
    {
      get { return status.Stats; }
    }

    /// <summary>
    /// Dostęp do monitorowania statusów podmiotów: VAT/VIES/Status działalności
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do monitorowania statusów podmiotów: VAT/VIES/Status działalności")]
    public bool NIPMonitor
    {
      get { return status.NIPMonitor; }
    }

    /// <summary>
    /// Wyszukiwanie po numerze NIP
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Wyszukiwanie po numerze NIP")]
    public bool SearchByNIP
    {
      get { return status.SearchByNIP; }
    }

    /// <summary>
    /// Wyszukiwanie po numerze REGON
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Wyszukiwanie po numerze REGON")]
    public bool SearchByREGON
    {
      get { return status.SearchByREGON; }
    }

    /// <summary>
    /// Wyszukiwanie po numerze KRS
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Wyszukiwanie po numerze KRS")]
    public bool SearchByKRS
    {
      get { return status.SearchByKRS; }
    }

    /// <summary>
    /// Dostęp do funkcji sprawdzających status działalności podmiotu
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do funkcji sprawdzających status działalności podmiotu")]
    public bool FuncIsActive
    {
      get { return status.FuncIsActive; }
    }

    /// <summary>
    /// Dostęp do funkcji pobierających dane podmiotu do faktury
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do funkcji pobierających dane podmiotu do faktury")]
    public bool FuncGetInvoiceData
    {
      get { return status.FuncGetInvoiceData; }
    }

    /// <summary>
    /// Dostęp do funkcji pobierających pełne dane podmiotu
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do funkcji pobierających pełne dane podmiotu")]
    public bool FuncGetAllData
    {
      get { return status.FuncGetAllData; }
    }

    /// <summary>
    /// Dostęp do funkcji sprawdzających status podmiotu w systemie VIES
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do funkcji sprawdzających status podmiotu w systemie VIES")]
    public bool FuncGetVIESData
    {
      get { return status.FuncGetVIESData; }
    }

    /// <summary>
    /// Dostęp do funkcji sprawdzających status podmiotu w rejestrze VAT
    /// </summary>
    [Category("Funkcjonalność")]
    [DisplayName("Dostęp do funkcji sprawdzających status podmiotu w rejestrze VAT")]
    public bool FuncGetVATStatus
    {
      get { return status.FuncGetVATStatus; }
    }

    /// <summary>
    /// Ilość wykonanych zapytań o dane podmiotu do faktury
    /// </summary>
    [Category("Rozliczenie")]
    [DisplayName("Ilość wykonanych zapytań o dane podmiotu do faktury")]
    public int InvoiceDataCount
    {
      // Category "Rozliczenie" holds usage counters for the current billing month.
      get { return status.InvoiceDataCount; }
    }

    /// <summary>
    /// Ilość wykonanych zapytań o pełne dane podmiotu
    /// </summary>
    [Category("Rozliczenie")]
    [DisplayName("Ilość wykonanych zapytań o pełne dane podmiotu")]
    public int AllDataCount
    {
      get { return status.AllDataCount; }
    }

    /// <summary>
    /// Ilość wykonanych zapytań o status działalności podmiotu
    /// </summary>
    [Category("Rozliczenie")]
    [DisplayName("Ilość wykonanych zapytań o status działalności podmiotu")]
    public int FirmStatusCount
    {
      get { return status.FirmStatusCount; }
    }

    /// <summary>
    /// Ilość wykonanych zapytań o status podmiotu w rejestrze VAT
    /// </summary>
    [Category("Rozliczenie")]
    [DisplayName("Ilość wykonanych zapytań o status podmiotu w rejestrze VAT")]
    public int VATStatusCount
    {
      get { return status.VATStatusCount; }
    }

    /// <summary>
    /// Ilość wykonanych zapytań o status podmiotu w systemie VIES
    /// </summary>
    [Category("Rozliczenie")]
    [DisplayName("Ilość wykonanych zapytań o status podmiotu w systemie VIES")]
    public int VIESStatusCount
    {
      get { return status.VIESStatusCount; }
    }

    /// <summary>
    /// Całkowita ilość wykonanych zapytań w bieżącym miesiącu
    /// </summary>
    [Category("Rozliczenie")]
    [DisplayName("Całkowita ilość wykonanych zapytań w bieżącym miesiącu")]
    public int TotalCount
    {
      // Taken directly from the status. It is not computed as the sum of the per-kind counters
      // above.
      get { return status.TotalCount; }
    }

    /// <summary>
    /// The status is stored by reference without a null check. A null argument fails only later, on
    /// the first property read.
    /// </summary>
    public Account(AccountStatus status)
    {
      this.status = status;
    }
  }
}
