using Pelralix.TradeTiger.Global;
using OT = Pelralix.TradeTiger.Global.OTDisclaimer;
using System;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Order
{
    internal class OTADisclaimerViewModel
    {
        public delegate void NavigateURLHandler(Constants.LinkName url, Constants.BrowserOption option);
        public event NavigateURLHandler NavigateURL;

        GlobalRelayCommand _Agree;
        public GlobalRelayCommand Agree
        {
            get { return _Agree; }
            private set { _Agree = value; }
        }
        GlobalRelayCommand _DisAgree;
        public GlobalRelayCommand DisAgree
        {
            get { return _DisAgree; }
            private set { _DisAgree = value; }
        }
        Action mCloseAction;
        public Action CloseAction
        {
            get { return mCloseAction; }
            set { mCloseAction = value; }
        }

        GlobalRelayCommand _Link;
        public GlobalRelayCommand DisLink
        {
            get { return _Link; }
            private set { _Link = value; }
        }

        public OTADisclaimerViewModel()
        {
            Agree = new GlobalRelayCommand(this.Agree_Pressed);
            DisAgree = new GlobalRelayCommand(this.DisAgree_Pressed);
            DisLink = new GlobalRelayCommand(this.DisLink_Pressed);
        }

        private void Agree_Pressed(object obj)
        {
            // Records acceptance and saves settings before the shared close path runs, so that
            // path reads the saved true value.
            OT.dicDisclaimer[AppConstants.DISCLAIMEROTA] = true;
            Common.SaveSetting();
            this.DisAgree_Pressed(null);
        }

        private void DisAgree_Pressed(object obj)
        {
            // A missing key counts as not agreed.
            bool bAgree = false;
            if (OT.dicDisclaimer.ContainsKey(AppConstants.DISCLAIMEROTA))
            {
                bAgree = OT.dicDisclaimer[AppConstants.DISCLAIMEROTA];
            }

            UAT.OTADisclaimer DisclaimerOTA = new UAT.OTADisclaimer();
            DisclaimerOTA.IsAgree = bAgree;
            GeneralEvents.InvokeSaveDisclaimerOTA(DisclaimerOTA);

            if (CloseAction != null)
            {
                this.CloseAction();
            }
        }

        private void DisLink_Pressed(object param)
        {
            // Convert.ToString turns a null parameter into an empty string, which matches none of
            // the link constants, so nothing opens.
            string str = Convert.ToString(param);

            if (str != null)
            {
                if (str == AppConstants.DISLINKLEVEL1)
                {
                    Process.Start(WebLinks.LinkBKTOrder);
                }
                else if (str == AppConstants.DISLINKLEVEL2)
                {
                    Process.Start(WebLinks.LinkMyGTD);
                }
                else if (str == AppConstants.DISLINKLEVEL3)
                {
                    Process.Start(WebLinks.LinkBKTTSL); 
                }

            }
        }
    }
}
