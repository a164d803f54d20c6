/*
 * Builds a list of bitmap images from every .gif file in the Smileys folder under the application
 * path. When that folder does not exist it returns null rather than an empty list, so callers must
 * handle both.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Messenger
{
    public static class SmileyImageLoader
    {
        public static List<BitmapImage> LoadImages()
        {
            var pic_collex = new List<BitmapImage>();
            var dirInfo = new DirectoryInfo(Constants.AppPath + "\\Smileys");
            if (!dirInfo.Exists)
            {
                return null;
            }

            var files = dirInfo.GetFiles("*.gif");
            foreach (var file in files)
            {
                var uri = new System.Uri(file.FullName);
                // Images are added in the order GetFiles returns the files.
                pic_collex.Add(new BitmapImage(uri));
            }
            return pic_collex;
        }
    }
}
