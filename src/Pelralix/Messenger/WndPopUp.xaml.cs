/*
 * Shows a popup pinned to the bottom-right corner of the primary screen that collects message
 * rows, each an IM status icon beside clickable message text. AddItem moves onto the UI thread,
 * builds a two-column row, widens and heightens the window to fit, sets the slide range and starts
 * windowUpDown, then appends the row to stkMessage. Remove takes a returned row back out. Hovering
 * a row's text turns the window cursor into a hand, and a press while the hand shows raises
 * OnClick with the IM and contact name kept in that text's Tag. On load the window gains
 * WS_EX_TOOLWINDOW through the GetWindowLong and SetWindowLong wrappers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices; 
using System.Windows; 
using System.Windows.Input; 
using System.Windows.Interop; 
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using System.Threading;
namespace Pelralix.Messenger
{
    public partial class WndPopUp : Window
    {
        public delegate  void OnRaiseErrorHandler(string message);
        public event OnRaiseErrorHandler OnRaiseError;
        /// <summary>
        /// Subscribers receive the two parts of a message row's Tag: the IM value first, then the
        /// contact name.
        /// </summary>
        public delegate  void OnClickHandler(string im,string loginName);
        public event OnClickHandler OnClick;
        /// <summary>
        /// textBox1 and imgStatus1 are replaced by each AddItem call, so they point only at the
        /// newest row; the mouse handlers use sender and so act on whichever row raised them.
        /// </summary>
        private TextBlock textBox1;
        private Image imgStatus1;
        /// <summary>
        /// controlWidth starts at 175 and can only grow, so the window keeps the width of the
        /// widest message added so far.
        /// </summary>
        public double controlWidth = 175;
        /// <summary>
        /// StartPoint and EndPoint are recomputed in AddItem and copied into WindowStoryBoard's
        /// From and To.
        /// </summary>
        public double StartPoint = 800;
        public double EndPoint = 675;

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);
        public WndPopUp()
        {
            InitializeComponent();
            try
            {
                // Uses the Height and Width the window has after InitializeComponent, so its
                // bottom-right corner meets the primary screen's corner.
                this.Top = System.Windows.SystemParameters.PrimaryScreenHeight - this.Height;
                this.Left = System.Windows.SystemParameters.PrimaryScreenWidth - this.Width;
            }
            catch (Exception e)
            {
                this.RaiseError("WndPopUp(): " + e.Message + "-->" + e.StackTrace);
            }
        }

        /// <summary>
        /// With no OnRaiseError subscriber the message is dropped silently.
        /// </summary>
        private void RaiseError(string message)
        {
            if (OnRaiseError != null)
                OnRaiseError(message);
        }

        #region UserDefined functions

        /// <summary>
        /// Only status "1" selects the available icon; any other value, null included, gets the
        /// offline icon.
        /// </summary>
        private static string GetImagePath(string status, string im)
        {
            string imagePath = string.Empty;
            switch (status)
            {
                case("1"):
                    imagePath = GetIMAvailable(im);
                    break;
                default:
                    imagePath = GetIMOfflineImage(im);
                    break;
            }
            return imagePath;
        }

        private static string GetIMAvailable(string im)
        {
            string imageUri = string.Empty;
            // An im value matching no case gets the same image as "sski". ToLower makes the match
            // case-insensitive.
            switch (im.ToLower())
            {
                case "sski":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/01AvailableSK.png");
                    break;
                case "yah":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/01AvailableY.png");
                    break;
                case "msn":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/01AvailableMSN.png");
                    break;
                case "jab":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/02AvailableG.png");
                    break;
                default:
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/01AvailableSK.png");
                    break;
            }
            return imageUri;
        }

        private static string GetIMOfflineImage(string im)
        {
            string imageUri = string.Empty;
            // Same mapping as GetIMAvailable, including the "sski" image for unmatched values, but
            // with the offline images.
            switch (im.ToLower())
            {
                case "sski":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/03InvisibleSK.png");
                    break;
                case "yah":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/03InvisibleY.png");
                    break;
                case "msn":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/03InvisibleMSN.png");
                    break;
                case "jab":
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/03InvisibleG.png");
                    break;
                default:
                    imageUri = string.Format("pack://application:,,,/Pelralix.Messenger;component/Resources/03InvisibleSK.png");
                    break;
            }
            return imageUri;
        }

        [Flags]
        public enum ExtendedWindowStyles
        {
            /// <summary>
            /// WS_EX_TOOLWINDOW is the Win32 style that keeps a window off the taskbar and out of
            /// the Alt+Tab list.
            /// </summary>
            WS_EX_TOOLWINDOW = 0x00000080
        }
        public enum GetWindowLongFields
        {
            /// <summary>
            /// GWL_EXSTYLE (-20) is the Win32 index of a window's extended style bits.
            /// </summary>
            GWL_EXSTYLE = (-20)
        }

        internal Grid AddItem( PopupItem popUpItem)
        {
            // Called from another thread, the method reruns itself synchronously on the window's
            // dispatcher and returns that call's Grid, so everything below runs on the UI thread.
            if (!this.Dispatcher.CheckAccess())
                return (Grid)this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Func<Grid>(() => AddItem(popUpItem)));
            Grid grdChild;
            grdChild = new Grid();
            // The 0.15 and 0.85 star widths split the row so the icon takes about 15% and the text
            // about 85%.
            grdChild.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) });
            grdChild.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.85, GridUnitType.Star) });

            imgStatus1 = new Image();
            imgStatus1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            imgStatus1.Margin = new Thickness(5, 3, 0, 3);
            imgStatus1.Stretch = System.Windows.Media.Stretch.None;
            string imagePath = GetImagePath(popUpItem.Status, popUpItem.IM);
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // The path is an absolute pack URI, so UriKind.Absolute matches what GetImagePath
            // returns.
            bitmap.UriSource = new System.Uri(imagePath, System.UriKind.Absolute);
            bitmap.EndInit();
            imgStatus1.SetValue(Image.SourceProperty, bitmap);
            grdChild.Children.Add(imgStatus1);


            //Textblock
            textBox1 = new TextBlock();
            textBox1.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(textBox1_PreviewMouseDown);
            textBox1.MouseEnter += new System.Windows.Input.MouseEventHandler(textBox1_MouseEnter);
            textBox1.MouseLeave += new System.Windows.Input.MouseEventHandler(textBox1_MouseLeave);
            textBox1.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            textBox1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBox1.VerticalAlignment = VerticalAlignment.Center;
            textBox1.Text = popUpItem.Message;
            // The tag packs IM and contact name joined by a comma, and the click handler splits on
            // the first comma only, so a contact name may itself contain commas. A tag
            // with no comma at all would make the loginData[1] read fail.
            textBox1.Tag = popUpItem.IM + "," + popUpItem.ContactName;

            Size measureSize = MeasureTextSize(popUpItem.Message, textBox1.FontFamily, textBox1.FontStyle, textBox1.FontWeight, textBox1.FontStretch, textBox1.FontSize);

            // Example: a message measuring 200 wide sets controlWidth to 230 and Width to 245, so
            // Left becomes screen width minus 245. A message measuring 150 leaves controlWidth at
            // 175 and Width at 190.
            if (controlWidth < measureSize.Width)
                controlWidth = measureSize.Width + 30;
            Width = controlWidth + 15;
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width;
            grdChild.Children.Add(textBox1);
           

            Grid.SetColumn(imgStatus1, 0);
            Grid.SetColumn(textBox1, 1);

            grdChild.Height = 35;
            // Every row is a fixed 35 high, and the window grows by that much for each row added.
            Height += grdChild.Height;
            // At Top of 745 or more the slide runs from 800 to 675. Otherwise it starts at the
            // current Top and ends 35 higher. For example, Top 600 gives 600 to 565.
            if (Top >= 745)
            {
                StartPoint = 800;
                EndPoint = 675;
            }
            else
            {
                StartPoint = Top;
                EndPoint = StartPoint - grdChild.Height;
            } 
            WindowStoryBoard.From = StartPoint;
            WindowStoryBoard.To = EndPoint;
            try
            {
                if (this.Dispatcher.Thread == Thread.CurrentThread)
                {
                    DataContext = popUpItem;
                    if (this.Visibility == Visibility.Collapsed || this.Visibility == Visibility.Hidden)
                        Visibility = Visibility.Visible;
                    windowUpDown.Begin();
                }
                else
                {
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new ThreadStart(() =>
                    {
                        DataContext = popUpItem;
                        if (this.Visibility == Visibility.Collapsed || this.Visibility == Visibility.Hidden)
                            Visibility = Visibility.Visible;
                        windowUpDown.Begin();
                    }));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The row is appended only after the animation has started, and the caller keeps the
            // returned Grid to pass to Remove later.
            stkMessage.Children.Add(grdChild); 
            return grdChild; 
        } 
        
        
        public static Size MeasureTextSize(string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
        {
            // The text is laid out as a single unwrapped line in the current culture. The brush
            // does not affect the measured size.
            var formattedText = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch),
                fontSize,
                Brushes.Black);

            return new Size(formattedText.Width, formattedText.Height);
        }        
        

        /* Click of mouse on message to show chat
         * Mouse enter - change cursor hand, underline the message
         * Mouse leave - restore the cursor, remove the underline
         * mouse click - call the onClick
         * */
        public void Remove(Grid grdChild)
        {
            try
            {
                // A grid that is not in the stack, such as one already removed, is ignored.
                // Exceptions go to the console instead of the caller.
                if (stkMessage.Children.Contains(grdChild))
                    stkMessage.Children.Remove(grdChild);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        void textBox1_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The window cursor is the hand only between a message's MouseEnter and MouseLeave.
            // Presses elsewhere do nothing.
            if (this.Cursor == System.Windows.Input.Cursors.Hand)
            {
                TextBlock tx = (TextBlock)sender;
                if (tx.Tag == null) 
                    return;
                // The limit of 2 splits only at the first comma, so any later commas stay in the
                // contact name.
                string[] loginData = tx.Tag.ToString().Split(",".ToCharArray(), 2);
                if (OnClick != null)
                {
                    OnClick(loginData[0].ToString(), loginData[1].ToString());
                }
            }
        }
        void textBox1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
        }
        void textBox1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

            this.Cursor = System.Windows.Input.Cursors.Hand;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;

        }
        #region Window events
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // btnClick's From and To are set to the current Top and 800 before trgWindowClose
            // begins, so the closing move starts where the window is now.
            btnClick.From = Top;
            btnClick.To = 800;
            StopAnimation();
        }

        #endregion Window events
        public void StopAnimation()
        {
            trgWindowClose.Begin();
        }
        #endregion



        /// <summary>
        /// On a 32-bit process (IntPtr.Size 4) this calls SetWindowLong with the value cut to 32
        /// bits. Otherwise it calls SetWindowLongPtr with the full pointer.
        /// </summary>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            int error = 0;
            IntPtr result = IntPtr.Zero;

            // Win32 SetWindowLong doesn't clear error on success
            SetLastError(0);

            if (IntPtr.Size == 4)
            {
                // use SetWindowLong

                Int32 tempResult = IntSetWindowLong(hWnd, nIndex, IntPtrToInt32(dwNewLong));
                error = Marshal.GetLastWin32Error();
                result = new IntPtr(tempResult);
            }
            else
            {
                // use SetWindowLongPtr
                result = IntSetWindowLongPtr(hWnd, nIndex, dwNewLong);
                error = Marshal.GetLastWin32Error();
            }

            // Zero is also a valid result when the previous value was zero. An exception is thrown
            // only when the cleared last error was set by this call.
            if ((result == IntPtr.Zero) && (error != 0))
            {
                throw new System.ComponentModel.Win32Exception(error);
            }

            return result;
        }


        private static int IntPtrToInt32(IntPtr intPtr)
        {
            // unchecked keeps only the low 32 bits and raises no overflow. For example,
            // 0x100000080 becomes 0x80.
            return unchecked((int)intPtr.ToInt64());
        }

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        static extern IntPtr IntSetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);



        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        static extern int IntSetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);


        [DllImport("kernel32.dll")]
        public static extern void SetLastError(int dwErrorCode);


        /// <summary>
        /// The window handle exists by Loaded, so the style can be read and changed here.
        /// Exceptions are written to the console.
        /// </summary>
        private void wndPopUp_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                WindowInteropHelper wndHelper = new WindowInteropHelper(this);

                int exStyle = (int)GetWindowLong(wndHelper.Handle, (int)GetWindowLongFields.GWL_EXSTYLE);

                // The OR adds the tool-window bit and keeps every extended style bit that was
                // already set.
                exStyle |= (int)ExtendedWindowStyles.WS_EX_TOOLWINDOW;
                SetWindowLong(wndHelper.Handle, (int)GetWindowLongFields.GWL_EXSTYLE, (IntPtr)exStyle);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
