// Plain stand-in for the outside Skybound.Gecko browser control (the Gecko engine cannot run here).
// Only the members that the welcome screen uses: it loads the page it is given and raises
// Navigated; it renders nothing.
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Skybound.Gecko
{
    public static class Xpcom
    {
        /// <summary>
        /// The engine's folder is not needed by the stand-in; it only has to exist when given.
        /// </summary>
        public static void Initialize(string binDirectory)
        {
        }
    }

    public class GeckoNavigatedEventArgs : EventArgs
    {
        public readonly Uri Uri;

        public GeckoNavigatedEventArgs(Uri uri)
        {
            Uri = uri;
        }
    }

    public class GeckoCreateWindowEventArgs : EventArgs
    {
    }

    public delegate void GeckoNavigatedEventHandler(object sender, GeckoNavigatedEventArgs e);
    public delegate void GeckoCreateWindowEventHandler(object sender, GeckoCreateWindowEventArgs e);

    public class GeckoWebBrowser : Control
    {
        public event GeckoNavigatedEventHandler Navigated;
        public event GeckoCreateWindowEventHandler CreateWindow;

        /// <summary>
        /// The address of the link under the mouse; the stand-in shows no links, so it stays empty.
        /// </summary>
        public string StatusText = "";

        private string documentText = "";

        /// <summary>
        /// Reads the page (a local file or an address) and raises Navigated; a page that cannot be
        /// read raises nothing.
        /// </summary>
        public void Navigate(string url)
        {
            Uri uri = new Uri(url);
            try
            {
                if (uri.IsFile)
                    documentText = File.ReadAllText(uri.LocalPath.Replace('\\', '/'));
                else
                    using (WebClient client = new WebClient())
                        documentText = client.DownloadString(uri);
            }
            catch (Exception)
            {
                return;
            }
            if (Navigated != null)
                Navigated(this, new GeckoNavigatedEventArgs(uri));
        }
    }
}
