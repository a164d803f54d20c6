using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Pelralix.Chat
{
    /// <summary>
    /// A smiley shown inside a message: the frames of its GIF played in turn. ImageSymbol is the
    /// text the smiley stands for, FilePath the file it was loaded from.
    /// </summary>
    public class AnimatedImage : Image
    {
        List<BitmapSource> frames;
        DispatcherTimer timer;
        int frame;

        public string ImageSymbol { get; set; }
        public string FilePath { get; set; }

        public void LoadSmile(System.Drawing.Bitmap bitmap)
        {
            frames = new List<BitmapSource>();
            FrameDimension dimension = new FrameDimension(bitmap.FrameDimensionsList[0]);
            for (int i = 0; i < bitmap.GetFrameCount(dimension); i++)
            {
                bitmap.SelectActiveFrame(dimension, i);
                using (MemoryStream stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    stream.Position = 0;
                    frames.Add(BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad));
                }
            }
            Source = frames[0];
            if (frames.Count < 2) return;
            timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
            timer.Tick += delegate { frame = (frame + 1) % frames.Count; Source = frames[frame]; };
            timer.Start();
        }
    }
}
