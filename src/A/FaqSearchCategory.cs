/*
 * Builds an observable list of FAQ entries from the raw text of a search input and reports changes
 * to bound views through PropertyChanged. C runs LNPB.A on the list and HOQB.A with Collapsed,
 * then looks the text up in Tools.SearchData.DicFAQs and adds one Tools.FAQs per returned
 * question. IsVisible is worked out from the list on every read, so it has no stored state.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using Tools = Pelralix.TradeTiger.Tools;

namespace A
{
    internal class FaqSearchCategory : UDPB, INotifyPropertyChanged
    {
        public FaqSearchCategory()
        {
            result = new ObservableCollection<AEPB>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                CMPB.A(PropertyChanged, this, DMPB.A(propertyName));
            }
        }

        public string Header => XDPB.J;

        public Visibility IsVisible
        {
            get { return MNPB.A(result) == 0 ? Visibility.Collapsed : Visibility.Visible; }
        }

        public ObservableCollection<AEPB> Result => result;

        /// <summary>
        /// Assigned only in the constructor; C works on this same instance, so views bound to
        /// Result keep one collection.
        /// </summary>
        private ObservableCollection<AEPB> result;

        /// <summary>
        /// If the GBQB.A lookup fails, the list is left as LNPB.A left it and the notification at
        /// the end still fires.
        /// </summary>
        public void C(Tools.SmartSearchInput input, bool showAll)
        {
            LNPB.A(result);
            HOQB.A(this, Visibility.Collapsed);
            List<string> questions = HBQB.A();
            if (GBQB.A(Tools.SearchData.DicFAQs, GNPB.A(input.RawText)))
            {
                IOQB.A(Tools.SearchData.DicFAQs, GNPB.A(input.RawText), ref questions);
                // Returning here skips the closing OnPropertyChanged, so bound views get no change
                // notice for this call.
                if (questions == null)
                {
                    return;
                }
                foreach (string question in questions)
                {
                    // The check runs before each add; with showAll true it never fires and every
                    // question goes through GOQB.A, FOQB.A and QNPB.A.
                    if (MNPB.A(result) == 3 && !showAll)
                    {
                        HOQB.A(this, Visibility.Visible);
                        break;
                    }
                    Tools.FAQs faq = GOQB.A();
                    FOQB.A(faq, question);
                    QNPB.A(result, faq);
                }
            }
            OnPropertyChanged(AJPB.A(461));
        }

        private Visibility isMoreTextVisible;
        public Visibility IsMoreTextVisible
        {
            get { return isMoreTextVisible; }
            // Notifies on every set, even when the value is unchanged.
            set { isMoreTextVisible = value; OnPropertyChanged(AJPB.A(536)); }
        }
    }
}
