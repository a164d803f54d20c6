/*
 * Implements IExecute for the VirtualCommodity option and carries one report DataRow, which stays
 * null until a caller assigns Data.
 */
namespace Pelralix.TradeTiger.OrderReport
{
  using System.Data;
  using Global;

  public class FundTransferVC : IExecute
  {
    private DataRow data = null;

    public ReportOptions rptCommand
    {
      get { return ReportOptions.VirtualCommodity; }
    }

    public DataRow Data
    {
      get { return this.data; }
      set { this.data = value; }
    }

    public void Execute()
    {
    }
  }
}
