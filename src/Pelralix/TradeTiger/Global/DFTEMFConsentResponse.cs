/*
 * Holds a status code and an error message text as plain public fields.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTEMFConsentResponse
    {
        public Int16 Status;
        public string ErrorMessage;
    }
}
