/*
 * Implements the commands section of smart search, which never fills its result list. UpdateResult
 * ignores its arguments and only sets the stored visibility to Visible and raises IsVisible, so
 * visibility is the only thing a search changes. IsVisible reads the private IsCommandVisible
 * value, which starts at default(Visibility), and that is Visible. The setters of SelectedItem,
 * IsMoreClick, IsMoreTextVisible and InputData each raise PropertyChanged under their own name
 * through OnNotify. The keyword members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    using System.Windows;
    class CommandModule : INotifyPropertyChanged, IModule
    {
        /// <summary>
        /// Backing value for IsCommandVisible. It is only written through IsCommandModuleVisible,
        /// so until then it keeps the enum default.
        /// </summary>
        private System.Windows.Visibility visibility;
        public event PropertyChangedEventHandler PropertyChanged;
        private ObservableCollection<ISearchResult> searchResult;
        private ISearchResult selectedItem;
        private bool isMoreClicked;
        private Visibility isMoreText;
        private SmartSearchInput inputData;

        /// <summary>
        ///   Initializes a new instance of the <see cref = "CommandModule" /> class.
        /// </summary>
        public CommandModule()
        {
            searchResult = new ObservableCollection<ISearchResult>();
        }

        #region " Variable Definition"
        /// <summary>
        ///   Gets or sets a value indicating whether [is command visible].
        /// </summary>
        /// <value><c>true</c> if [is command visible]; otherwise, <c>false</c>.</value>
        private Visibility IsCommandVisible
        {
            get
            {
                return this.visibility;
            }

            // This setter raises no notification by itself. IsCommandModuleVisible pairs the write
            // with an IsVisible notification so bound views refresh.
            set
            {
                this.visibility = value;
            }
        }
        #endregion

        #region " Methods"
        /// <summary>
        /// Method which will fire an event to VM for getting notified about any property change to which the VM has registered
        /// </summary>
        /// <param name="propertyName">name of the property which has changed</param>
        public void OnNotify(string propertyName)
        {
            // With no subscribers the event field is null, so the notification is skipped rather
            // than invoked.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region " Methods"
        /// <summary>
        /// The collection is created once in the constructor and never replaced. Bindings can hold
        /// on to it, and only ClearResult changes its contents here.
        /// </summary>
        public ObservableCollection<ISearchResult> Result
        {
            get
            {
                return searchResult;
            }
        }



        public ISearchResult SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                OnNotify("SelectedItem");
            }
        }

        /// <summary>
        /// Has no setter, so the only way to change it is IsCommandModuleVisible followed by its
        /// IsVisible notification.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                return IsCommandVisible; 
            }
        }

        public bool IsMoreClick
        {
            get
            {
                return isMoreClicked;
            }
            set
            {
                isMoreClicked = value;
                OnNotify("IsMoreClick");
            }
        }

        public Visibility IsMoreTextVisible
        {
            get
            {
                return isMoreText;
            }
            set
            {
                isMoreText = value;
                OnNotify("IsMoreTextVisible");
            }
        }

        public string Header
        {
            get
            {
                return StringResources.SSCommands;
            }
        }

        public SS_Modules ModuleName
        {
            get
            {
                return SS_Modules.COMMANDS;
            }
        }

        public int Priority
        {
            get
            {
                return -1;
            }
        }

        public SmartSearchInput InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
                OnNotify("InputData");
            }
        }

        /// <summary>
        /// Fixed at false, so this module never reports an empty-result state.
        /// </summary>
        public bool IsNoRecordsFound
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region " Methods "
        /// <summary>
        /// Keyword lookup is not supported by this module. Any caller reaching it gets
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
        /// Neither the search input nor the more flag is read. Every call forces Visible, whatever
        /// was searched.
        /// </summary>
        public void UpdateResult(SmartSearchInput data, bool isMoreClick)
        {
            IsCommandModuleVisible(Visibility.Visible);     
        }

        public void IsCommandModuleVisible(Visibility commandVisibility)
        {
            IsCommandVisible = commandVisibility;
            OnNotify("IsVisible");
        }

        public void ClearResult()
        {
            // Empties the list and raises IsVisible, but the stored visibility is left as it was,
            // so IsVisible keeps returning the last value set.
            searchResult.Clear();
            OnNotify("IsVisible");
        }
        #endregion
    }
}
