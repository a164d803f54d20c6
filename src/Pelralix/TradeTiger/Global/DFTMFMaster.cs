/*
 * An MF master request whose mask is fixed at 1, with a digit count of 1.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTMFMaster
    {
        public int Version;
        /// <summary>
        /// Converted each time an instance is created, so the constant must convert to an Int16 or
        /// construction throws.
        /// </summary>
        public Int16 Exchange = Convert.ToInt16(Constants.DFTMFEXCode);
        public Int64 req = 1L;
        public int digits = 1;
        public DFTMFMaster() { }
        public DFTMFMaster(int Version)
        {
            this.Version = Version;
        }
    }
}
