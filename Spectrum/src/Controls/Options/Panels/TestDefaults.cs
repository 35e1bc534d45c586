/*
 * Lets the user choose, for each test in the GlobalCollection menu tree, which child is its
 * default, and for visual acuity (VA) charts the default optotype, layout, mask, smallest line and
 * notations. Load fills the top strip through LoadButtons, and clicks go to ButtonClicked.
 * ButtonClicked keeps the selected index per depth in Level1 to Level4, rebuilds the bottom strip
 * (one group per depth, each ended by a ToolStripSeparator) and shows either the test's image or a
 * chart drawn by VATool. A double-click or right-click goes to SetButtonDefault, which records a
 * pending change in ChangedTestDefaults or edits an entry of VASettings, then repaints the default
 * highlights. SaveChanges writes both lists to the TestDefaults and VADefaults tables with built
 * SQL and stores the notation indexes in the profile; Cancel calls UpdateUserDefaults(false).
 */
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using Libraries;
#endregion

namespace Spectrum.Controls.Options.Panels
{
    /// <summary>
    /// Control for visually defaulting test settings
    /// </summary>
    public partial class TestDefaults : OptionsPanel
    {
        #region Vars
        #region Controls
        /// <summary>
        /// Painter bound to pbTest in the constructor. In VA mode it draws the chart, and it
        /// carries the ETDRSMode and StaticVAMode flags that ButtonClicked clears on every click.
        /// </summary>
        internal VAPainter VATool;
        #endregion Controls

        #region Form Vars
        /// <summary>
        /// top level menu
        /// </summary>
        private GlobalCollection.TestButton[] Menus
        {
            // Level1 indexes this array, and Level2 to Level4 index the SubMenu chain below the
            // chosen entry.
            get { return GlobalCollection.Menus; }
        }
        /// <summary>
        /// Level1 to Level4 are the selected index at depths 1 to 4. GetSel maps a depth to one of
        /// them, and a top-level click resets the deeper three to 0 before the bottom strip is
        /// reloaded.
        /// </summary>
        private int Level1 = 0;
        private int Level2 = 0;
        private int Level3 = 0;
        private int Level4 = 0;
        /// <summary>
        /// Combo indexes used only in ETDRS mode. In the ETDRS list built by UpdateTestSettings,
        /// the starting values 0 and 6 select "UK Metric" and "VAS". SaveChanges stores them as
        /// profile settings.
        /// </summary>
        private int curLeftNotationIndex = 0;
        private int curRightNotationIndex = 6;
        /// <summary>
        /// Taken from the current user profile on Load. Entries are cast out, changed, and stored
        /// back at the same index. The entry for the chart on screen is found by comparing VAID
        /// with GetVAID(VATool.Layout).
        /// </summary>
        private ArrayList VASettings;
        /// <summary>
        /// Turned on by the top-level "VA" button. It switches highlighting, bottom-strip loading
        /// and image drawing to the VA behaviour; Shown turns it off again.
        /// </summary>
        private bool VAMode = false;
        #region CurrentTest
        /// <summary>
        /// The currently selected Test,
        /// also displays the default settings for this test
        /// </summary>
        private GlobalCollection.TestButton curTest;
        /// <summary>
        /// The setter loads images on first use, then shows the first image. If TestImages is still
        /// null after loading, the picture is left unchanged.
        /// </summary>
        private GlobalCollection.TestButton CurrentTest
        {
            set
            {
                curTest = value;
                // Passed by ref so GetTestImages can store the loaded images in curTest itself.
                if (!curTest.ImagesLoaded)
                    GlobalCollection.GetTestImages(ref curTest);
                if (curTest.TestImages != null)
                {
                    curTest.CurrentImageIndex = 0;
                    UpdateImage();
                }
            }
            get
            {
                return curTest;
            }
        }
        #endregion CurrentTest
        /// <summary>
        /// Set around the click path so cmbSmallestLine_SelectedIndexChanged ignores the index
        /// changes caused by UpdateTestSettings refilling the combo. It is set only by the event
        /// overload, not by the TestButton overload that Load calls.
        /// </summary>
        private bool ButtonClickedRunning = false;
        /// <summary>
        /// Alpha 110 of 255 gives a translucent dark background for buttons marked as default;
        /// other buttons get Transparent.
        /// </summary>
        private Color DefaultColor = Color.FromArgb(110, Color.Black);
        #endregion
        #endregion Form Vars

        #region UI

        #region Constructor
        /// <summary>
        /// Enable view design
        /// </summary>
        public TestDefaults()
        {
            // Must run first: pbTest only exists once InitializeComponent has created it, and
            // VAPainter takes it by ref.
            InitializeComponent();
            VATool = new VAPainter(ref pbTest);
            VATool.ClearBackground = false;
            HeaderMessage = "Set default selection for each test: \n  Double-Click or Right-click on a test to set it as default";
        }


        /// <summary>
        /// Initialization tasks
        /// </summary>
        private void TestDefaults_Load(object sender, EventArgs e)
        {
            // Clears pending changes and old top buttons so that loading the panel again neither
            // repeats buttons nor keeps stale changes.
            ChangedTestDefaults.Clear();
            tsOptionsTop.Items.Clear();
            //Load the menus into the top menu bar
            Level1 = LoadButtons(Menus, ref tsOptionsTop, false, false);
            VASettings = GlobalCollection.CurUserProfile.VASettings;
            // Opens the default top-level test. That click fills the bottom strip and picks a test
            // to show.
            ButtonClicked(Menus[Level1]);
        }
        #endregion Constructor

        /// <summary>
        /// Loads a set of buttons onto a strip
        /// </summary>
        /// <param name="List">The buttons to load</param>
        /// <param name="tsDest">The strip to load the button onto</param>
        /// <param name="EndWithSeperator">True if a seperator is needed at the end</param>
        /// <returns>the default index (the index of the button that is the default)</returns>
        internal int LoadButtons(GlobalCollection.TestButton[] List, ref ToolStrip tsDest, bool EndWithSeperator, bool LoadNonTestButtons)
        {
            // A null list adds nothing and returns -1, which the caller stores as the selection
            // for that depth.
            if (List == null) return -1;
            int ReturnIndex = 0;
            // Counts only the buttons added, so the returned index is a position on the strip
            // rather than in List. Example: if entries 0 and 1 are skipped and entry 2 is default,
            // the method returns 0.
            int ButtonsLoaded = 0; //do to skipped buttons can't index counting them
            for (int i = 0; i < List.Length; i++)
            {

                // Skipping childless entries applies only when LoadNonTestButtons is false. The
                // bottom-strip loads pass true and keep every entry.
                if (!LoadNonTestButtons)
                {
                    if (List[i].SubMenu == null)
                        continue;
                    if (List[i].SubMenu.Length < 1)
                        continue;
                }
                // Click opens the test, while right mouse-down and double-click both mark it as
                // default.
                List[i].CreateButton();
                List[i].btnTest.Click += new EventHandler(ButtonClicked);
                List[i].btnTest.MouseDown += new MouseEventHandler(btnTest_MouseDown);
                List[i].btnTest.DoubleClickEnabled = true;
                List[i].btnTest.DoubleClick += new EventHandler(btnTest_DoubleClick);
                // Outside VA mode, every default button is highlighted. In VA mode only
                // SecondLevel defaults are highlighted here; deeper VA levels are painted by
                // UpdateVADefaultIndications.
                if (List[i].Level == "SecondLevel" || !VAMode)
                    if (List[i].isDefault)
                        List[i].btnTest.BackColor = DefaultColor;
                tsDest.Items.Add(List[i].tsi);

                // When several entries are default, the last one wins. When none is default, the
                // return stays 0.
                if (List[i].isDefault)
                {
                    ReturnIndex = ButtonsLoaded;
                }

                // The separator counting in SetButtonDefault, UpdateVADefaultIndications,
                // UpdateButtonSelChecked and RemoveBottomButtons treats each separator as the
                // start of the next depth, so a separator added here shifts that count for the
                // buttons after it.
                if (List[i].ExtraAction == "EndWithSeperator")
                {
                    tsDest.Items.Add(new ToolStripSeparator());
                }
                ButtonsLoaded++;
            }
            // ButtonClicked passes true for every bottom-strip level. The separator that closes
            // each group is how the other methods tell the depths apart.
            if (EndWithSeperator)
            {
                tsDest.Items.Add(new ToolStripSeparator());
            }
            return ReturnIndex;
        }

        /// <summary>
        /// Sets a button as default based on double click
        /// </summary>
        private void btnTest_DoubleClick(object sender, EventArgs e)
        {
            // Double-click has the same effect as right-click.
            SetButtonDefault(sender);
        }

        /// <summary>
        /// Sets a button as default based on a right click
        /// </summary>
        private void btnTest_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only the right button marks a default; a left press is handled by Click.
                SetButtonDefault(sender);
            }
        }

        /// <summary>
        /// Set a button as the default, and sets any other buttons that were default to not default
        /// Updates the list of changes
        /// </summary>
        private void SetButtonDefault(object sender)
        {
            // Tag holds the int[] path to the test in the menu tree, and AccessibleName holds its
            // level name.
            GlobalCollection.TestButton tbn = GlobalCollection.GetTest((int[])((ToolStripItem)sender).Tag, ((ToolStripItem)sender).AccessibleName);
            // A default is stored against the parent under the table named one level up. For
            // example, a ThirdLevel button saves its TestID as the default child of its parent in
            // "SecondLevel". TopLevelMenu buttons match no case and change nothing.
            if (VAMode)
            {
                //always Add VAChange
                AddVAChange(tbn);
            }
            else
                switch (tbn.Level)
                {
                    case "SecondLevel":
                        AddChange(tbn.ParentID, tbn.TestID, "TopLevelMenu");
                        break;
                    case "ThirdLevel":
                        AddChange(tbn.ParentID, tbn.TestID, "SecondLevel");
                        break;
                    case "FourthLevel":
                        AddChange(tbn.ParentID, tbn.TestID, "ThirdLevel");
                        break;
                }

            // VA highlights depend on VASettings as well as isDefault, so VA mode uses its own
            // repaint.
            if (VAMode)
            {
                UpdateVADefaultIndications();
                return;
            }
            // Only the strip that owns the button is repainted. The depth counter starts at 2, the
            // first bottom-strip depth, and rises by one at each separator. Only items at the
            // clicked button's LevelNum are recoloured, each according to its own isDefault, which
            // ApplyDefault has just updated.
            int level = 2;
            foreach (ToolStripItem item in tbn.btnTest.Owner.Items)
            {
                if (item is ToolStripSeparator)
                {
                    level++;
                    continue;
                }
                if (level == tbn.LevelNum)
                    if (GlobalCollection.GetTest((int[])item.Tag, GlobalCollection.GetLevelName(level)).isDefault)
                        item.BackColor = DefaultColor;
                    else
                        item.BackColor = System.Drawing.Color.Transparent;
            }
        }

        /// <summary>
        /// Handles a Click for a TestButton
        /// </summary>
        private void ButtonClicked(object sender, EventArgs e)
        {
            // Ignores clicks while the panel is hidden. This includes the simulated click from
            // Shown.
            if (!Visible)
                return;
            ButtonClickedRunning = true;
            // The lookup uses the same Tag path and level name as SetButtonDefault.
            ButtonClicked(GlobalCollection.GetTest((int[])((ToolStripItem)sender).Tag, ((ToolStripItem)sender).AccessibleName));
            ButtonClickedRunning = false;
        }
        /// <summary>
        /// Click Handler And Preper For Loading another set of buttons
        /// </summary>
        private void ButtonClicked(GlobalCollection.TestButton tbn)
        {
            // Any navigation click marks the panel as changed.
            Changed = true;
            // Stops playback before a different test is loaded.
            GlobalCollection.StopPlayback();
            int T = -1;
            bool lastVAMode = VAMode;
            int setLevel = -1;
            // Leaving ETDRS by a top or second level button other than ETDRS forces a full VA
            // rebuild. lastVAMode set to false makes the rebuild below run, and setLevel 1 makes
            // it reload from depth 2 down.
            if (VATool.ETDRSMode && tbn.Name != "ETDRS" && tbn.LevelNum < 3)
            {
                lastVAMode = false;
                setLevel = 1;
            }
            // Both flags are cleared on every click. UpdateVASelection sets ETDRSMode again when
            // the ETDRS button is processed.
            VATool.ETDRSMode = false;
            VATool.StaticVAMode = false;
            // T is the depth clicked. The loading below rebuilds only depths deeper than T.
            // Example: a ThirdLevel click outside VA mode (T=3) first removes depth 4 with
            // RemoveBottomButtons(4), then reloads only depth 4.
            switch (tbn.Level)
            {
                case "TopLevelMenu":
                    T = 1;
                    // A top-level entry with no children returns here. Changed is already set and
                    // the VATool flags are already cleared, but the strips and the view stay as
                    // they were.
                    if (tbn.SubMenu.Length < 1)
                    {
                        return; //this button has no children, was a distriction button
                    }
                    Level1 = tbn.Index;
                    Level2 = 0;
                    Level3 = 0;
                    Level4 = 0;
                    // VA uses the "VAVoice" table. Any other top-level test clears the whole
                    // bottom strip and uses "Voice".
                    if (tbn.Name == "VA")
                    {
                        VAMode = true;
                        GlobalCollection.VoiceTable = "VAVoice";
                    }
                    else
                    {
                        tsOptionsBottom.Items.Clear();
                        GlobalCollection.VoiceTable = "Voice";
                        VAMode = false;
                    }
                    break;
                case "SecondLevel":
                    T = 2;
                    Level2 = tbn.Index;
                    // Outside VA mode, depths below the clicked one are removed so they can be
                    // reloaded. The VA strip is left intact.
                    if (!VAMode)
                    {
                        RemoveBottomButtons(3);
                    }
                    break;
                case "ThirdLevel":
                    T = 3;
                    Level3 = tbn.Index;
                    if (!VAMode)
                    {
                        RemoveBottomButtons(4);
                    }
                    break;
                case "FourthLevel":
                    T = 4;
                    Level4 = tbn.Index;
                    break;
            }//switch
            // The ETDRS override replaces the depth so the rebuild starts from depth 2.
            if (setLevel != -1)
                T = setLevel;
            //Load the buttons on the lower bar

            if (VAMode)
            {
                // The VA strip is rebuilt only when entering VA mode. All three depths come from
                // Menus[0] and the first child at each depth, not from Level1.
                if (!lastVAMode)//change to va mode
                {
                    tsOptionsBottom.Items.Clear();
                    if (T < 2)
                    {
                        Level2 = LoadButtons(Menus[0].SubMenu, ref tsOptionsBottom, true, true);
                    }
                    if (T < 3)
                    {
                        Level3 = LoadButtons(Menus[0].SubMenu[0].SubMenu, ref tsOptionsBottom, true, true);
                    }
                    if (T < 4)
                    {
                        Level4 = LoadButtons(Menus[0].SubMenu[0].SubMenu[0].SubMenu, ref tsOptionsBottom, true, true);
                    }
                    // Reached for every VA entry, since T here is at most 4. The clicked button
                    // becomes the current test before the selection logic below runs.
                    if (T < 5)
                    {
                        CurrentTest = tbn;
                    }
                }
            }
            else
            {
                // Each LoadButtons result becomes the selection for that depth, so the next call
                // descends into the default child just loaded. Example: a top-level click (T=1)
                // loads depths 2, 3 and 4 in turn, each under the previous default.
                if (T < 2)
                {
                    Level2 = LoadButtons(Menus[Level1].SubMenu, ref tsOptionsBottom, true, true);
                }
                if (T < 3)
                {
                    Level3 = LoadButtons(Menus[Level1].SubMenu[Level2].SubMenu, ref tsOptionsBottom, true, true);
                }
                // Skips depth 4 when the selected second-level entry has no children.
                if (T < 4 && Menus[Level1].SubMenu[Level2].SubMenu.Length > 0)
                {
                    Level4 = LoadButtons(Menus[Level1].SubMenu[Level2].SubMenu[Level3].SubMenu, ref tsOptionsBottom, true, true);
                }
            }
            // T stays -1 only when tbn.Level matches none of the four names. In that case no test
            // is shown and no settings are updated.
            if (T == -1)
                return;
           
            // Otherwise FindDefaultTest picks the last default button found on the bottom strip.
            if (tbn.ShowTestOnClick || tbn.Level == "FourthLevel")
            {
                CurrentTest = tbn;
            }
            else
            {
                CurrentTest = FindDefaultTest();
            }

            if (VAMode)
            {
                // After a top-level VA click, the saved selection at each of the three depths is
                // applied in order: chart type, optotype, then layout.
                if (tbn.Level == "TopLevelMenu")
                {
                    UpdateButtonSelChecked();
                    UpdateVASelection(Menus[Level1].SubMenu[Level2]);
                    UpdateVASelection(Menus[Level1].SubMenu[0].SubMenu[Level3]);
                    UpdateVASelection(Menus[Level1].SubMenu[0].SubMenu[0].SubMenu[Level4]);
                }
                else
                    UpdateVASelection(tbn);

                // ETDRS drops depths 3 and deeper, restores the notation indexes from the profile,
                // and hides the smallest-line choice.
                if (VATool.ETDRSMode)
                {
                    RemoveBottomButtons(3);
                    curLeftNotationIndex = GlobalCollection.CurUserProfile.LeftNotationIndex;
                    curRightNotationIndex = GlobalCollection.CurUserProfile.RightNotationIndex;
                    cmbLeftNotation.SelectedIndex = curLeftNotationIndex;
                    cmbRightNotation.SelectedIndex = curRightNotationIndex;
                    cmbSmallestLine.Visible = false;
                    lblSmallestLine.Visible = false;
                }
                else
                {
                    cmbSmallestLine.Visible = true;
                    lblSmallestLine.Visible = true;
                }
            }
            else
                UpdateButtonSelChecked();

            // Repaints default highlights before redrawing the chart.
            if (VAMode)
            {
                UpdateVADefaultIndications();
                VATool.RedrawVA();
            }
            // The settings group is shown only in VA mode, and UpdateTestSettings refills its
            // combos.
            grpTestSettings.Visible = VAMode;
            UpdateTestSettings();
        }


        #region Settings

        /// <summary>
        /// Finds the VASetting for the chart on screen, then colours the bottom strip. Depth 2 uses
        /// isDefault. At deeper depths a button counts as default when its name equals
        /// DefaultOptoType or DefaultLayout, or appears in Mask.
        /// </summary>
        private void UpdateVADefaultIndications()
        {
            GlobalCollection.VASetting vas = new GlobalCollection.VASetting();
            // Placeholder value. If VASettings is empty, vas keeps it and the method returns
            // without recolouring. If entries exist but none matches, vas ends as the last entry
            // scanned.
            vas.DefaultLayout = "1234";
            for (int j = 0; j < VASettings.Count; j++)
            {
                vas = (GlobalCollection.VASetting)VASettings[j];
                if (vas.VAID == GlobalCollection.GetVAID(VATool.Layout))
                {

                    break;
                }
            }
            if (vas.DefaultLayout == "1234")
                return;
            bool setDefult = false;
            int lvl = 2;
            foreach (ToolStripItem c in tsOptionsBottom.Items)
            {
                if (c is ToolStripSeparator)
                    lvl++;
                else
                {
                    GlobalCollection.TestButton tbn = GlobalCollection.GetTest((int[])c.Tag, GlobalCollection.GetLevelName(lvl));
                    // Deeper buttons are recoloured only when the looked-up test's LevelNum agrees
                    // with the counted depth.
                    if (lvl > 2)
                    {
                        if (lvl == tbn.LevelNum)
                        {
                            setDefult = false;
                            if (tbn.Name == vas.DefaultOptoType)
                                setDefult = true;
                            if (tbn.Name == vas.DefaultLayout)
                                setDefult = true;
                            // Mask is a ';'-joined list of names, tested with a substring search.
                            if (vas.Mask.IndexOf(tbn.Name) != -1)
                                setDefult = true;
                            if (setDefult)
                                c.BackColor = DefaultColor;
                            else
                                c.BackColor = System.Drawing.Color.Transparent;

                        }
                    }
                    else if (tbn.isDefault)
                        c.BackColor = DefaultColor;
                    else
                        c.BackColor = System.Drawing.Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Pending changes are keyed by parent TestID plus table name. ApplyDefault is called at
        /// once, before SetButtonDefault recolours from isDefault, rather than at save time.
        /// </summary>
        private void AddChange(int TestID, int ChildID, string Table)
        {
            bool AlreadyChanged = false;
            for (int i = 0; i < ChangedTestDefaults.Count; i++)
            {
                if (((GlobalCollection.TestDefault)(ChangedTestDefaults[i])).TestID == TestID
                    && ((GlobalCollection.TestDefault)ChangedTestDefaults[i]).TestTable == Table)
                {
                    GlobalCollection.TestDefault td = (GlobalCollection.TestDefault)ChangedTestDefaults[i];
                    td.TestDefaultChildID = ChildID;
                    ChangedTestDefaults[i] = td;
                    // Each matching pending entry gets the new child ID, so SaveChanges writes the
                    // latest choice.
                    GlobalCollection.ApplyDefault(td);
                }
            }
            if (!AlreadyChanged)
            {
                GlobalCollection.TestDefault td = new GlobalCollection.TestDefault();
                td.TestID = TestID;
                td.TestTable = Table;
                td.TestDefaultChildID = ChildID;
                ChangedTestDefaults.Add(td);
                GlobalCollection.ApplyDefault(td);
            }
        }

        /// <summary>
        /// Depth 2 is saved like a normal test default. Depth 3 sets the optotype, and depth 4 sets
        /// the layout or toggles a mask name. Both edit the VASetting of the chart on screen.
        /// </summary>
        private void AddVAChange(GlobalCollection.TestButton tbn)
        {
            if (tbn.LevelNum == 2)
                AddChange(tbn.ParentID, tbn.TestID, "TopLevelMenu");
            else if (tbn.LevelNum == 3)
            {
                for (int j = 0; j < VASettings.Count; j++)
                {
                    GlobalCollection.VASetting vas = (GlobalCollection.VASetting)VASettings[j];
                    if (vas.VAID == GlobalCollection.GetVAID(VATool.Layout))
                    {
                        vas.DefaultOptoType = tbn.Name;
                        // VATool is updated too, so the chart uses the new optotype without
                        // waiting for a save.
                        VATool.DefaultOptotype = tbn.Name;
                        VASettings[j] = vas;
                        break;
                    }
                }
            }
            else if (tbn.LevelNum == 4)
            {
                for (int j = 0; j < VASettings.Count; j++)
                {
                    GlobalCollection.VASetting vas = (GlobalCollection.VASetting)VASettings[j];
                    if (vas.VAID == GlobalCollection.GetVAID(VATool.Layout))
                    {
                        switch (tbn.Name)
                        {
                            // The four layouts are exclusive, so the last one clicked replaces
                            // DefaultLayout.
                            case "Full":
                            case "Row":
                            case "Column":
                            case "Single":
                                vas.DefaultLayout = tbn.Name;
                                break;
                            // Toggle rules: an empty Mask takes the name alone, an absent name is
                            // appended after ';', and a present name is removed by Replace.
                            // Example: "Duoch", then Space gives "Duoch;Space", then Duoch gives
                            // ";Space".
                            case "Duoch":
                                    if (vas.Mask == "")
                                    {
                                        vas.Mask = tbn.Name;
                                        break;
                                    }
                               
                                    if(vas.Mask.IndexOf(tbn.Name) == -1)
                                        vas.Mask = vas.Mask + ";" + tbn.Name;
                                    else
                                        vas.Mask = vas.Mask.Replace(tbn.Name, "");

                                break;
                            case "Space":
                                if (vas.Mask == "")
                                {
                                    vas.Mask = tbn.Name;
                                    break;
                                }
                                if (vas.Mask.IndexOf(tbn.Name) == -1)
                                    vas.Mask = vas.Mask + ";" + tbn.Name;
                                else
                                    vas.Mask = vas.Mask.Replace(tbn.Name, "");

                                break;
                            // Rand leaves the setting unchanged.
                            case "Rand":
                                break;
                            
                        }
                        // Stores the edited copy back into the list.
                        VASettings[j] = vas;
                        break;
                    }
                }
            }
        }
        
        #endregion Settings

        /// <summary>
        /// Code that handles updating the application when a button is selected,
        /// such as layout change in VA
        /// </summary>
        private void UpdateVASelection(GlobalCollection.TestButton tbn)
        {

            // Collects the names of sibling buttons that are exclusive with the clicked one. The
            // loop at the end unchecks them, then feeds the ExtraAction of every still-checked
            // bottom button to VATool.
            ArrayList ArrayList = new ArrayList();
            bool Logmar = false;
            switch (tbn.Name)
            {
                #region visual acuity specific
                // Chart types set VaID and reset with true. Their Logmar flag makes the user's
                // saved VASetting for that chart get applied by ApplyVASettings.
                case "Logmar":
                    ArrayList.Add("Snellen");
                    ArrayList.Add("3 Line");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(true);
                    //apply VA-specific settings
                    Logmar = true;
                    GlobalCollection.VaID = tbn.TestID;
                    break;
                case "Snellen":
                    ArrayList.Add("Logmar");
                    ArrayList.Add("3 Line");
                    tbn.btnTest.Checked = true;
                    Logmar = true;
                    VATool.Reset(true);
                    GlobalCollection.VaID = tbn.TestID;
                    break;
                case "3 Line":
                    ArrayList.Add("Logmar");
                    ArrayList.Add("Snellen");
                    tbn.btnTest.Checked = true;
                    Logmar = true;
                    VATool.Reset(true);
                    GlobalCollection.VaID = tbn.TestID;
                    break;
                // Optotype buttons are exclusive among themselves and reset with false.
                case "Wide":
                    ArrayList.Add("Narrow");
                    ArrayList.Add("E's");
                    ArrayList.Add("Rings");
                    ArrayList.Add("Pictures");
                    ArrayList.Add("Symbols");
                    ArrayList.Add("Numbers");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Narrow":
                    ArrayList.Add("Wide");
                    ArrayList.Add("E's");
                    ArrayList.Add("Rings");
                    ArrayList.Add("Pictures");
                    ArrayList.Add("Symbols");
                    ArrayList.Add("Numbers");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "E's":
                    ArrayList.Add("Wide");
                    ArrayList.Add("Narrow");
                    ArrayList.Add("Rings");
                    ArrayList.Add("Pictures");
                    ArrayList.Add("Symbols");
                    ArrayList.Add("Numbers");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Rings":
                    ArrayList.Add("Wide");
                    ArrayList.Add("Narrow");
                    ArrayList.Add("E's");
                    ArrayList.Add("Pictures");
                    ArrayList.Add("Symbols");
                    ArrayList.Add("Numbers");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Pictures":
                    ArrayList.Add("Wide");
                    ArrayList.Add("Narrow");
                    ArrayList.Add("E's");
                    ArrayList.Add("Rings");
                    ArrayList.Add("Symbols");
                    ArrayList.Add("Numbers");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Symbols":
                    ArrayList.Add("Wide");
                    ArrayList.Add("Narrow");
                    ArrayList.Add("E's");
                    ArrayList.Add("Rings");
                    ArrayList.Add("Pictures");
                    ArrayList.Add("Numbers");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Numbers":
                    ArrayList.Add("Wide");
                    ArrayList.Add("Narrow");
                    ArrayList.Add("E's");
                    ArrayList.Add("Rings");
                    ArrayList.Add("Pictures");
                    ArrayList.Add("Symbols");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                #endregion
                #region General Actions
                // Layout buttons are exclusive among themselves.
                case "Full":
                    ArrayList.Add("Row");
                    ArrayList.Add("Single");
                    ArrayList.Add("Column");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Single":
                    ArrayList.Add("Full");
                    ArrayList.Add("Column");
                    ArrayList.Add("Row");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Column":
                    ArrayList.Add("Full");
                    ArrayList.Add("Single");
                    ArrayList.Add("Row");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                case "Row":
                    ArrayList.Add("Full");
                    ArrayList.Add("Single");
                    ArrayList.Add("Column");
                    tbn.btnTest.Checked = true;
                    VATool.Reset(false);
                    break;
                // Duoch and Space toggle independently of each other and of the layouts.
                case "Duoch":
                    tbn.btnTest.Checked = !tbn.btnTest.Checked;
                    VATool.Reset(false);
                    break;
                case "Space":
                    tbn.btnTest.Checked = !tbn.btnTest.Checked;
                    VATool.Reset(false);
                    break;
                

                // Re-randomises the chart text and returns early, skipping the check loop and
                // UpdateFinished.
                case "Rand":
                    VATool.RandomizeText();
                    pbTest.Invalidate();
                    return;
                #endregion

                #region ETDRS

                // Sets the ETDRSMode that ButtonClicked reads right after this call, and sets the
                // lower limit to 0.
                case "ETDRS":
                    ArrayList.Add("Logmar");
                    ArrayList.Add("Snellen");
                    ArrayList.Add("3 Line");
                    ArrayList.Add("Contrast");
                    VATool.ETDRSMode = true;
                    VATool.VALowerLimit = 0;
                    VATool.Reset(false);
                    break;
                #endregion
                // Chart buttons are exclusive, and each one rebuilds the ETDRS lines.
                case "Chart R":
                    ArrayList.Add("Chart 1");
                    ArrayList.Add("Chart 2");
                    VATool.CreateETDRSLines(true);
                    break;
                case "Chart 1":
                    ArrayList.Add("Chart 2");
                    ArrayList.Add("Chart R");
                    VATool.CreateETDRSLines(true);
                    break;
                case "Chart 2":
                    ArrayList.Add("Chart 1");
                    ArrayList.Add("Chart R");
                    VATool.CreateETDRSLines(true);
                    break;
            }//switch

            if (Logmar)
            {
                // Loads the saved setting for this chart by name and checks the matching bottom
                // buttons before extra actions are applied.
                ApplyVASettings(GlobalCollection.CurUserProfile.GetVASetting(tbn.Name));
            }
        
            foreach (ToolStripItem c in tsOptionsBottom.Items)
            {
                if (c is ToolStripButton)
                {
                    // Unchecking runs before the Checked test, so an excluded sibling adds no
                    // ExtraAction.
                    if (ArrayList.Contains(c.Text))
                        ((ToolStripButton)c).Checked = false;
                    if (((ToolStripButton)c).Checked)
                        VATool.ApplyExtraAction(GlobalCollection.GetTest((int[])c.Tag, c.AccessibleName).ExtraAction);
                }
            }
            // User extra actions are applied after the button actions, then UpdateFinished
            // completes the update.
            foreach (string ExtraAction in UserExtraActions)
            {
                VATool.ApplyExtraAction(ExtraAction);
                
            }
            VATool.UpdateFinished();


        }
        /// <summary>
        /// Rebuilds the checked state of every bottom button from one VASetting. Checked are the
        /// chart whose VAID matches, the optotype whose tooltip minus "Spectrum " equals
        /// DefaultOptoType, the default layout, and Duoch or Space when named in Mask. Every other
        /// button is unchecked.
        /// </summary>
        private void ApplyVASettings(GlobalCollection.VASetting vas)
        {
            bool Check = false;
            foreach (ToolStripItem c in tsOptionsBottom.Items)
            {
                if (c is ToolStripButton)
                {
                    Check = false;
                    if (GlobalCollection.GetVAID(c.Text) == vas.VAID)
                        Check = true;

                    if (((ToolStripButton)c).ToolTipText.Replace("Spectrum ", "") == vas.DefaultOptoType)
                    {
                        string opt = vas.DefaultOptoType;
                        Check = true;
                        // Example: DefaultOptoType "X" matches the tooltip "Spectrum X", and
                        // VATool gets "Spectrum X" as both current and default optotype.
                        VATool.OptoType = "Spectrum " + opt;
                        VATool.DefaultOptotype = "Spectrum " + opt;
                    }
                    // The same value is written on every pass of the loop.
                    VATool.smallestlinePos = vas.SmallestLinePos;
                    if (c.Text == vas.DefaultLayout)
                    {
                        Check = true;
                    }
                    // For Duoch and Space, a name found in Mask also sets Check, which decides the
                    // checked state on the next line.
                    if (c.Text == "Duoch" || c.Text == "Space")
                        if (vas.Mask.IndexOf((string)c.Text) != -1)
                            Check = true;
                    ((ToolStripButton)c).Checked = Check;
                }
            }
            // The mask is copied to the painter once all buttons are set.
            VATool.Mask = vas.Mask;
        }
        
        /// <summary>
        /// Checks the buttons that are selected on the top level menu
        /// </summary>
        private void UpdateButtonSelChecked()
        {
            // The top strip is depth 1. Only the button whose Index equals Level1 is checked.
            int Level = 1;
            ToolStripItem c;
            foreach (object c1 in tsOptionsTop.Items)
            {
                c = (ToolStripItem)c1;
                if (c is ToolStripButton)
                {
                    if (GlobalCollection.GetTest((int[])c.Tag, c.AccessibleName).Index == Level1)
                        ((ToolStripButton)c).Checked = true;
                    else
                        ((ToolStripButton)c).Checked = false;
                }
            }
            // The bottom strip starts at depth 2 and moves one depth at each separator. The button
            // whose Index equals GetSel for that depth is checked.
            Level++;
            foreach (object c1 in tsOptionsBottom.Items)
            {
                c = (ToolStripItem)c1;
                if (c is ToolStripButton)
                {
                    if (GlobalCollection.GetTest((int[])c.Tag, c.AccessibleName).Index == GetSel(Level))
                        ((ToolStripButton)c).Checked = true;
                    else
                        ((ToolStripButton)c).Checked = false;
                }
                else if (c is ToolStripSeparator)
                    Level++;

            }

        }
        /// <summary>
        /// Depths outside 1 to 4 return -1, so no button there is checked unless its Index is -1.
        /// </summary>
        private int GetSel(int Level)
        {
            switch (Level)
            {
                case 1:
                    return Level1;
                case 2:
                    return Level2;
                case 3:
                    return Level3;
                case 4:
                    return Level4;
            }
            return -1;
        }
        private GlobalCollection.TestButton FindDefaultTest()
        {
            // If no bottom button is default, this new TestButton is returned and handed to the
            // CurrentTest setter.
            GlobalCollection.TestButton defTest = new GlobalCollection.TestButton();
            int Level = 2;
            foreach (ToolStripItem c in tsOptionsBottom.Items)
            {
                if (c is ToolStripButton)
                {
                    GlobalCollection.TestButton t = GlobalCollection.GetTest((int[])c.Tag, c.AccessibleName);
                    // Scans every depth, so the last default found wins.
                    if (t.isDefault)
                        defTest = GlobalCollection.GetTest((int[])c.Tag, c.AccessibleName);

                }
                else if (c is ToolStripSeparator)
                    Level++;
            }
            return defTest;
        }

        /// <summary>
        /// removes every thing on the bottom toolstrip from fromLevel to the end
        /// </summary>
        private void RemoveBottomButtons(int FromLevel)
        {
            // Depth counting starts at 2, and each item is tested before a separator raises the
            // depth. The separator closing depth FromLevel-1 is therefore kept. Example: FromLevel
            // 3 on [A, sep, B, sep, C, sep] keeps A and the first separator.
            int Level = 2;
            // Items are collected first and removed afterwards, so the Items collection is not
            // changed while it is being enumerated.
            System.Collections.ArrayList tbns = new System.Collections.ArrayList();
            foreach (object c in tsOptionsBottom.Items)
            {
                ToolStripItem tbn = (ToolStripItem)c;
                if (Level >= FromLevel)
                    tbns.Add(tbn);
                if (c is ToolStripSeparator)
                    Level++;
            }
            foreach (object c in tbns)
            {
                ToolStripItem tbn = (ToolStripItem)c;
                tsOptionsBottom.Items.Remove(tbn);
            }
        }


        #region Changed
        /// <summary>
        /// A list is kept of the changed defaults so that when saving the defaults only the ones that
        /// have been changed have to be saved
        /// </summary>
        private ArrayList ChangedTestDefaults = new ArrayList();

        /// <summary>
        /// Extra action names applied after the button actions in UpdateVASelection.
        /// </summary>
        ArrayList UserExtraActions = new ArrayList();
        #endregion Changed

        #region Saving
        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal
        /// </summary>
        private static string SqlText(object value)
        {
            // Null gives an empty string, and each quote is doubled, so "E's" becomes "E''s".
            if (value == null)
                return "";
            return value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Saves the Default for the tests that have been changed to the user profile
        /// </summary>
        public override void SaveChanges()
        {
            // Saving runs in three steps: pending test defaults, then VA settings, then notation
            // indexes in the profile.
            DataSet ds = new DataSet();
            string SQL = "";

            foreach (GlobalCollection.TestDefault td in ChangedTestDefaults)
            {
                SQL = "";
                // Deleting before inserting leaves one row per user, test and table, whatever was
                // stored before.
                SQL = "DELETE FROM TestDefaults WHERE UserID = " + GlobalCollection.UserID + " AND TestID = " + td.TestID + " AND TestTable = '" + SqlText(td.TestTable) + "'";
                DatabaseObject.DoNonQuery(SQL);
                SQL = "";
                if (SQL == "")
                {
                    SQL = "INSERT INTO TestDefaults ([UserID],[TestID],[TestTable],[TestDefaultChildID]) VALUES (";

                    SQL += " " + GlobalCollection.UserID + ",";
                    SQL += " " + td.TestID + ",";
                    SQL += " '" + SqlText(td.TestTable) + "',";
                    SQL += " " + td.TestDefaultChildID + "";

                    SQL += " )";
                }
                DatabaseObject.DoNonQuery(SQL);

            }
           

            // Existing VADefaults rows for the user decide UPDATE or INSERT for each setting. If
            // GetTable returns false, no VA settings are saved.
            if (DatabaseObject.GetTable(ref ds, "VADefaults", "*", "UserID = " + GlobalCollection.UserID))
            {
                SQL = "";
                foreach (GlobalCollection.VASetting vas in VASettings)
                {
                    SQL = "";
                    foreach (DataRow c in ds.Tables["VADefaults"].Rows)
                    {
                        // An UPDATE is built only for the setting whose VAID matches an existing
                        // row; otherwise SQL stays empty and the INSERT below is used.
                        if (int.Parse(c["VAID"].ToString()) == vas.VAID)
                        {
                            SQL = "UPDATE VADefaults SET ";
                            // The update maps the button names "Rings" and "E's" to the optotype
                            // descriptions "C" and "E" before looking up the ID. The insert branch
                            // maps them the same way. The (int) cast throws if the lookup returns null.
                            SQL += " DefaultOptotypeID = " + (int)DatabaseObject.GetValue("SELECT OptotypeID FROM Optotype Where Description = '" + SqlText(vas.DefaultOptoType.Replace("Rings", "C").Replace("E's", "E")) + "'");
                            SQL += ", LeftNotationID = " + vas.LeftNotationID;
                            SQL += ", RightNotationID = " + vas.RightNotationID;
                            SQL += ", Mask = '" + SqlText(vas.Mask) + "'";
                            SQL += ", DefaultLayout = '" + SqlText(vas.DefaultLayout) + "'";
                            SQL += ", SmallestLinePos = "+vas.SmallestLinePos;
                            SQL += ", ShowLefttNotation = '" + SqlText(vas.ShowLefttNotation) + "'";
                            SQL += ", ShowRightNotation = '" + SqlText(vas.ShowRightNotation) + "'";
                            SQL += " WHERE VAID = " + vas.VAID + " AND UserID = " + GlobalCollection.CurUserProfile.UserID;
                            break;
                        }
                    }
                    if (SQL == "")
                    {
                        // The INSERT has no column list, so the positional values must follow the
                        // VADefaults column order, including the seven text fields at the end.
                        SQL = "INSERT INTO VADefaults VALUES (";
                        SQL += " " + GlobalCollection.UserID;
                        SQL += ", " + vas.VAID;
                        SQL += ", " + (int)DatabaseObject.GetValue("SELECT OptotypeID FROM Optotype Where Description = '" + SqlText(vas.DefaultOptoType.Replace("Rings", "C").Replace("E's", "E")) + "'");
                        SQL += ", " + vas.LeftNotationID;
                        SQL += ",  " + vas.RightNotationID;
                        SQL += ",  '" + SqlText(vas.Mask) + "'";
                        SQL += ",  '" + SqlText(vas.DefaultLayout) + "'";
                        SQL += ",  " + vas.SmallestLinePos;
                        SQL += ",  '" + SqlText(vas.ShowLefttNotation) + "'";
                        SQL += ",  '" + SqlText(vas.ShowRightNotation) + "'";
                        SQL += ",  '" + SqlText(vas.WideText) + "'";
                        SQL += ",  '" + SqlText(vas.NarrowText) + "'";
                        SQL += ",  '" + SqlText(vas.EText) + "'";
                        SQL += ",  '" + SqlText(vas.RingsText) + "'";
                        SQL += ",  '" + SqlText(vas.SymbolsText) + "'";
                        SQL += ",  '" + SqlText(vas.NumbersText) + "'";
                        SQL += ",  '" + SqlText(vas.PicturesText) + "'";
                        SQL += " )";
                    }
                    DatabaseObject.DoNonQuery(SQL);
                }
            }

            // Notation indexes go to profile settings, not to VADefaults.
            GlobalCollection.CurUserProfile.Settings["LeftNotationIndex"].Data = curLeftNotationIndex;
            GlobalCollection.CurUserProfile.Settings["RightNotationIndex"].Data = curRightNotationIndex;
            GlobalCollection.CurUserProfile.Settings["LeftNotationIndex"].Save();
            GlobalCollection.CurUserProfile.Settings["RightNotationIndex"].Save();
            // Called with true after saving, while Cancel passes false.
            GlobalCollection.UpdateUserDefaults(true);
        }
        #endregion Saving

        /// <summary>
        /// Updates the picture box with the new image in the curTest
        /// </summary>
        private void UpdateImage()
        {
            // In VA mode the painter draws the chart. Otherwise it is switched off and the picture
            // box shows the test's current image.
            if (VAMode)
            {
                VATool.Active = true;
                VATool.RedrawVA();
                return;
            }
            VATool.Active = false;
            pbTest.Image = curTest.CurrentImage;
        }
        #region ETDRS
        /// <summary>
        /// Refills the VA combos. The smallest-line list takes the left notation of each current
        /// line. The notation lists are either a fixed ETDRS list or
        /// GlobalCollection.VANotationTypes. Setting SelectedIndex raises the change handlers, and
        /// only the smallest-line handler is suppressed by ButtonClickedRunning.
        /// </summary>
        private void UpdateTestSettings()
        {
            if (VAMode)
            {
                grpTestSettings.Text = "Settings for " + VATool.Layout + ":";
                cmbSmallestLine.Items.Clear();
                foreach (VAPainter.VALine vl in VATool.CurrentLines)
                {
                    cmbSmallestLine.Items.Add(vl.LeftNotation);
                }
                cmbLeftNotation.Items.Clear();
                cmbRightNotation.Items.Clear();
                if (VATool.ETDRSMode)
                {
                    cmbLeftNotation.Items.Add("UK Metric");
                    cmbLeftNotation.Items.Add("US Feet");
                    cmbLeftNotation.Items.Add("Decimal");
                    cmbLeftNotation.Items.Add("EU Metric");
                    cmbLeftNotation.Items.Add("MAR");
                    cmbLeftNotation.Items.Add("LogMAR");
                    cmbLeftNotation.Items.Add("VAS");
                    cmbRightNotation.Items.Add("UK Metric");
                    cmbRightNotation.Items.Add("US Feet");
                    cmbRightNotation.Items.Add("Decimal");
                    cmbRightNotation.Items.Add("EU Metric");
                    cmbRightNotation.Items.Add("MAR");
                    cmbRightNotation.Items.Add("LogMAR");
                    cmbRightNotation.Items.Add("VAS");
                    cmbLeftNotation.SelectedIndex = curLeftNotationIndex;
                    cmbRightNotation.SelectedIndex = curRightNotationIndex;
                }
                else//non-ETDRS
                {
                    for (int j = 0; j < GlobalCollection.VANotationTypes.Length; j++)
                    {
                        cmbLeftNotation.Items.Add(GlobalCollection.VANotationTypes[j].NotationTypeName);
                        cmbRightNotation.Items.Add(GlobalCollection.VANotationTypes[j].NotationTypeName);
                    }
                    // A saved position past the end falls back to 0 in both the combo and VATool.
                    // Example: with 8 lines, position 10 becomes 0.
                    if (VATool.DefautSmallestLinePos < cmbSmallestLine.Items.Count)
                        cmbSmallestLine.SelectedIndex = VATool.DefautSmallestLinePos;
                    else
                        cmbSmallestLine.SelectedIndex = VATool.DefautSmallestLinePos = 0;
                    cmbLeftNotation.SelectedIndex = GlobalCollection.GetLeftNotationIndex();
                    cmbRightNotation.SelectedIndex = GlobalCollection.GetRightNotationIndex();

                }
            }
        }

        /// <summary>
        /// Sets only the group caption from a test name.
        /// </summary>
        private void ShowTestSettings(GlobalCollection.TestButton tbn)
        {
            grpTestSettings.Text = "Settings for " + tbn.Name + ":";
        }



        private void cmbSmallestLine_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the refill done during a click.
            if (ButtonClickedRunning) return;
            VATool.DefautSmallestLinePos = cmbSmallestLine.SelectedIndex;
            if (VATool.ETDRSMode)
            {
            }
            else
            {
                // Outside ETDRS, the new position is stored in the VASetting whose VAID matches
                // the chart on screen.
                for (int j = 0; j < VASettings.Count; j++)
                {
                    GlobalCollection.VASetting vas = (GlobalCollection.VASetting)VASettings[j];
                    if (vas.VAID == GlobalCollection.GetVAID(VATool.Layout))
                    {
                        vas.SmallestLinePos = cmbSmallestLine.SelectedIndex;
                    }
                    VASettings[j] = vas;
                }
            }
            VAChanged();
        }
        /// <summary>
        /// Marks the painter as updated, finishes the update, then redraws.
        /// </summary>
        private void VAChanged()
        {
            VATool.Updated = true;
            VATool.UpdateFinished();
            VATool.RedrawVA();
        }
        #endregion ETDRS

        public override void Shown()
        {
            // Resets to non-VA mode with an empty bottom strip, then simulates a click on the
            // first top button. That click passes the Visible check only if the panel is visible.
            VAMode = false;
            tsOptionsBottom.Items.Clear();
            if (tsOptionsTop.Items.Count > 0)
                ButtonClicked(tsOptionsTop.Items[0], null);
        }

        public override void Cancel()
        {
            // Passes false, where SaveChanges passes true.
            GlobalCollection.UpdateUserDefaults(false);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Immediately deletes every TestDefaults row for the user. VADefaults and pending
            // changes are left untouched.
            DatabaseObject.DoNonQuery("DELETE FROM TestDefaults WHERE [UserID] = " + GlobalCollection.CurUserProfile.UserID);
        }

        private void cmbRightNotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In ETDRS mode the index is only remembered, and SaveChanges stores it in the
            // profile. Otherwise the combo index selects an entry of VANotationTypes, whose
            // NotationID is parsed, applied and redrawn.
            if (VATool.ETDRSMode)
            {
                curRightNotationIndex = cmbRightNotation.SelectedIndex;
            }
            else
            {
                GlobalCollection.SetRightNotationID(int.Parse(GlobalCollection.VANotationTypes[cmbRightNotation.SelectedIndex].NotationID));
                VAChanged();
            }

        }

        

        private void cmbLeftNotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same handling as the right-notation combo, applied to the left notation.
            if (VATool.ETDRSMode)
            {
                curLeftNotationIndex = cmbLeftNotation.SelectedIndex;
            }
            else
            {
                GlobalCollection.SetLeftNotationID(int.Parse(GlobalCollection.VANotationTypes[cmbLeftNotation.SelectedIndex].NotationID));
                VAChanged();
            }
        }
        #endregion ETDRS
    }
}
