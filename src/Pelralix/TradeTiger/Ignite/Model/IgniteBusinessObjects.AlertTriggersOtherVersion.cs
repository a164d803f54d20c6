/*
 * Finds a stored call alert or hit-list alert by id, runs the handler picked by a trigger name,
 * then walks a chain of boolean time checks and calls the validation method only when every check
 * returned false. Each public method holds the lock on its own list for the whole lookup, dispatch
 * and check sequence, so other code locking the same list waits until it ends. The six private
 * lookups map an exchange segment string to one per-segment flag of IgniteSettings.Instance,
 * returning true for NSE_COMMODITY and false for unlisted segments. Failures are reported through
 * GeneralEvents.Reference.HandleException, not thrown to the caller.
 */
using System;
using System.Linq;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.ViewModel;


namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        //Summary:
        //        To execute function to get Ignite Response for Ignite Call Alert

        public void UpdateAndGetIgniteCallAlert(int callId, string et)
        {
            // Any exception from the lookup, the parse or a handler is caught below and reported;
            // the method returns nothing, so the caller gets no sign that the alert was not
            // processed.
            try
            {
                // The lock covers the lookup and every later step; if an exception escapes,
                // leaving the lock statement releases it before the catch runs.
                lock (callAlerts)
                {
                    // Get Ignite Call Alert object which is stored in the list.
                    CIgniteCallAlert ignArgs = callAlerts.FirstOrDefault(c => c.IgcCallID == callId);
                    // FirstOrDefault returns the first alert whose IgcCallID matches, so with
                    // duplicate ids only the earliest in the list is updated; an unknown id gives
                    // null and nothing else happens.
                    if (ignArgs != null)
                    {
                        // Enum.Parse is case-sensitive and throws for a null string or a name that
                        // is not an eTrigger member, which lands in the catch; a numeric string
                        // parses even when no member has that value. A name that parses but has no
                        // case here, such as Bonanza, runs no handler but still goes through the
                        // time checks below.
                        switch ((Constants.eTrigger) Enum.Parse(typeof (Constants.eTrigger), et))
                        {
                            // Each handler receives the found alert object itself, not a copy, so
                            // whatever it changes is visible to later readers of callAlerts; every
                            // call passes false as the second argument.
                            case Constants.eTrigger.DimondCall:
                                    DimondCa(ignArgs, false);
                                break;
                            case Constants.eTrigger.TrippleDimondCall:
                                    TripDimondCa(ignArgs, false);
                                break;
                            case Constants.eTrigger.MajesticDimondCall:
                                    MajDimondCa(ignArgs, false);
                                break;
                            case Constants.eTrigger.HeatCall:
                                    HeatCa(ignArgs, false);
                                break;
                            case Constants.eTrigger.DiamondHeatCall:
                                    DimondHCa(ignArgs, false);
                                break;
                            case Constants.eTrigger.AskMoveCall:
                                    AskMoveCa(ignArgs, false);
                                break;
                        }

                        // The checks form a chain: each runs only when the one before returned
                        // false, and the first true ends it. Their order therefore decides which
                        // check takes effect when more than one would return true, and reordering
                        // them changes behaviour.
                        if (!TimeISBetweenFo(ignArgs))
                        {
                            if (!TimeISBetweenNonFo(ignArgs))
                            {
                                if (!TimeISBetweenMcxFo(ignArgs))
                                {
                                    if (!TimeISBetAnalystCurr(ignArgs))
                                    {
                                        if (!TimeISBetAnalystBse(ignArgs))
                                        {
                                            if (!TimeISBetAnalystNse(ignArgs))
                                            {
                                                // Reached only when all six time checks returned
                                                // false; the whole callAlerts list is passed along
                                                // with the found alert, still under the lock.
                                                bool agd = isValidateAnalysit(callAlerts, ignArgs);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This path uses the short WriteToXml overload, while the private lookups also
                // pass ErrorHandler.Successful and the method name and position taken from the
                // exception.
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex));
            }
        }

        //Summary:
        //        To execute function to get Ignite Response for Ignite HL Alert

        public void UpdateAndGetIgniteHLAlert(int callId, string et)
        {
            // Same pattern as the call alert path, but over hlAlerts, matched on IgcHitListID,
            // with the hit-list triggers and a chain of four checks.
            try
            {
                lock (hlAlerts)
                {
                    // Get Ignite HL Alert object which is stored in the list.
                    CIgniteHLAlert ignArgs = hlAlerts.FirstOrDefault(c => c.IgcHitListID == callId);
                    // The first match on IgcHitListID wins when ids repeat; an unknown id leaves
                    // the list untouched and skips all later steps.
                    if (ignArgs != null)
                    {
                        // Call triggers such as DimondCall parse here but have no case, so no
                        // handler runs while the checks below still do; an unparsable name throws
                        // into the catch.
                        switch ((Constants.eTrigger)Enum.Parse(typeof(Constants.eTrigger), et))
                        {
                            case Constants.eTrigger.Bonanza:
                                Bonanza(ignArgs, false);
                                break;
                            case Constants.eTrigger.BigBull:
                                BigBull(ignArgs, false);
                                break;
                            case Constants.eTrigger.Solgama:
                                Solgama(ignArgs, false);
                                break;
                            case Constants.eTrigger.DimondBonanza:
                                DimondBonanza(ignArgs, false);
                                break;
                        }

                        // Nested as in the call path: a check runs only after every earlier one
                        // returned false, so TimeISWithinBsFo is never consulted once
                        // TimeISWithinBection returns true.
                        if (!TimeISWithinBection(ignArgs))
                        {
                            if (!TimeISWithinBsFo(ignArgs))
                            {
                                if (!TimeISWithinFoBsCurr(ignArgs))
                                {
                                    if (!TimeISWithinNonFoBS(ignArgs))
                                    {
                                        // Reached only when all four checks returned false;
                                        // hlAlerts is passed whole together with the found alert,
                                        // still locked.
                                        var agf = isValidateHgl(hlAlerts, ignArgs);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex));
            }
        }


        /// <summary>
        /// Returns the isIcSw flag of IgniteSettings.Instance for the segment's exchange family,
        /// with several spellings of a segment sharing one flag. Example: ConfigurableAlert.MCXFO
        /// and ConfigurableAlert.MCX_FO both read isIcSwMcxfo.
        /// </summary>
        private bool IsNcaSw(string exchangeSegment)
        {
            try
            {
                // A string switch compares ordinally and case-sensitively; a null segment matches
                // no case, falls to default and returns false without an exception.
                switch (exchangeSegment)
                {
                    // IC Setting.
                    case ConfigurableAlert.NSE:
                    case ConfigurableAlert.NSE_EQ:
                        return IgniteSettings.Instance.isIcSwNse;
                    case ConfigurableAlert.BSE:
                    case ConfigurableAlert.BSE_EQ:
                        return IgniteSettings.Instance.isIcSwBse;
                    case ConfigurableAlert.NSEFO:
                        return IgniteSettings.Instance.isIcSwNsefo;
                    case ConfigurableAlert.NSECURR:
                    case ConfigurableAlert.NSE_CURR:
                    case ConfigurableAlert.NSE_CDS:
                        // Three segment constants share the single NSE currency flag.
                        return IgniteSettings.Instance.isIcSwNseCurr;
                    case ConfigurableAlert.NSE_COMMODITY:
                        // NSE_COMMODITY has no settings flag and is always reported as enabled.
                        return true;
                    case ConfigurableAlert.MCXFO:
                    case ConfigurableAlert.MCX_FO:
                        return IgniteSettings.Instance.isIcSwMcxfo;
                    case ConfigurableAlert.MCX_CURR:
                        return IgniteSettings.Instance.isIcSwMcxCurr;
                    case ConfigurableAlert.NCDXFO:
                    case ConfigurableAlert.NCDX_FO:
                        return IgniteSettings.Instance.isIcSwNcdxfo;
                    // Any segment not listed above gives false, so a new segment constant needs
                    // its own case here and in each sibling lookup.
                    default: return false;
                }
            }
            catch (Exception ex)
            {
                // Logged with ErrorHandler.Successful plus the method name and position read from
                // the exception.
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                // A failure yields the same false as an unknown segment, so callers cannot tell
                // the two apart.
                return false;
            }
        }

        /// <summary>
        /// Same segment mapping as IsNcaSw but reading the isIcIn flags, so the Sw and In variants
        /// can be set separately per segment.
        /// </summary>
        private bool IsNcaIn(string exchangeSegment)
        {
            try
            {
                switch (exchangeSegment)
                {
                    // IC Setting.
                    case ConfigurableAlert.NSE:
                    case ConfigurableAlert.NSE_EQ:
                        return IgniteSettings.Instance.isIcInNse;
                    case ConfigurableAlert.BSE:
                    case ConfigurableAlert.BSE_EQ:
                        return IgniteSettings.Instance.isIcInBse;
                    case ConfigurableAlert.NSEFO:
                        return IgniteSettings.Instance.isIcInNsefo;
                    case ConfigurableAlert.NSECURR:
                    case ConfigurableAlert.NSE_CURR:
                    case ConfigurableAlert.NSE_CDS:
                        return IgniteSettings.Instance.isIcInNseCurr;
                    case ConfigurableAlert.NSE_COMMODITY:
                        // As in every lookup here, NSE_COMMODITY bypasses settings and returns
                        // true.
                        return true;
                    case ConfigurableAlert.MCXFO:
                    case ConfigurableAlert.MCX_FO:
                        return IgniteSettings.Instance.isIcInMcxfo;
                    case ConfigurableAlert.MCX_CURR:
                        return IgniteSettings.Instance.isIcInMcxCurr;
                    case ConfigurableAlert.NCDXFO:
                    case ConfigurableAlert.NCDX_FO:
                        return IgniteSettings.Instance.isIcInNcdxfo;
                    default: return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                // Failure maps to false, the same as an unlisted segment.
                return false;
            }
        }

        /// <summary>
        /// Same segment mapping, reading the isIp flags; NSE and NSE_EQ both read isIpNse, BSE and
        /// BSE_EQ both read isIpBse.
        /// </summary>
        private bool IsNxchCa(string exchangeSegment)
        {
            try
            {
                switch (exchangeSegment)
                {
                    // IC Setting. 
                    case ConfigurableAlert.NSE:
                    case ConfigurableAlert.NSE_EQ:
                        return IgniteSettings.Instance.isIpNse;
                    case ConfigurableAlert.BSE:
                    case ConfigurableAlert.BSE_EQ:
                        return IgniteSettings.Instance.isIpBse;
                    case ConfigurableAlert.NSEFO:
                        return IgniteSettings.Instance.isIpNsefo;
                    case ConfigurableAlert.NSECURR:
                    case ConfigurableAlert.NSE_CURR:
                    case ConfigurableAlert.NSE_CDS:
                        // NSECURR, NSE_CURR and NSE_CDS all resolve to isIpNseCurr.
                        return IgniteSettings.Instance.isIpNseCurr;
                    case ConfigurableAlert.NSE_COMMODITY:
                        return true;
                    case ConfigurableAlert.MCXFO:
                    case ConfigurableAlert.MCX_FO:
                        return IgniteSettings.Instance.isIpMcxfo;
                    case ConfigurableAlert.MCX_CURR:
                        return IgniteSettings.Instance.isIpMcxCurr;
                    case ConfigurableAlert.NCDXFO:
                    case ConfigurableAlert.NCDX_FO:
                        return IgniteSettings.Instance.isIpNcdxfo;
                    default: return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                // Failure maps to false, the same as an unlisted segment.
                return false;
            }
        }

        /// <summary>
        /// Same segment mapping, reading the isMo flags; NCDXFO and NCDX_FO both read isMoNcdxfo.
        /// </summary>
        private bool IsNxchHl(string exchangeSegment)
        {
            try
            {
                switch (exchangeSegment)
                {
                    // IC Setting.
                    case ConfigurableAlert.NSE:
                    case ConfigurableAlert.NSE_EQ:
                        return IgniteSettings.Instance.isMoNse;
                    case ConfigurableAlert.BSE:
                    case ConfigurableAlert.BSE_EQ:
                        return IgniteSettings.Instance.isMoBse;
                    case ConfigurableAlert.NSEFO:
                        return IgniteSettings.Instance.isMoNsefo;
                    case ConfigurableAlert.NSECURR:
                    case ConfigurableAlert.NSE_CURR:
                    case ConfigurableAlert.NSE_CDS:
                        return IgniteSettings.Instance.isMoNseCurr;
                    case ConfigurableAlert.NSE_COMMODITY:
                        // Returns true regardless of any isMo setting.
                        return true;
                    case ConfigurableAlert.MCXFO:
                    case ConfigurableAlert.MCX_FO:
                        return IgniteSettings.Instance.isMoMcxfo;
                    case ConfigurableAlert.MCX_CURR:
                        return IgniteSettings.Instance.isMoMcxCurr;
                    case ConfigurableAlert.NCDXFO:
                    case ConfigurableAlert.NCDX_FO:
                        return IgniteSettings.Instance.isMoNcdxfo;
                    default: return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                // Failure maps to false, the same as an unlisted segment.
                return false;
            }
        }

        /// <summary>
        /// Same segment mapping, reading the isIlIn flags; together with IsNxchSw it forms the In
        /// and Sw pair for the isIl flags, as IsNcaIn and IsNcaSw do for isIc.
        /// </summary>
        private bool IsNxch(string exchangeSegment)
        {
            try
            {
                switch (exchangeSegment)
                {
                    // IC Setting. 
                    case ConfigurableAlert.NSE:
                    case ConfigurableAlert.NSE_EQ:
                        return IgniteSettings.Instance.isIlInNse;
                    case ConfigurableAlert.BSE:
                    case ConfigurableAlert.BSE_EQ:
                        return IgniteSettings.Instance.isIlInBse;
                    case ConfigurableAlert.NSEFO:
                        return IgniteSettings.Instance.isIlInNsefo;
                    case ConfigurableAlert.NSECURR:
                    case ConfigurableAlert.NSE_CURR:
                    case ConfigurableAlert.NSE_CDS:
                        return IgniteSettings.Instance.isIlInNseCurr;
                    case ConfigurableAlert.NSE_COMMODITY:
                        // Returns true regardless of any isIlIn setting.
                        return true;
                    case ConfigurableAlert.MCXFO:
                    case ConfigurableAlert.MCX_FO:
                        return IgniteSettings.Instance.isIlInMcxfo;
                    case ConfigurableAlert.MCX_CURR:
                        return IgniteSettings.Instance.isIlInMcxCurr;
                    case ConfigurableAlert.NCDXFO:
                    case ConfigurableAlert.NCDX_FO:
                        return IgniteSettings.Instance.isIlInNcdxfo;
                    default: return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                // Failure maps to false, the same as an unlisted segment.
                return false;
            }
        }

        /// <summary>
        /// Same segment mapping, reading the isIlSw flags; MCX_CURR has its own flag,
        /// isIlSwMcxCurr, separate from the MCXFO and MCX_FO pair.
        /// </summary>
        private bool IsNxchSw(string exchangeSegment)
        {
            try
            {
                switch (exchangeSegment)
                {
                    // IC Setting. 
                    case ConfigurableAlert.NSE:
                    case ConfigurableAlert.NSE_EQ:
                        return IgniteSettings.Instance.isIlSwNse;
                    case ConfigurableAlert.BSE:
                    case ConfigurableAlert.BSE_EQ:
                        return IgniteSettings.Instance.isIlSwBse;
                    case ConfigurableAlert.NSEFO:
                        return IgniteSettings.Instance.isIlSwNsefo;
                    case ConfigurableAlert.NSECURR:
                    case ConfigurableAlert.NSE_CURR:
                    case ConfigurableAlert.NSE_CDS:
                        return IgniteSettings.Instance.isIlSwNseCurr;
                    case ConfigurableAlert.NSE_COMMODITY:
                        // Returns true regardless of any isIlSw setting.
                        return true;
                    case ConfigurableAlert.MCXFO:
                    case ConfigurableAlert.MCX_FO:
                        return IgniteSettings.Instance.isIlSwMcxfo;
                    case ConfigurableAlert.MCX_CURR:
                        return IgniteSettings.Instance.isIlSwMcxCurr;
                    case ConfigurableAlert.NCDXFO:
                    case ConfigurableAlert.NCDX_FO:
                        return IgniteSettings.Instance.isIlSwNcdxfo;
                    default: return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, ErrorHandler.WriteToXml(ex, ErrorHandler.Successful, ErrorHandler.GetCurrentMethodName(ex),
                    ErrorHandler.GetCurrentLineNumber(ex)));
                // Failure maps to false, the same as an unlisted segment.
                return false;
            }
        }



    }
}
