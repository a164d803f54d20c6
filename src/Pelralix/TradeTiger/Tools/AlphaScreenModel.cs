using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// View model for one module in the feature tour. Every setter raises PropertyChanged only when
    /// the value really differs, so assigning the same value again does not refresh bindings.
    /// </summary>
    public class AlphaScreenModel : INotifyPropertyChanged
    {
        /// <summary>
        /// This Collection for Images
        /// </summary>
        private ObservableCollection<ModuleImage> _LstGallaryItem;
        private string _ModuleName;
        private bool _IsSelected;
        private int _TotalImgCount;
        private int _CurrIndex;
        /// <summary>
        /// PropertyChanged will Execute for Either any Property change
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string PName)
        {
            // With no subscribers the event is null; invoking it without this check would throw
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                // Bindings match on the exact property name, so each setter's string must be kept
                // in step if a property is renamed.
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }
        /// <summary>
        /// This Collection for Navigation List
        /// </summary>
        private ObservableCollection<ImageNavigation> _LstNavigationImg;
        /// <summary>
        /// This is used to Check user Reached the last slide or not 
        /// </summary>
        private bool _IsLastSlide;

        /// <summary>
        /// Both lists are created up front so bindings and callers never see a null collection
        /// before data is loaded.
        /// </summary>
        public AlphaScreenModel()
        {
            LstGallaryItem = new ObservableCollection<ModuleImage>();
            LstNavigationImg = new ObservableCollection<ImageNavigation>();
        }
        /// <summary>
        /// Property For Collection of Images
        /// </summary>
        public ObservableCollection<ModuleImage> LstGallaryItem
        {
            get { return _LstGallaryItem; }
            set
            {
                // Collections compare by reference. Only swapping in a different instance raises
                // this notice; adding or removing items raises CollectionChanged on the list
                // itself instead.
                if (_LstGallaryItem != value)
                {
                    _LstGallaryItem = value;
                    this.OnPropertyChanged("LstGallaryItem");
                }

            }
        }
        /// <summary>
        /// Property For Module Name
        /// </summary>
        public string ModuleName
        {
            get { return _ModuleName; }
            set
            {
                // String != compares text, so a new string with the same content raises no notice.
                if (_ModuleName != value)
                {
                    _ModuleName = value;
                    this.OnPropertyChanged("ModuleName");
                }

            }
        }
        /// <summary>
        /// If Module Currently Viewed by user then this Property will set true
        /// </summary>
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }

            }
        }
        /// <summary>
        /// To Track The Number of Images
        /// </summary>
        public int TotalImgCount
        {
            get { return _TotalImgCount; }
            set
            {
                if (_TotalImgCount != value)
                {
                    _TotalImgCount = value;
                    this.OnPropertyChanged("TotalImgCount");
                }

            }
        }
        /// <summary>
        /// To Track Current Viewing Image Index
        /// </summary>
        public int CurrIndex
        {
            get { return _CurrIndex; }
            set
            {
                // The value is stored as given and is not checked against TotalImgCount here, so
                // callers must keep it in range.
                if (_CurrIndex != value)
                {
                    _CurrIndex = value;
                    this.OnPropertyChanged("CurrIndex");
                }

            }
        }
        /// <summary>
        /// Property For Navigation List
        /// </summary>
        public ObservableCollection<ImageNavigation> LstNavigationImg
        {
            get { return _LstNavigationImg; }
            set
            {
                if (_LstNavigationImg != value)
                {
                    _LstNavigationImg = value;
                    this.OnPropertyChanged("LstNavigationImg");
                }

            }
        }
        /// <summary>
        /// If User Reaches last slide then this Property Will set true
        /// </summary>
        public bool IsLastSlide
        {
            get { return _IsLastSlide; }
            set
            {
                if (_IsLastSlide != value)
                {
                    _IsLastSlide = value;
                    this.OnPropertyChanged("IsLastSlide");
                }

            }
        }
    }
}
