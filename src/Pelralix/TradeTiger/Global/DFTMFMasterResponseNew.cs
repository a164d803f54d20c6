/*
 * Same single string payload as DFTMFMasterResponse, plus an int Version.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTMFMasterResponseNew
    {
        public string MFString;
        public int Version;
    }
}
