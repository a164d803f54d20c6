using System;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using A;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
    /// <summary>
    /// OrderClosureManager
    /// </summary>
    internal class OrderClosureManager
    {
        #region LogonAcceptedEvent
        /// <summary>
        /// LogonAcceptedEvent
        /// </summary>
        /// <param name="url"></param>
        /// <param name="option"></param>
		public delegate void LogonAcceptedEventHandler(LinkName url, BrowserOption option);
        /// <summary>
        /// LogonAcceptedEvent
        /// </summary>
		public event LogonAcceptedEventHandler LogonAcceptedEvent
        {
			add
			{
				LogonAcceptedEventHandler current = _logonAccepted;
				LogonAcceptedEventHandler previous;
				do
				{
					previous = current;
					LogonAcceptedEventHandler combined = (LogonAcceptedEventHandler)Delegate.Combine(previous, value);
					current = System.Threading.Interlocked.CompareExchange<LogonAcceptedEventHandler>(ref _logonAccepted, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				LogonAcceptedEventHandler current = _logonAccepted;
				LogonAcceptedEventHandler previous;
				do
				{
					previous = current;
					LogonAcceptedEventHandler remaining = (LogonAcceptedEventHandler)Delegate.Remove(previous, value);
					current = System.Threading.Interlocked.CompareExchange<LogonAcceptedEventHandler>(ref _logonAccepted, remaining, previous);
				}
				while (current != previous);
			}
		}


		private LogonAcceptedEventHandler _logonAccepted;
        #endregion

        #region Agree
		/// <summary>
		/// Agree
		/// </summary>
		public GlobalRelayCommand Agree
		{
			get => _agree;
            private set => _agree = value;
        }

        /// <summary>
        /// DisAgree
        /// </summary>
		public GlobalRelayCommand DisAgree
		{
			get => _disAgree;
            private set => _disAgree = value;
        }

        /// <summary>
        /// CloseAction
        /// </summary>
		public Action CloseAction
		{
			get => _closeAction;
            set => _closeAction = value;
        }
        #endregion

        #region DisLink
        /// <summary>
        /// DisLink
        /// </summary>
		public GlobalRelayCommand DisLink
		{
			get => _disLink;
            private set => _disLink = value;
        }
        #endregion

		private GlobalRelayCommand _agree;
		private GlobalRelayCommand _disAgree;
        private Action _closeAction;
		private GlobalRelayCommand _disLink;

		#region OrderClosureManager Constructor

		/// <summary>
		/// OrderClosureManager Constructor
		/// </summary>
		public OrderClosureManager()
        {
            this.Agree = new GlobalRelayCommand(new GlobalRelayCommand.ActionCallBack(this.OnAgree));
            this.DisAgree = new GlobalRelayCommand(new GlobalRelayCommand.ActionCallBack(this.OnDisAgree));
            this.DisLink = new GlobalRelayCommand(new GlobalRelayCommand.ActionCallBack(this.OnDisLink));
        }
        #endregion

        /// <summary>
        /// Records agreement for the current key, then reuses OnDisAgree to publish the stored
        /// answer and close the view.
        /// </summary>
        private void OnAgree(object e)
        {
			QPW.A(Pelralix.TradeTiger.Global.OTDisclaimer.dicDisclaimer, QYV.A(), true);
			PPW.A();
			OnDisAgree(null);
		}

		private void OnDisAgree(object e)
        {
            // Defaults to not agreed when no answer is stored for the current key.
            bool flag = false;

            if (WPW.A(Pelralix.TradeTiger.Global.OTDisclaimer.dicDisclaimer, QYV.A()))
            {
                flag = VPW.A(Pelralix.TradeTiger.Global.OTDisclaimer.dicDisclaimer, QYV.A());
            }
			OTADisclaimer otadisclaimer = UPW.A();
			otadisclaimer.IsAgree = flag;
			OTADisclaimer oTADisclaimer = otadisclaimer;
			TPW.A(oTADisclaimer);
			// CloseAction is optional; without it the view stays open.
			if (this.CloseAction != null)
			{
				this.CloseAction();
			}
		}

		/// <summary>
		/// Opens the web page of the selected order link
		/// </summary>
		/// <param name="e"></param>
		private void OnDisLink(object e)
		{
            // The command parameter selects the page. A null or unrecognised value opens nothing.
            var linkString = CLV.A(e);
            if (linkString != null)
            {
                if (linkString == StringDecryptor.Get(25539))
                {
                    WQV.A(Pelralix.TradeTiger.Links.WebLinks.LinkBKTOrder);
                }
                else if (linkString == StringDecryptor.Get(140))
                {
                    WQV.A(Pelralix.TradeTiger.Links.WebLinks.LinkMyGTD);
                }
                else if (linkString == StringDecryptor.Get(25546))
                {
                    WQV.A(Pelralix.TradeTiger.Links.WebLinks.LinkBKTTSL);
                }
            }
		}
	}
}
