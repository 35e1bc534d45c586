// Stand-in for the Windows Media Player ActiveX control (WMPLib / AxWMPLib interop), which does not
// exist under Mono. Only the members that ucVideo uses; it keeps the playlist and the play state
// and draws nothing (no media is decoded or shown).
using System.Collections.Generic;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12
    }

    public interface IWMPMedia
    {
        string sourceURL { get; }
    }

    public interface IWMPPlaylist
    {
        int count { get; }
        IWMPMedia get_Item(int lIndex);
        void appendItem(IWMPMedia pIWMPMedia);
    }

    public interface IWMPPlaylistCollection
    {
        IWMPPlaylist newPlaylist(string bstrName);
    }

    public interface IWMPSettings
    {
        bool mute { get; set; }
    }

    public interface IWMPControls
    {
        void play();
        void stop();
    }
}

namespace AxWMPLib
{
    using WMPLib;

    public class AxWindowsMediaPlayer : Control, IWMPPlaylistCollection, IWMPSettings, IWMPControls
    {
        private class Media : IWMPMedia
        {
            private string url;
            public Media(string url) { this.url = url; }
            public string sourceURL { get { return url; } }
        }

        private class Playlist : IWMPPlaylist
        {
            private List<IWMPMedia> items = new List<IWMPMedia>();
            public int count { get { return items.Count; } }
            public IWMPMedia get_Item(int lIndex) { return items[lIndex]; }
            public void appendItem(IWMPMedia pIWMPMedia) { items.Add(pIWMPMedia); }
        }

        private bool muted;
        private string url = "";
        private IWMPPlaylist playlist;
        private WMPPlayState state = WMPPlayState.wmppsUndefined;

        public string uiMode = "full";
        public bool stretchToFit;

        public IWMPSettings settings { get { return this; } }
        public IWMPPlaylistCollection playlistCollection { get { return this; } }
        public IWMPControls Ctlcontrols { get { return this; } }
        public WMPPlayState playState { get { return state; } }

        bool IWMPSettings.mute
        {
            get { return muted; }
            set { muted = value; }
        }

        /// <summary>
        /// Setting the URL opens that one file as the current playlist and starts it, as the
        /// player does with autoStart on.
        /// </summary>
        public string URL
        {
            get { return url; }
            set
            {
                url = value;
                playlist = new Playlist();
                playlist.appendItem(newMedia(value));
                ((IWMPControls)this).play();
            }
        }

        public IWMPPlaylist currentPlaylist
        {
            get { return playlist; }
            set
            {
                playlist = value;
                state = WMPPlayState.wmppsStopped;
            }
        }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new Media(bstrURL);
        }

        IWMPPlaylist IWMPPlaylistCollection.newPlaylist(string bstrName)
        {
            return new Playlist();
        }

        void IWMPControls.play()
        {
            if (playlist != null && playlist.count > 0)
                state = WMPPlayState.wmppsPlaying;
        }

        void IWMPControls.stop()
        {
            state = WMPPlayState.wmppsStopped;
        }
    }
}
