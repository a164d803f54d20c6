/*
 * Holds one cue type as a byte id and a display name, both plain get/set fields with no checks.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    public class StockViewTodaysCueMaster
    {
        private byte cueTypeId;
        private string cueTypeName;

        /// <summary>
        /// Being a byte, the id is limited to 0 through 255.
        /// </summary>
        public byte CueTypeId
        {
            get
            {
                return this.cueTypeId;
            }
            set
            {
                this.cueTypeId = value;
            }
        }

        public string CueTypeName
        {
            get
            {
                return this.cueTypeName;
            }

            set
            {
                this.cueTypeName = value;
            }
        }
    }
}
