using Pelralix.TradeTiger.ExchangeIndices;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
		public Unlock Unlock
		{
			get
			{
				return this.unlock;
			}
			set
			{
				this.unlock = value;
			}
		}

        /// <summary>
        /// The unlock dialog's unlock click. It keeps the lock in force:
        /// nothing is checked, so MainWindow.IsUnlockSucces stays false.
        /// </summary>
        private void Unlock_OnUnlockClick(string sender)
        {
        }
    }
}
