/*
 * Fills a smart-search result panel with FAQ entries from DecodeHelper: either a short list of all
 * FAQs or the one FAQ that matches a keyword parameter. UpdateResult rebuilds the shared Result
 * collection from a SmartSearchInput. NotifyResult then raises change events so bound views
 * refresh Result and IsVisible. IsMoreClick decides whether the list is capped at three rows and,
 * together with the row count, whether the panel is shown. ClearResult empties the list and resets
 * IsMoreClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    internal class FaqModule : INotifyPropertyChanged, IModule
    {
        public FaqModule()
        {
            // The collection is created once and afterwards only cleared and refilled, so anything
            // bound to Result keeps the same instance.
            this.result = new ObservableCollection<ISearchResult>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string Header
        {
            get
            {
                return "FAQs";
            }
        }

        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.FAQ;
            }
        }

        public int Priority
        {
            get
            {
                return 33;
            }
        }

        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return this.result;
            }
        }

        public ISearchResult SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;
                this.OnPropertyChanged("SelectedItem");
            }
        }

        public Visibility IsVisible
        {
            get
            {
                // An expanded view stays visible even with no rows, so the More state still shows
                // the panel when a search returns nothing.
                if (this.result.Count > 0 || this.IsMoreClick)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public bool IsMoreClick
        {
            get
            {
                return this.isMoreClick;
            }
            set
            {
                this.isMoreClick = value;
                this.OnPropertyChanged("IsMoreClick");
            }
        }

        public Visibility IsMoreTextVisible
        {
            get
            {
                return this.isMoreTextVisible;
            }
            set
            {
                this.isMoreTextVisible = value;
                this.OnPropertyChanged("IsMoreTextVisible");
            }
        }

        public SmartSearchInput InputData
        {
            get
            {
                return this.inputData;
            }
            set
            {
                this.inputData = value;
                this.OnPropertyChanged("InputData");
            }
        }

        public bool IsNoRecordsFound
        {
            get
            {
                // Always false here, so this panel never signals an empty-result state.
                return false;
            }
        }

        /// <summary>
        /// Neither keyword method is supported by this module, and calling either throws
        /// NotSupportedException.
        /// </summary>
        public List<KeywordDetail> GetKeywords(string aliasName)
        {
            throw new NotSupportedException();
        }

        public void LoadKeywords()
        {
            throw new NotSupportedException();
        }

        public void UpdateResult(SmartSearchInput data, bool isMoreClick)
        {
            // Old rows are cleared and the More link hidden first; NotifyResult may show the link
            // again at the end.
            this.result.Clear();
            this.InputData = data;
            this.IsMoreTextVisible = Visibility.Collapsed;
            List<FAQ> list = null;
            // Without an FAQ entry in data.Modules, no rows are added and only the change
            // notifications at the end run.
            SearchModule searchModule = Enumerable.FirstOrDefault<SearchModule>(data.Modules, (SearchModule d) => d.ModuleName == SS_Modules.FAQ);
            bool flag = searchModule != null;
            bool flag2 = flag;
            if (flag2)
            {
                // The full list is loaded only when the module was not selected by FAQ and no FAQ
                // keyword was given. A keyword is handled by the separate lookup below, so the two
                // ways of adding rows never both run.
                bool flag3 = searchModule.SelectedBy != ModuleSelectedBy.FAQ;
                bool flag4 = flag3;
                if (flag4)
                {
                    bool flag5 = !data.Params.ContainsKey(SS_Params.FAQKeyword);
                    bool flag6 = flag5;
                    if (flag6)
                    {
                        list = DecodeHelper.GetFAQs();
                        bool flag7 = list != null;
                        bool flag8 = flag7 && list.Count > 0;
                        bool flag9 = flag8;
                        if (flag9)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                // The cap reads the IsMoreClick property as it stood before this
                                // call. Example: with 5 FAQs and IsMoreClick false, three rows are
                                // added; at i = 3 the count is 3, so the More link shows and the
                                // loop stops. With exactly 3 FAQs the loop ends before this check
                                // fires, and the link stays hidden.
                                bool flag10 = this.result.Count == 3 && !this.IsMoreClick;
                                bool flag11 = flag10;
                                if (flag11)
                                {
                                    this.IsMoreTextVisible = Visibility.Visible;
                                    break;
                                }
                                this.result.Add(new SS_FAQsModel
                                {
                                    FAQheading = list[i].Heading,
                                    FAQdesc = list[i].Description,
                                    FAQtop = list[i].IsTop
                                });
                            }
                        }
                    }
                }
                bool flag12 = Enumerable.Count<KeyValuePair<SS_Params, string>>(data.Params) > 0 && data.Params.ContainsKey(SS_Params.FAQKeyword);
                bool flag13 = flag12;
                if (flag13)
                {
                    // The keyword is passed through AssistantClass.FormatKeyword before the
                    // lookup. If nothing matches, nothing is added, so the list can stay empty.
                    FAQ faq = DecodeHelper.GetFAQ(AssistantClass.FormatKeyword(data.Params[SS_Params.FAQKeyword]));
                    bool flag14 = faq != null;
                    bool flag15 = flag14;
                    if (flag15)
                    {
                        this.result.Add(new SS_FAQsModel
                        {
                            FAQheading = faq.Heading,
                            FAQdesc = faq.Description,
                            FAQtop = faq.IsTop
                        });
                    }
                }
            }
            // This runs on every path, including when no FAQ module was found, so listeners always
            // see the cleared or rebuilt list.
            this.NotifyResult();
        }

        public void ClearResult()
        {
            this.result.Clear();
            this.InputData = null;
            // IsMoreClick is reset before NotifyResult so that NotifyResult does not turn the More
            // text back on.
            this.IsMoreClick = false;
            this.NotifyResult();
        }

        private void NotifyResult()
        {
            // In the expanded state the More text is shown however many rows were added, which
            // overrides the collapse done at the start of UpdateResult.
            bool moreClick = this.IsMoreClick;
            bool flag = moreClick;
            if (flag)
            {
                this.IsMoreTextVisible = Visibility.Visible;
            }
            this.OnPropertyChanged("Result");
            this.OnPropertyChanged("IsVisible");
        }

        private ObservableCollection<ISearchResult> result;

        private ISearchResult selectedItem;

        private bool isMoreClick;

        private Visibility isMoreTextVisible;

        private SmartSearchInput inputData;
    }
}
