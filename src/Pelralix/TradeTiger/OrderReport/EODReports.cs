/*
 * Implements IExecute for the EODSummary option, holding only a customer identifier string that
 * stays null until customerId is assigned.
 */
namespace Pelralix.TradeTiger.OrderReport
{
  using Global;

  public class EODReports : IExecute
  {
    private string customerIdValue;

    public ReportOptions rptCommand
    {
      get { return ReportOptions.EODSummary; }
    }

    public string customerId
    {
      get { return this.customerIdValue; }
      set { this.customerIdValue = value; }
    }

    public void Execute()
    {
    }
  }
}
