using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    /// <summary>
    /// The sign-in window's busy picture: the GIF file named by GIFSource, looked up in the
    /// program's folder (its first frame is shown).
    /// </summary>
    public class GIFImageControl : Image
    {
        string source;

        public string GIFSource
        {
            get { return source; }
            set
            {
                source = value;
                string path = Path.Combine(Constants.AppPath, value ?? string.Empty);
                Source = File.Exists(path) ? new BitmapImage(new Uri(path)) : null;
            }
        }
    }
}
