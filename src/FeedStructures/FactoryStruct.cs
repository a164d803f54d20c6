/*
 * Maps a name or an exchange code to a newly built message object. FactoryStruct picks a message
 * type by its text name, while Factory7211 and Factory7210 pick a 7211 or 7210 implementation by
 * exchange code. Each call builds a new instance, so results share no state. Keys that match no
 * case, including null, fall to default and return null, so callers must check the result.
 * Matching is an exact, case-sensitive string comparison.
 */
using System;

namespace FeedStructures
{
    public sealed class FactoryStruct
    {
        /// <summary>
        /// The private constructor prevents instances, so all access goes through GetStructure.
        /// </summary>
        private FactoryStruct()
        {
        }

        public static IStruct GetStructure(string structName)
        {
            IStruct typeObj = null;
            try
            {
                // Several keys map to chart classes named by a number rather than by the key, for
                // example "IntradayGraph" yields Chart3013 and "DailyGraph" yields Chart3012; only
                // the exact spelling listed is accepted, so "ohlc" returns null.
                switch (structName)
                {
                    case "MarketSummary":
                        typeObj = new MarketSummary();
                        break;
                    case "GraphAverage":
                        typeObj = new Chart3026();
                        break;
                    case "IntradayGraph":
                        typeObj = new Chart3013();
                        break;
                    case "DailyGraph":
                        typeObj = new Chart3012();
                        break;
                    case "DailyOIGraph":
                        typeObj = new Chart3025();
                        break;
                    case "ScripMaster":
                        typeObj = new ScripDetails();
                        break;
                    case "HolidayMaster":
                        typeObj = new HolidayMaster();
                        break;
                    case "OIGraph":
                        typeObj = new Chart3021();
                        break;
                    case "CA":
                        typeObj = new CorparateAction();
                        break;
                    case "CAFull":
                        typeObj = new CorparateActionFull();
                        break;
                    case "OHLC":
                        typeObj = new OHLC();
                        break;
                    case "TickQuery":
                        typeObj = new TickQuery();
                        break;
                    case "Ticker":
                        typeObj = new Ticker();
                        break;
                    case "ActionWatch":
                        typeObj = new ActionWatch();
                        break;
                    case "Volatility":
                        typeObj = new Volatility();
                        break;
                    case "DeliveryPercentage":
                        typeObj = new DeliveryPercentage();
                        break;
                    case "PutCallRatio":
                        typeObj = new PutCallRatio();
                        break;
                    case "PCR":
                        typeObj = new PCR3038();
                        break;
                    case "ExchangeIndexMap":
                        typeObj = new ExchangeIndexMap();
                        break;
                    case "MarketStatus":
                        typeObj = new MarketStatus();
                        break;
                    case "RN7213":
                        typeObj = new RN7213();
                        break;
                    case "MarketMessage":
                        typeObj = new MarketMessage();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack trace and logs nothing here, so a failing
                // constructor reaches the caller unchanged.
                throw;
            }

            return typeObj;
        }
    }

    public sealed class Factory7211
    {
        private Factory7211()
        {
        }

        public static IStructBase Get7211(string exchange)
        {
            IStructBase typeObj = null;
            try
            {
                // Five exchange codes share the NC7211 layout and two share RN7211; any other code
                // yields null.
                switch (exchange)
                {
                    case "NC":
                    case "NF":
                    case "BC":
                    case "MX":
                    case "NX":
                        typeObj = new NC7211();
                        break;
                    case "RM":
                    case "RN":
                        typeObj = new RN7211();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // Returned through the IStructBase interface, so callers see only the shared
            // serialization members.
            return typeObj;
        }
    }

    public sealed class Factory7210
    {
        private Factory7210()
        {
        }

        public static I7210 Get7210(string exchange)
        {
            I7210 typeObj = null;
            try
            {
                // Uses the same grouping as Factory7211: NC, NF, BC, MX and NX give NC7210, and RM
                // and RN give RN7210. An exchange that needs both message types must be added to
                // both factories.
                switch (exchange)
                {
                    case "NC":
                    case "NF":
                    case "BC":
                    case "MX":
                    case "NX":
                        typeObj = new NC7210();
                        break;
                    case "RM":
                    case "RN":
                        typeObj = new RN7210();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // Null here means the exchange code has no 7210 implementation.
            return typeObj;
        }
    }
}
