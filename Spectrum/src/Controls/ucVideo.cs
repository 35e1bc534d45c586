/*
 * Hosts a Windows Media Player ActiveX control that plays one file or every file in a folder as a
 * playlist, with a black clickable panel shown over it when a folder has nothing to play. The
 * player is created once by Init, either on Load or on the first OpenFolder call, and sits behind
 * the panel in z-order. curFolder holds the last opened folder and is cleared by OpenVideo.
 * Clicking the panel lets the user copy chosen files into curFolder, then raises VideosAdded with
 * that path so the host can reopen it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WMPLib;
using AxWMPLib;
using System.Diagnostics;


namespace Spectrum.Controls
{
    public partial class ucVideo : UserControl
    {
        /// <summary>
        /// Guards Init so only one player control is ever created and added.
        /// </summary>
        private bool initdone = false;
        AxWindowsMediaPlayer myPlayer;
        /// <summary>
        /// Set only by the constructor; each open reapplies it to the player's mute setting.
        /// </summary>
        private bool muted = false;
        /// <summary>
        /// Target of file copies and start folder of the file dialog.
        /// </summary>
        private string curFolder = "";

        public delegate void StringDelegate(string str);
        /// <summary>
        /// Raised with the folder path after the user copies files into it.
        /// </summary>
        public event StringDelegate VideosAdded;

        public ucVideo()
        {
            InitializeComponent();
            pnlNoVideos.BackgroundImage = DBUpgradeData2.Properties.Resources.no_video;
        }

        public ucVideo(bool bMute)
        {
            InitializeComponent();
            pnlNoVideos.BackgroundImage = DBUpgradeData2.Properties.Resources.no_video;
            muted = bMute;
        }

        public void OpenVideo(string Path)
        {
            HideNoVidsScreen();
            curFolder = "";
            if (muted) myPlayer.settings.mute = true;
            myPlayer.URL = Path;
        }

        private void Init()
        {
            // Later calls return at once, keeping the existing player.
            if (initdone) return;

            myPlayer = new AxWindowsMediaPlayer();
            this.myPlayer.Dock = DockStyle.Fill;
            this.Controls.Add(myPlayer);
            // Keeps the player beneath pnlNoVideos, so ShowNoVideosMessage can bring the panel
            // over it.
            myPlayer.SendToBack();
            initdone = true;
        }

        public void OpenFolder(string Path)
        {
            Init();
            HideNoVidsScreen();
            
            DirectoryInfo di = new DirectoryInfo(Path);
            curFolder = Path;

            try
            {
                // Every file is taken, not just videos; a missing or unreadable folder throws here
                // and falls to the catch, which shows the panel.
                FileInfo[] files = di.GetFiles();

                if (files.Length == 0)
                {
                    ShowNoVideosMessage();
                    return;
                }

                IWMPPlaylist playlist = myPlayer.playlistCollection.newPlaylist("myplaylist");
                IWMPMedia media;

                // Items are appended in the order GetFiles returns them.
                foreach (FileInfo fi in files)
                {
                    media = myPlayer.newMedia(fi.FullName);
                    playlist.appendItem(media);
                }

                OpenPlaylist(playlist);
            }
            catch { ShowNoVideosMessage(); }
        }

        public void OpenPlaylist(IWMPPlaylist playlist)
        {
            HideNoVidsScreen();
            // Full mode shows the player's own transport controls.
            myPlayer.uiMode = "full";
            myPlayer.stretchToFit = true;
            myPlayer.currentPlaylist = playlist;
            if (muted) myPlayer.settings.mute = true;
            myPlayer.Ctlcontrols.play();
        }

        public void ShowNoVideosMessage()
        {
            pnlNoVideos.Visible = true;
            pnlNoVideos.BringToFront();
        }

        public void StopVideo()
        {
            // Any error from stop is swallowed, including a call made before the player exists.
            try
            {
                myPlayer.Ctlcontrols.stop();
            } catch { }
        }

        private void ucVideo_Load(object sender, EventArgs e)
        {
            // Creates the player unless OpenFolder already did.
            if (myPlayer == null) Init();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Toggles between stopped and playing based on the current state.
            if (myPlayer.playState == WMPPlayState.wmppsPlaying)
                myPlayer.Ctlcontrols.stop();
            else
                myPlayer.Ctlcontrols.play();
        }

        private void lblOpenFolder_Click(object sender, EventArgs e)
        {
            // Creates the folder if needed so Explorer has something to open.
            if (!Directory.Exists(curFolder)) Directory.CreateDirectory(curFolder);
            Process.Start("explorer.exe", curFolder);
        }

        private void lblBrowseFiles_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(curFolder)) Directory.CreateDirectory(curFolder);
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "Video Files|*.mkv;*.flv;*.mp4;*.mpg;*.avi;*.wma;*.wmv;*.mov;*.wav;*.mp2;*.mp3|All Files|*.*";
            of.Title = "Select video file..";
            of.InitialDirectory = curFolder;
            of.Multiselect = true;
            DialogResult result = of.ShowDialog();
            if (result == DialogResult.OK)
            {
                FileInfo fi;
                foreach (string file in of.FileNames)
                {
                    fi = new FileInfo(file);
                    // A file whose name already exists in the folder is skipped, since File.Copy
                    // would throw on it and stop the remaining copies.
                    if (!File.Exists(curFolder + "\\" + fi.Name))
                        File.Copy(file, curFolder + "\\" + fi.Name);
                }
                // Raised once after all copies, and only when the dialog returned OK.
                if (VideosAdded != null) VideosAdded(curFolder);
            }
        }

        private void HideNoVidsScreen()
        {
            pnlNoVideos.Visible = false;
        }

        private void lblHideNoVidsScreen_Click(object sender, EventArgs e)
        {
            HideNoVidsScreen();
        }

        public bool NoVideos
        {
            get
            {
                // True while the panel is showing.
                return pnlNoVideos.Visible;
            }
        }

        public WMPPlayState PlayState
        {
            get
            {
                // Reports undefined until Init has created the player.
                if (myPlayer == null) return WMPPlayState.wmppsUndefined;
                else return myPlayer.playState;
            }
        }

    }
}
