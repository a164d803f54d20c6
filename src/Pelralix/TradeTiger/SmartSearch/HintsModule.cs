/*
 * Shows hint rows for the text typed into smart search, read from SearchData.DicHints using the
 * upper-cased, trimmed input as the key. UpdateResult splits the stored value into entries and
 * adds one Hints row per entry to the shared Result collection. It then raises IsVisible so the
 * panel shows or hides. Unlike FaqModule, this class has no module name or priority: reading
 * ModuleName or Priority throws NotSupportedException.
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
    internal class HintsModule : INotifyPropertyChanged, IModule
    {
        public HintsModule()
        {
            // The collection is created once and afterwards only cleared and refilled, so bindings
            // to Result keep the same instance.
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
                return "Hints";
            }
        }

        public SS_Modules ModuleName
        {
            get
            {
                // Reading this throws NotSupportedException, as Priority below also does.
                throw new NotSupportedException();
            }
        }

        public int Priority
        {
            get
            {
                throw new NotSupportedException();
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
                // The panel shows when there are rows, or in the expanded state even when there
                // are none.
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
        /// Neither keyword method is supported here, and calling either throws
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

        /// <summary>
        /// Rebuilds the hint rows for the typed text. The list is cleared before the null check, so
        /// null RawText leaves an empty list and raises an IsVisible change.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMoreClick)
        {
            this.result.Clear();
            // Here the argument is stored in IsMoreClick, and IsMoreTextVisible is only ever set
            // to Collapsed in this class.
            this.IsMoreClick = isMoreClick;
            this.IsMoreTextVisible = Visibility.Collapsed;
            // Starts empty and is overwritten by TryGetValue when the key exists.
            string text = string.Empty;
            bool flag = data.RawText == null;
            if (flag)
            {
                this.OnPropertyChanged("IsVisible");
                return;
            }
            // The input is upper-cased and trimmed for both the check and the fetch, so " hint"
            // and "HINT" find the same entry. When there is no entry, no rows are added and only
            // IsVisible is raised.
            bool flag3 = SearchData.DicHints.ContainsKey(data.RawText.ToUpper().Trim());
            if (flag3)
            {
                bool flag4 = SearchData.DicHints.TryGetValue(data.RawText.ToUpper().Trim(), out text);
                // A key mapped to null returns early without raising IsVisible.
                bool flag5 = text == null;
                if (flag5)
                {
                    return;
                }
                // The stored value is a comma-separated list of entries, and each entry is split
                // on '|' into instruments (part 0) and commands (part 1).
                string[] array = text.Split(new char[]
                {
                    ','
                });
                int num = 0;
                while (num < array.Count<string>())
                {
                    string[] array2 = array[num].Split(new char[]
                    {
                        '|'
                    });
                    // Every entry except the last gets a trailing comma on both parts, so the rows
                    // read as one continued list. Example: "A|x,B|y" gives the rows ("A,", "x,")
                    // and ("B", "y").
                    string text2 = (num == array.Count<string>() - 1) ? array2[0] : (array2[0] + ",");
                    string comment = (num == array.Count<string>() - 1) ? array2[1] : (array2[1] + ",");
                    // Hint carries the raw typed text, not the upper-cased key, and is the same on
                    // every row.
                    this.result.Add(new Hints
                    {
                        Hint = data.RawText,
                        Instruments = text2,
                        Commands = comment
                    });
                    num++;
                }
            }
            this.OnPropertyChanged("IsVisible");
        }

        public void ClearResult()
        {
            // Only the rows are cleared, and IsMoreClick keeps its value, so IsVisible stays
            // Visible if IsMoreClick was true.
            this.result.Clear();
            this.OnPropertyChanged("IsVisible");
        }

        private ObservableCollection<ISearchResult> result;

        private ISearchResult selectedItem;

        private bool isMoreClick;

        private Visibility isMoreTextVisible;

        private SmartSearchInput inputData;
    }
}
