/*
 * Builds corporate-action records from either an exchange and an integer date, or from eight text
 * fields that are trimmed and parsed into typed properties. The parsing constructor reports
 * success through CAStatus rather than by throwing.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    [Serializable()]
    public class CorporateActionDerived : CorporateAction
    {
        public CorporateActionDerived()
        {
        }

        public CorporateActionDerived(string exchange, int date)
        {
            // A null exchange throws at Trim before Date is assigned; the exception is logged and
            // the object is left only partly set.
            try
            {
                Exchange = exchange.Trim();
                Date = date;
            }
            catch (Exception ex)
            {
                DataLogger.LogErrorMessage(GeneralEvents.Reference, null, "CorporateActionDerived error: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        public CorporateActionDerived(string exchange, string scripName, string type, string date, string newQty, string oldQty, string premium, string factor)
        {
            // CAStatus starts false and becomes true only after every parse succeeds. On any
            // failure, properties set before it keep their values, nothing is logged, and CAStatus
            // stays false.
            CAStatus = false;

            try
            {
                Exchange = exchange.Trim();
                ScripName = scripName.Trim();
                ScripCode = GetScripCode(ScripName, Exchange);
                Type = type.Trim();
                Date = int.Parse(date.Trim());
                NewQty = int.Parse(newQty.Trim());
                OldQty = int.Parse(oldQty.Trim());
                // decimal.Parse and int.Parse use the current culture, so the separators in
                // premium and factor must match it.
                Premium = decimal.Parse(premium.Trim());
                Factor = decimal.Parse(factor.Trim());
                CAStatus = true;
            }
            catch (Exception)
            {
                CAStatus = false;
            }
        }

        public string Exchange{ set; get; }

        public string ScripName{ set; get; }

        public string CAScripCode{ set; get; }

        public string InstrumentType { get; set; }

        public int CAAnnouncmentDate { get; set; }

        public string DerivedNewBCDtFmGditIfk { get; set; }

        public string CoID { get; set; }

        public string Market { get; set; }
    }
}
