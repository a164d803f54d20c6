/*
 * A mutable option record used by OptionGreeksCalculator, which reads prices, rate, days, type and
 * Ltp from it and writes the Greeks and CalcValue back.
 */
namespace Pelralix.TradeTiger.SheruAmibroker
{
    public class greeks
    {
       public int token;
       public double strikeprice;
       public string underlying;
       public int futtoken;
       public double delta;
       public double gamma;
       public double theta;
       public double vega;
       public string expiry;
       public double rho;
       public double volatility;
       /// <summary>
       /// In days; the calculator divides by 365 to get years.
       /// </summary>
       public double daysrem;
       public string optiontype;
       public double Ltp;
       public double CalcValue;
       public double spotprice ;
       public double vanna;
       public double volga;
       public double dvegadtime;
       public int qty;
       public double interestrate;
       public string exchg;
    }

}
