/*
 * Shows a module's screens as a timed slideshow with one bullet per image; the list is built from
 * the module's ImageCount in AlphaScreenData.DicModules. The constructor fills the image list,
 * shows image 0, creates the bullets and starts a timer whose ticks, run on the UI thread, show
 * the image at CurrIndex, select its bullet and advance CurrIndex. Bullet clicks and the Left and
 * Right keys jump to an image and reset CurrIndex, so later ticks go on from there. Skip and
 * Escape store the "don't show again" choice in the module's IsRemindLater and close the window;
 * Skip also writes a UAT record.
 */
using Pelralix.TradeTiger.Global.UAT;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using System.Timers;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for AlphaScreenControl.xaml
    /// </summary>
    public partial class AlphaScreenControl : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Model used as DataContext; it holds the module name, the image and bullet lists,
        /// TotalImgCount, CurrIndex and IsLastSlide, which all the methods here share.
        /// </summary>
        AlphaScreenModel _AlphaScreenModel = null;
        string _ModuleName;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        System.Timers.Timer t = new System.Timers.Timer();

        public AlphaScreenControl(string Module)
        {
            try
            {
                InitializeComponent();
                ModuleName = Module;

                _AlphaScreenModel = new AlphaScreenModel();
                // DisplayCondition must run first because DisplayBitmapImage and
                // DisplayBulletImages read the list and count it fills.
                DisplayCondition(Module);
                DisplayBitmapImage(0);
                DisplayBulletImages();

                t.Elapsed += new System.Timers.ElapsedEventHandler(t_Elapsed);
                t.Start();
                // A 5000 ms interval makes the slideshow advance every five seconds.
                t.Interval = 5000;

                // DataContext is set only after the lists are filled, so the bindings see the
                // complete bullet list.
                this.DataContext = _AlphaScreenModel;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While Loading AlphaScreenControl:" , ex.Message + " " + ex.StackTrace);

            }
        }

        public string ModuleName
        {
            get
            {
                return _ModuleName;

            }
            set
            {

                _ModuleName = value;

            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        private void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // BeginInvoke is needed because this handler runs off the UI thread, while img_1
                // and the bound model must be touched on the dispatcher thread.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                {
                    // Worked example with 4 images: the constructor sets CurrIndex to 0, so the
                    // ticks show images 0, 1, 2 and 3 and leave CurrIndex at 4; from then on this
                    // test fails and the ticks change nothing.
                    if ((_AlphaScreenModel.CurrIndex) < _AlphaScreenModel.TotalImgCount)
                    {

                        ImageSource img = new BitmapImage(new Uri(_AlphaScreenModel.LstGallaryItem[_AlphaScreenModel.CurrIndex].ImgPath, UriKind.RelativeOrAbsolute));
                        img_1.Source = img;
                        setCurrSelectedItem(_AlphaScreenModel.CurrIndex);
                        _AlphaScreenModel.CurrIndex++;

                        // Set when the image just shown was the last one, e.g. after showing index
                        // 3 of 4.
                        if (_AlphaScreenModel.CurrIndex == _AlphaScreenModel.TotalImgCount)
                            _AlphaScreenModel.IsLastSlide = true;
                    }
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While t_Elapsed :" , ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Displays the image at the given index in the Image control
        /// and remembers it as the current image.
        /// </summary>
        /// <param name="index"></param>
        private void DisplayBitmapImage(int index)
        {
            try
            {
                // An index past the end throws; the error is logged and CurrIndex keeps its old
                // value.
                ImageSource img = new BitmapImage(new Uri(_AlphaScreenModel.LstGallaryItem[index].ImgPath, UriKind.RelativeOrAbsolute));

                img_1.Source = img;
                _AlphaScreenModel.CurrIndex = index;
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While DisplayBitmapImage:" , ex.Message + " " + ex.StackTrace);

            }
        }

        /// <summary>
        /// this function used to display bullets to every screen.
        /// The first bullet is selected.
        /// </summary>
        private void DisplayBulletImages()
        {
            try
            {
                for (int i = 0; i < _AlphaScreenModel.TotalImgCount; i++)
                {
                    // Each bullet's CurrIndex is its 0-based position, which the navigation
                    // buttons read back through Uid.
                    _AlphaScreenModel.LstNavigationImg.Add(new ImageNavigation() { IsSelected = false,CurrIndex = i});
                }
                // With TotalImgCount of 0 this throws; the error is logged and no bullet is
                // selected.
                _AlphaScreenModel.LstNavigationImg[0].IsSelected = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While DisplayBulletImages:" , ex.Message + " " + ex.StackTrace);

            }

        }

        /// <summary>
        /// This Function builds the list of images of the given Module
        /// from the number of images configured for it.
        /// </summary>
        /// <param name="Module"></param>
        private void DisplayCondition(string Module)
        {
            string MNameConnection = string.Empty;
            string appendImageName = string.Empty;
            try
            {
                _AlphaScreenModel.ModuleName = Module;
                _AlphaScreenModel.LstGallaryItem.Clear();
                // A module name missing from DicModules throws KeyNotFoundException; it is logged,
                // and the image list stays empty.
                _AlphaScreenModel.TotalImgCount = AlphaScreenData.DicModules[Module].ImageCount;
                for (int j = 0; j < _AlphaScreenModel.TotalImgCount; j++)
                {
                    appendImageName = (j + 1).ToString();
                    // Numbering is 1-based: Compare_MarketDepth with ImageCount 8 gives
                    // Compare_MarketDepth_1.jpg through Compare_MarketDepth_8.jpg in that folder.
                    MNameConnection = "/Tools;Component/Images/P.Alpha_Nav_Screen/" + Module + "_" + appendImageName + ".jpg";
                    _AlphaScreenModel.LstGallaryItem.Add(new ModuleImage() { ImgName = appendImageName, ImgPath = MNameConnection });
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While DisplayCondition:" , ex.Message + " " + ex.StackTrace);

            }

        }

        #region Implementing INotifyPropertyChanged interface method
        /// <summary>
        /// This method will be raised when any property in this window is changed
        /// so that any data binding controls are updated
        /// </summary>
        /// <param name="PName">property name</param>
        public void OnPropertyChanged(string PName)
        {
            if (PropertyChanged != null)
            {
                // Raises PropertyChanged with this window as the sender; nothing is raised when
                // there are no subscribers.
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }
        #endregion

        /// <summary>
        /// sets the Selected Bullet
        /// While clicking on Button Navigation (Selcted Id of that bullet) has passed 
        /// to this funciton and only that Bullet is marked as selected
        /// </summary>
        /// <param name="Indx"></param>
        public void setCurrSelectedItem(int Indx)
        {
            try
            {
                // Selects exactly the bullet at Indx and clears the rest; an Indx outside
                // 0..Count-1 leaves every bullet unselected.
                for (int i = 0; i < _AlphaScreenModel.LstNavigationImg.Count; i++)
                {
                    if (i == Indx)
                    {
                        _AlphaScreenModel.LstNavigationImg[i].IsSelected = true;
                    }
                    else
                    {
                        _AlphaScreenModel.LstNavigationImg[i].IsSelected = false;
                    }

                }
                   
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While setCurrSelectedIndex:" , ex.Message + " " + ex.StackTrace);

            }

        }

        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btnSkip = sender as Button;
                if (btnSkip != null)
                {
                    // The button's Tag carries the module key; the "Compare_MarketDepth" checks in
                    // saveChkboxValue and GenerateUAT compare against it.
                    string str = Convert.ToString(btnSkip.Tag);
                    // saveChkboxValue closes the window, and GenerateUAT then runs after Close has
                    // returned.
                    saveChkboxValue(str, Convert.ToBoolean(chkBoxDontShow.IsChecked));

                    GenerateUAT(str, Convert.ToBoolean(chkBoxDontShow.IsChecked));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While Skipping ", ex.Message + " " + ex.StackTrace);
            }
        }

        private void saveChkboxValue(string Module,bool IsDontShowAgainFlag)
        {
            try
            {
                // Tag "Compare_MarketDepth" with the box unchecked sets IsRemindLater true; any
                // other tag, or a checked box, sets it false. The entry changed is the model's
                // ModuleName, not the tag.
                if (Module == "Compare_MarketDepth" && !IsDontShowAgainFlag)
                {
                    if (AlphaScreenData.DicModules.ContainsKey(_AlphaScreenModel.ModuleName))
                        AlphaScreenData.DicModules[_AlphaScreenModel.ModuleName].IsRemindLater = true;
                }
                else
                {
                    if (AlphaScreenData.DicModules.ContainsKey(_AlphaScreenModel.ModuleName))
                        AlphaScreenData.DicModules[_AlphaScreenModel.ModuleName].IsRemindLater = false;
                }
                // The window closes only if no exception occurred before this point.
                this.Close();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While setCurrSelectedIndex:" , ex.Message + " " + ex.StackTrace);

            }
        }

        /// <summary>
        /// Getting Currently selected index
        /// </summary>
        public int getCurrSelectedItem()
        {

            int indx = 0;

            try
            {
                // If more than one bullet is selected, the last one wins; if none is selected, 0
                // is returned.
                for (int i = 0; i < _AlphaScreenModel.LstNavigationImg.Count; i++)
                {
                    if (_AlphaScreenModel.LstNavigationImg[i].IsSelected)
                    {
                        indx = i;
                    }

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error While getCurrSelectedIndex:" , ex.Message + " " + ex.StackTrace);

            }

            return indx;
        }

        private void btnNavigate_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                Button btnNav = sender as Button;
                if (btnNav != null)
                {

                    // Delegates for the same method and target compare equal, so this removes the
                    // handler attached in the constructor; it is attached again once the jump is
                    // applied.
                    t.Elapsed -= new System.Timers.ElapsedEventHandler(t_Elapsed);
                    // Uid is bound to the bullet's CurrIndex, its 0-based position.
                    int indx = Convert.ToInt32(btnNav.Uid);
                    setCurrSelectedItem(indx);
                    DisplayBitmapImage(indx);
                    t.Elapsed += new System.Timers.ElapsedEventHandler(t_Elapsed);
                }
                // E.g. with 8 images, clicking the bullet at index 7 makes CurrIndex 7, which
                // equals 8 - 1 and marks the last slide.
                if (_AlphaScreenModel.CurrIndex == (_AlphaScreenModel.TotalImgCount - 1))
                _AlphaScreenModel.IsLastSlide = true;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error while navigation function :" , ex.Message + " " + ex.StackTrace);

            }
        }
        /// <summary>
        /// Used to handle key preview of this window:
        /// Left and Right move through the images, Escape closes the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The move is taken from the selected bullet, not from CurrIndex.
                int indx = getCurrSelectedItem();
                switch (e.Key)
                {
                    case Key.Left:
                        // Left is allowed while CurrIndex is above 0 and goes to the bullet before
                        // the selected one.
                        if (_AlphaScreenModel.CurrIndex > 0)
                        {
                            setCurrSelectedItem(indx - 1);
                            DisplayBitmapImage(indx - 1);

                        }
                        break;

                    case Key.Right:
                        // Right is allowed while CurrIndex is below the last index and goes to the
                        // bullet after the selected one.
                        if (_AlphaScreenModel.CurrIndex < (_AlphaScreenModel.TotalImgCount - 1))
                        {
                            setCurrSelectedItem(indx + 1);
                            DisplayBitmapImage(indx + 1);

                        }
                        break;
                    case Key.Escape:

                        // Escape saves the checkbox choice and closes the window like Skip, but
                        // writes no UAT record.
                        saveChkboxValue(Convert.ToString(btnSkip.Tag), Convert.ToBoolean(chkBoxDontShow.IsChecked));
                        break;


                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishDebugLog("Error while key preview fct :" , ex.Message + " " + ex.StackTrace);

            }
        }

        /// <summary>
        /// Checks LostFocusTrigger once the Window gets Loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            bool isLost = LostFocusTrigger.IsFocusLost(this);
        }
        /// <summary>
        /// To Generate UAT Log msgs
        /// </summary>
        /// <param name="content"></param>
        /// <param name="isDontShowAgian"></param>
        public void GenerateUAT(string content, bool isDontShowAgian)
        {
            try
            {
                string status = string.Empty;
                // Status table: Compare_MarketDepth unchecked gives "Compare_MarketDepth",
                // Compare_MarketDepth checked gives StatusConstants.OFF, and any other tag gives
                // StatusConstants.ON.
                if (content == "Compare_MarketDepth" && isDontShowAgian == false)
                {
                    status = "Compare_MarketDepth";
                }
                else if (content == "Compare_MarketDepth" && isDontShowAgian == true)
                {
                    status = StatusConstants.OFF;
                }
                else
                {
                    status = StatusConstants.ON;
                }
                Pelralix.TradeTiger.Global.UAT.AlphaScreenData AlphaScreen = new Pelralix.TradeTiger.Global.UAT.AlphaScreenData();
                AlphaScreen.Status = status;
                // The module logged is this window's Name, not the tag passed in as content.
                AlphaScreen.Module = this.Name;
                UATLogger.Log(AlphaScreen);
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.PublishDebugLog(this, e.Message + " " + e.StackTrace);
            }
        }
    }
}
