/*
 * Shows a splash window with a version label and a picture chosen by application ID, and lets
 * callers push status text to it from any thread until it is closed. The constructor loads the
 * picture once. UpdateProgress checks a flag before it changes the window, and ClsoeSplashScreen
 * clears that flag, so status calls made after closing do nothing. ImagePathConverter is a one-way
 * binding converter that returns a logo name picked only by application ID.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Media.Imaging;
using System.Web;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for SplashScreenWindow.xaml
    /// </summary>
    public partial class SplashScreenWindow : Window
    {
        #region Member Variables

        int count = 0;
        /// <summary>
        /// Set true in the constructor and false in ClsoeSplashScreen; UpdateProgress returns at
        /// once while it is false.
        /// </summary>
        bool stream;

        #endregion Member Variables

        public SplashScreenWindow()
        {
            InitializeComponent();
            stream = true;
            // When ApplicationVersion is null the label keeps whatever text the XAML gives it.
            if (Global.Constants.ApplicationVersion != null)
            {
                txtVersion.Text = string.Concat("Version ",Global.Constants.ApplicationVersion);
            }
            CreateImage();
        }

        /// <summary>
        /// Creating the image
        /// </summary>
        private void CreateImage()
        {
            // If building the Uri or loading fails, the error is logged and this bitmap is still
            // assigned below, so construction never throws from here.
            BitmapImage bmp = new BitmapImage();
            try
            {
                bmp.BeginInit();
                // Xpresstrader gets its own splash path; every other AppID shares
                // SplashScreenPath.
                if (Global.Constants.AppID == Global.Constants.AppIDs.Xpresstrader)
                {
                    bmp.UriSource = new Uri(Global.Constants.XpressTraderSplashScreenPath);
                }
                else
                {
                    bmp.UriSource = new Uri(Global.Constants.SplashScreenPath);
                }
                bmp.EndInit();
            }
            catch (System.Exception ex)
            {
                Global.GeneralEvents.Reference.LogException(this, "Unable to load the bitmap image" + ex.ToString());
            }
            imgSplash.Source = bmp;

        }
        /// <summary>
        /// SHow SplashScreen
        /// </summary>
        public void ShowSplashScreen()
        {
            this.Visibility = Visibility.Visible;

        }
        /// <summary>
        /// Update the SplashScreen progress
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateProgress(string msg)
        {
            if (!stream)
            {
                return;
            }
            count++;
            // On the window's own thread the label is set directly; from any other thread the
            // assignment is queued at Send priority without waiting, with msg captured by the
            // lambda.
            if (System.Threading.Thread.CurrentThread == this.Dispatcher.Thread)
            {
                this.txtStatus.Text = msg;
            }
            else
            {
                System.Windows.Threading.DispatcherOperation async;
                async = this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
             new System.Threading.ThreadStart(() => this.txtStatus.Text = msg));

            }
        }

        /// <summary>
        /// Close the SplashScreen
        /// </summary>
        public void ClsoeSplashScreen()
        {
            // The flag is cleared after Close, so calls that arrive later find it false and
            // return.
            this.Close();
            stream = false;
        }
    }

    /// <summary>
    /// Converter Class
    /// </summary>
    public class ImagePathConverter : System.Windows.Data.IValueConverter
    {
        public ImagePathConverter()
        {
        }

        /// <summary>
        /// Convert Image Path
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The bound value and the converter parameter are ignored; the result depends only
                // on AppID, and on any exception an empty string is returned after logging.
                string partialImagePath = string.Empty;
                if (Global.Constants.AppID == Global.Constants.AppIDs.Xpresstrader)
                {
                    partialImagePath = Global.Constants.XpressTraderMainLogoName;
                }
                else
                {
                    partialImagePath = Global.Constants.MainLogoName;
                }
                return partialImagePath;
            }
            catch (System.Exception ex)
            {
                Global.GeneralEvents.Reference.LogException(this, ex.ToString());
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported.
            throw new NotSupportedException();
        }
    }
}
