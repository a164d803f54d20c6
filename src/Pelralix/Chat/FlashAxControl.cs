using System.Windows.Forms;

namespace Pelralix.Chat
{
    /// <summary>
    /// Stand-in for the Flash player ActiveX the messenger's sign-in panels host: it keeps the
    /// movie it is given and whether it plays, on a plain panel in the movie's background colour;
    /// no Flash runtime renders the movie.
    /// </summary>
    public class FlashAxControl : Control
    {
        public bool Menu { get; set; }
        public string Movie { get; private set; }
        public bool IsPlaying { get; private set; }

        public string BGColor
        {
            get { return System.Drawing.ColorTranslator.ToHtml(BackColor); }
            set { BackColor = System.Drawing.ColorTranslator.FromHtml(value); }
        }

        public void LoadMovie(string path) { Movie = path; }
        public void Play() { IsPlaying = Movie != null; }
        public void Stop() { IsPlaying = false; }
    }
}
