/*
 * Lets the user pick a region on a world map or from a drop-down and starts group content
 * retrieval for it. Hovering over hard-coded rectangles of the map writes a region name into
 * lblHoverRegion, and the Paint handler draws that region's overlay, or the drop-down's selection
 * when nothing is hovered. Clicking the map copies the hovered region into the drop-down, and each
 * selection change rewrites this screen's "GroupName" data. On Next the region and group are saved
 * for the current user, then a background thread loads, fetches and installs the group's content.
 * It checks the RetrievingGroup and StopRetrievingGroup flags between steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SetupWizard.Properties;
using Libraries;

namespace SetupWizard.Screens
{
    public partial class scr1Region : Screenbase
    {
        /// <summary>
        /// The getter returns an empty string when nothing is selected; the setter selects the
        /// matching drop-down item and repaints the map so the overlay follows.
        /// </summary>
        private String RegionSelected
        {
        get 
            {
                if (cmbRegion.SelectedIndex == -1) return "";
                else return cmbRegion.SelectedItem.ToString(); 
            }
        set 
            {
                cmbRegion.SelectedItem = value;
                pbRegion.Invalidate();
            }
        }

        /// <summary>
        /// Flags shared by retrieval threads: RetrievingGroup makes a new run wait while another is
        /// active, and StopRetrievingGroup is checked between steps to abandon a run.
        /// </summary>
        bool StopRetrievingGroup = false;
        bool RetrievingGroup = false;
        
        public scr1Region()
        {
            InitializeComponent();
            // Starting group name, used until a drop-down selection replaces it with a "<region>
            // Default" value.
            this["GroupName"].Data = "South Africa";
            ScreenName = "Select your Region                                  ";
        }

        /// <summary>
        /// Each test is an open rectangle in picture-box pixels, and later matches overwrite
        /// earlier ones. For example (485,70) lies in both an Asia and a Europe rectangle and ends
        /// as Europe, while (450,130) lies in Africa and Middle East and ends as Middle East. A
        /// point outside every rectangle leaves an empty string.
        /// </summary>
        private void pbRegion_MouseMove(object sender, MouseEventArgs e)
        {
            //check hover over region
                string hoverRegion = "";

            if (e.X > 580 && e.X < 655)
                if (e.Y > 217 && e.Y < 280)
                    hoverRegion = "Australia";

            if (e.X > 112 && e.X < 293)
                if (e.Y > 45 && e.Y < 77)
                    hoverRegion = "North America";
            if (e.X > 290 && e.X < 357)
                if (e.Y > 17 && e.Y < 74)
                    hoverRegion = "North America";
            if (e.X > 175 && e.X < 262)
                if (e.Y > 84 && e.Y < 141)
                    hoverRegion = "North America";
            if (e.X > 230 && e.X < 302)
                if (e.Y > 77 && e.Y < 113)
                    hoverRegion = "North America";

            if (e.X > 240 && e.X < 293)
                if (e.Y > 150 && e.Y < 181)
                    hoverRegion = "South America";
            if (e.X > 256 && e.X < 332)
                if (e.Y > 181 && e.Y < 241)
                    hoverRegion = "South America";
            if (e.X > 272 && e.X < 295)
                if (e.Y > 248 && e.Y < 308)
                    hoverRegion = "South America";

            if (e.X > 379 && e.X < 397)
                if (e.Y > 78 && e.Y < 92)
                    hoverRegion = "United Kingdom";

            if (e.X > 362 && e.X < 456)
                if (e.Y > 122 && e.Y < 190)
                    hoverRegion = "Africa";

            if (e.X > 408 && e.X < 460)
                if (e.Y > 190 && e.Y < 243)
                    hoverRegion = "Africa";

            if (e.X > 418 && e.X < 444)
                if (e.Y > 244 && e.Y < 263)
                    hoverRegion = "South Africa";

            if (e.X > 479 && e.X < 691)
                if (e.Y > 44 && e.Y < 91)
                    hoverRegion = "Asia";
            if (e.X > 487 && e.X < 635)
                if (e.Y > 91 && e.Y < 135)
                    hoverRegion = "Asia";
            if (e.X > 509 && e.X < 611)
                if (e.Y > 136 && e.Y < 212)
                    hoverRegion = "Asia";

            if (e.X > 448 && e.X < 487)
                if (e.Y > 108 && e.Y < 167)
                    hoverRegion = "Middle East";

            if (e.X > 392 && e.X < 493)
                if (e.Y > 56 && e.Y < 84)
                    hoverRegion = "Europe";
            if (e.X > 376 && e.X < 467)
                if (e.Y > 93 && e.Y < 103)
                    hoverRegion = "Europe";
            // Setting the text raises TextChanged, which toggles the border; invalidating on every
            // move keeps the overlay in step with the pointer.
            lblHoverRegion.Text = hoverRegion;
            pbRegion.Invalidate();
        }

        private void lblHoverRegion_TextChanged(object sender, EventArgs e)
        {
            if (lblHoverRegion.Text != "") lblHoverRegion.BorderStyle = BorderStyle.FixedSingle;
            else lblHoverRegion.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// A hovered region takes priority over the selected one; each overlay image is drawn at a
        /// fixed offset on the base map, and an empty or unmatched name draws nothing.
        /// </summary>
        private void pbRegion_Paint(object sender, PaintEventArgs e)
        {
            String region = "None";

            if (lblHoverRegion.Text != "") { region = lblHoverRegion.Text; }
            else { region = RegionSelected;
            }

            switch (region)
            {
                case "Australia":
                    e.Graphics.DrawImage(Resources.oz, new Point(581, 214));
                    break;
                case "North America":
                    e.Graphics.DrawImage(Resources.northamerica, new Point(94, 13));
                    break;
                case "South America":
                    e.Graphics.DrawImage(Resources.southamerica, new Point(230, 145));
                    break;
                case "United Kingdom":
                    e.Graphics.DrawImage(Resources.uk, new Point(375, 75));
                    break;
                case "Africa":
                    e.Graphics.DrawImage(Resources.africa, new Point(362, 117));
                    break;
                case "South Africa":
                    e.Graphics.DrawImage(Resources.rsa, new Point(420, 239));
                    break;
                case "Asia":
                    e.Graphics.DrawImage(Resources.asia, new Point(469, 35));
                    break;
                case "Middle East":
                    e.Graphics.DrawImage(Resources.mideast, new Point(435, 105));
                    break;
                case "Europe":
                    e.Graphics.DrawImage(Resources.europe, new Point(375, 37));
                    break;
                default:
                    break;
            }
        }

        private void pbRegion_Click(object sender, EventArgs e)
        {
            // Only a click while a region is named selects it; the setter then raises the
            // drop-down's change event and repaints.
            if (lblHoverRegion.Text != "" && lblHoverRegion.Text != "None") RegionSelected = lblHoverRegion.Text;
        }

        private void cmbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbRegion.SelectedIndex != -1)
                pbRegion.Invalidate();


            UpdateSelectionGroup();

        }

        private void UpdateSelectionGroup()
        {
                // For example, selecting "Europe" stores "Europe Default" as the group name.
                this["GroupName"].Data = cmbRegion.SelectedItem.ToString() + " Default";

        }

        public override void ScreenShown()
        {
            // A stored region for the current user is restored when it is non-empty; otherwise
            // South Africa is selected. When this changes the selection, SelectedIndexChanged
            // updates GroupName.
            string Region = (string)SpectrumSettings.Settings[CurUserID, "Region"].Data;
            if (Region != "" && Region != null)
                cmbRegion.SelectedItem = Region;
            else
                RegionSelected = "South Africa";

            // The language list holds a single entry, so index 0 is the only choice.
            cmbRegionLang.SelectedIndex = 0;
            ShowTooltipSecs = 3F;
            UserHelp = "\nMove the mouse pointer over the World map and select your region by clicking the mouse button.\n\nUse the dropdown box to select the examiner language.";

            base.ScreenShown();
        }

        public override bool NextClicked()
        {
            // Settings are saved before the thread starts, and the current GroupName is passed as
            // the thread argument, so later screen changes do not alter this run.
            SaveSettings();
            Thread GC = new Thread(new ParameterizedThreadStart(GroupContentRetrieval));
            GC.Start(this["GroupName"].Data);
            return base.NextClicked();
        }

        /// <summary>
        /// Waits in 100 ms steps while another run is active, unless a stop has been requested,
        /// then marks itself as running. It writes the group name under the "-1" key, saves the
        /// downloaded group list to the database, and loads that group's info and content. It then
        /// selects the product, fetches and installs the content, returning early whenever the stop
        /// flag is set. The outer catch discards any failure.
        /// </summary>
        void GroupContentRetrieval(object GroupName)
        {
            while (RetrievingGroup && !StopRetrievingGroup) Thread.Sleep(100);
            RetrievingGroup = true;
            StopRetrievingGroup = false;
            try
            {
                SpectrumSettings.Settings["-1", "GroupName"].Data = (string)GroupName;
                SpectrumSettings.Settings["-1", "GroupName"].Save();
                List<string> ProductIDs = new List<string>();
                GroupContentClient.GroupList myList = new GroupContentClient.GroupList();
                // Uses the GroupListURL application setting when it is present, otherwise a
                // built-in address.
                myList.LoadListFromURL(System.Configuration.ConfigurationSettings.AppSettings["GroupListURL"] ?? "http://www.contentserver.example/content/Grouplist.xml");
                GroupContentClient.Client myGCClient = new GroupContentClient.Client("Spectrum");
                myGCClient.SaveGroupsInDB(myList, ProductIDs);

                GroupContentClient.Client myClient = new GroupContentClient.Client("Spectrum", (string)GroupName);
                if (StopRetrievingGroup) return;
                myClient.LoadGroupInfoFromDB();
                if (StopRetrievingGroup) return;
                myClient.myGroup.LoadContent(); // load information about them
                if (StopRetrievingGroup) return;
                myClient.myGroup.SelectProduct("Spectrum");
                if (StopRetrievingGroup) return;
                // A failed fetch is ignored so that installation is still attempted with whatever
                // content is already available.
                try
                {
                    myClient.FetchContent();
                }
                catch { }
                if (StopRetrievingGroup) return;
                try
                {
                    myClient.InstallContent(true);
                }
                catch (Exception) { }
            }
            catch { }
            RetrievingGroup = false;
        }

        /// <summary>
        /// Writes Region and GroupName for the current user; the drop-down must have a selection,
        /// since SelectedItem is dereferenced.
        /// </summary>
        public override void SaveSettings()
        {
            SpectrumSettings.Settings[CurUserID, "Region"].Data = cmbRegion.SelectedItem.ToString();
            SpectrumSettings.Settings[CurUserID, "Region"].SaveAsUser(CurUserID);
            SpectrumSettings.Settings[CurUserID, "GroupName"].Data = (string)(this["GroupName"].Data);
            SpectrumSettings.Settings[CurUserID, "GroupName"].SaveAsUser(CurUserID);

        }
    }
}
