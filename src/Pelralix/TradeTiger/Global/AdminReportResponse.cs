/*
 * Splits a pipe-delimited response into Records and sets IsParsed only after the split succeeds; a
 * failed split, such as on a null argument, is logged and leaves IsParsed false.
 */
namespace Pelralix.TradeTiger.Global
{
  using System;

  public class AdminReportResponse
  {
    private bool isParsed;
    public object[] Records;
    public AdminReportResponse(string param)
    {
      try
      {
        this.isParsed = false;
        this.Records = param.Split('|');
        this.isParsed = true;
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.WriteLog(this, ex.ToString());
      }
    }

    public bool IsParsed
    {
      get { return this.isParsed; }
      set { this.isParsed = value; }
    }
  }
}
