/*
 * Serializable record of a special trading day for an exchange, held entirely as strings; nothing
 * here parses the date or times.
 */
using System;


namespace Pelralix.TradeTiger.Global
{
      [Serializable]
    public class SpecialDaysData
      {
          /// <summary>
          /// These four start as empty strings, while the auto-properties ExCode, Time, Message and
          /// IsTradingIsOn start null.
          /// </summary>
          private string exchange = string.Empty;
          private string date = String.Empty;
          private string startTime = String.Empty;
          private string endTime = String.Empty;

          public String Exchange
          {
              get { return exchange; }
              set { exchange = value; }
          }

          public String Date
          {
              get { return date; }
              set { date = value; }
          }

          public String StartTime
          {
              get { return startTime; }
              set { startTime = value; }
          }

          public String EndTime
          {
              get { return endTime; }
              set { endTime = value; }
          }

          public String ExCode { get; set; }

          public String Time { get; set; }

          public String Message { get; set; }

          /// <summary>
          /// Held as text rather than a bool, so callers compare or parse it themselves.
          /// </summary>
          public String IsTradingIsOn { get; set; }
    }
}
