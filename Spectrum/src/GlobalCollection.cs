using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Media;
using System.Windows.Forms;
using Libraries;
using Libraries.Logging;

namespace Spectrum
{
    /// <summary>
    /// The main program's shared state: the menu tree of tests and their images, the user
    /// profiles, the VA chart data, sequences, languages, voices, and the canvas that the painters
    /// draw into, with its events. Loaded from Spectrum.dat through DatabaseObject and
    /// SpectrumSettings, in the order DataLoader.LoadData calls the loads.
    /// </summary>
    public static partial class GlobalCollection
    {
        public delegate void voidDelegate();
        public delegate void SettingDelegate(string SettingName, string SettingValue);

        public static event voidDelegate ImageChanged;
        public static event voidDelegate PrimaryCanvasChanged;
        public static event voidDelegate CanvasSizeChanged;
        public static event SettingDelegate SettingLoaded;

        private static readonly string[] LevelNames = { "TopLevelMenu", "SecondLevel", "ThirdLevel", "FourthLevel" };

        #region State
        public static TestButton[] Menus = new TestButton[0];
        public static TestButton curTest;
        public static int[] curTestPath;
        public static UserProfile[] UserProfiles = new UserProfile[0];
        public static int curProfileIndex = -1;
        public static Sequence[] Sequences = new Sequence[0];
        public static int curSeqPos = 0;
        public static Language[] Languages = new Language[0];
        public static VAData[] VAList = new VAData[0];
        public static VANotationType[] VANotationTypes = new VANotationType[0];
        public static int VaID = 0;
        public static DebugOptions DebugSettings = new DebugOptions();

        public static RemoteHID.RemoteHID myRemote;
        public static Reporting.MailSender myEmailer = new Reporting.MailSender();
        public static DateTime ExpiryDate;
        public static string SerialKey;
        public static string MachineID;
        public static DateTime SessionStartTime = DateTime.Now;
        public static int ActiveGroupID = -1;
        public static string ActiveGroupName;
        public static bool ShowHiddenGCM = false;
        public static bool AlternateDefaultsEnabled = false;
        public static int RenderType = 0;

        public static bool CustomMode = false;
        public static bool isDuoBackground = false;
        public static string ContextedTestValue = "";
        public static Color CanvasColor = Color.White;
        public static PictureBoxSizeMode SizeMode = PictureBoxSizeMode.Zoom;
        public static Image SourceImage;
        public static double RealImageHeight = 0;
        public static int NextRotateAngle = 100;
        public static bool WheelChair = false;
        public static float PixelSize = 0.25f;

        public static Image ArrowIndicator;
        public static int ArrowIndicatorXOffset = 0;
        public static int ArrowIndicatorYOffset = 0;
        public static bool ShowArrowIndicator = false;
        public static bool BlankOutPrimaryDisplay = false;
        public static bool BlankOutSecondaryDisplay = false;
        public static Color BlankOutColor = Color.Black;
        public static double ShowSecondScreenDuration = 10;
        public static bool MouseHidden = false;
        public static int MouseDownX, MouseDownY, MouseMoveX, MouseMoveY;
        public static bool VideoPlayerActive = false;
        public static bool DisplayVidsOnPatientScreen = false;

        public static bool ScreensaverActive = false;
        public static bool ScreensaverRunning = false;
        public static bool ScreensaverEnabled = false;
        public static bool ScreensaverDelayInSeconds = false;
        public static int ScreensaverDelay = 10;
        public static Image ScreensaverPatientImage;
        public static Image ScreensaverPractitionerImage;

        public static Brush LightGreenBrush = new SolidBrush(Color.FromArgb(0, 255, 0));
        public static Brush LightRedBrush = new SolidBrush(Color.FromArgb(255, 0, 0));
        public static Brush DarkGreenBrush = new SolidBrush(Color.FromArgb(0, 128, 0));
        public static Brush DarkRedBrush = new SolidBrush(Color.FromArgb(128, 0, 0));

        public static string VoiceTable = "Voice";
        public static string VoiceWHEREClause = "";
        private static string[] VoiceTooltips = new string[4];
        private static byte[][] VoiceData = new byte[4][];
        private static SoundPlayer Player;

        private static Size canvasSize = new Size(640, 480);
        private static Image currentImage = new Bitmap(640, 480);
        private static string primaryDisplayName = StaticMethods.FixDisplayName(Screen.PrimaryScreen.DeviceName);
        private static int userID = -1;
        private static int renderedAngle = 100;
        #endregion

        #region Properties
        public static Size CanvasSize
        {
            get { return canvasSize; }
            set
            {
                if (value == canvasSize)
                    return;
                canvasSize = value;
                if (CanvasSizeChanged != null)
                    CanvasSizeChanged();
            }
        }

        /// <summary>
        /// What the practitioner's display shows: the screensaver picture while it runs.
        /// </summary>
        public static Image CurrentImage
        {
            get
            {
                if (ScreensaverActive && ScreensaverPractitionerImage != null)
                    return ScreensaverPractitionerImage;
                return currentImage;
            }
            set { currentImage = value; }
        }

        /// <summary>
        /// What the patient's display shows: the screensaver picture while it runs.
        /// </summary>
        public static Image CurrentPatientImage
        {
            get
            {
                if (ScreensaverActive && ScreensaverPatientImage != null)
                    return ScreensaverPatientImage;
                return currentImage;
            }
        }

        public static string CurrentDisplayAspect
        {
            get { return (double)canvasSize.Width / canvasSize.Height < 1.4 ? "Square" : "Wide"; }
        }

        /// <summary>
        /// The display the patient looks at; a change makes the windows report their canvas again.
        /// </summary>
        public static string PrimaryDisplayName
        {
            get { return primaryDisplayName; }
            set
            {
                primaryDisplayName = value;
                if (PrimaryCanvasChanged != null)
                    PrimaryCanvasChanged();
            }
        }

        public static TimeSpan Uptime
        {
            get { return DateTime.Now - SessionStartTime; }
        }

        public static string EmailAddress
        {
            get { return (string)SpectrumSettings.Settings["-1", "Email"].Data; }
            set { SpectrumSettings.Settings["-1", "Email"].Data = value; }
        }

        /// <summary>
        /// Selecting a user makes that profile current: its test defaults, its sequences and its
        /// display settings apply.
        /// </summary>
        public static int UserID
        {
            get { return userID; }
            set
            {
                userID = value;
                curProfileIndex = -1;
                for (int i = 0; i < UserProfiles.Length; i++)
                    if (UserProfiles[i].UserID == value)
                        curProfileIndex = i;
                if (curProfileIndex == -1)
                    return;
                PixelSize = UserProfiles[curProfileIndex].PixelSize;
                LightGreenBrush = new SolidBrush(UserProfiles[curProfileIndex].LightGreen);
                LightRedBrush = new SolidBrush(UserProfiles[curProfileIndex].LightRed);
                DarkGreenBrush = new SolidBrush(UserProfiles[curProfileIndex].DarkGreen);
                DarkRedBrush = new SolidBrush(UserProfiles[curProfileIndex].DarkRed);
                VaID = UserProfiles[curProfileIndex].DefaultVAID;
                DisplayVidsOnPatientScreen = SettingText(value, "DisplayVidsOnPatientScreen", "0") == "1";
                string display = SettingText(value, "PrimaryDisplayName", null);
                if (display != null)
                    PrimaryDisplayName = display;
                ApplyUserDefaults();
                LoadSequences();
            }
        }

        public static UserProfile CurUserProfile
        {
            get
            {
                if (curProfileIndex < 0 || curProfileIndex >= UserProfiles.Length)
                    return new UserProfile();
                return UserProfiles[curProfileIndex];
            }
        }

        public static int MonitorDistance { get { return CurUserProfile.MonitorDistance; } }
        public static int WheelChairDistance { get { return CurUserProfile.WheelChairDistance; } }

        public static int PatientViewDistance
        {
            get { return WheelChair ? WheelChairDistance : MonitorDistance; }
        }

        /// <summary>
        /// The index of the top-level button that opens at start: the user's default test.
        /// </summary>
        public static int DefaultTestIndex
        {
            get
            {
                int index = 0;
                for (int i = 0; i < Menus.Length; i++)
                {
                    if (Menus[i].TestID == CurUserProfile.DefaultTestID)
                        return i;
                    if (Menus[i].isDefault)
                        index = i;
                }
                return index;
            }
        }

        public static bool CanRotate
        {
            get { return curTest.ExtraAction != null && curTest.ExtraAction.IndexOf("Rotate") != -1; }
        }

        public static Sequence CurrentSequence
        {
            get
            {
                if (curSeqPos < 0 || curSeqPos >= Sequences.Length)
                    return null;
                return Sequences[curSeqPos];
            }
        }

        public static Color LightGreen
        {
            set { SetColour(ref UserProfiles[curProfileIndex].LightGreen, ref LightGreenBrush, value); }
        }

        public static Color LightRed
        {
            set { SetColour(ref UserProfiles[curProfileIndex].LightRed, ref LightRedBrush, value); }
        }

        public static Color DarkGreen
        {
            set { SetColour(ref UserProfiles[curProfileIndex].DarkGreen, ref DarkGreenBrush, value); }
        }

        public static Color DarkRed
        {
            set { SetColour(ref UserProfiles[curProfileIndex].DarkRed, ref DarkRedBrush, value); }
        }

        public static VASetting CurUserVASettings
        {
            get
            {
                ArrayList settings = CurUserProfile.VASettings;
                if (settings == null || settings.Count == 0)
                    return new VASetting();
                foreach (VASetting vas in settings)
                    if (vas.VAID == VaID)
                        return vas;
                return (VASetting)settings[0];
            }
        }
        #endregion

        #region Loading
        public static void Init()
        {
            Menus = new TestButton[0];
            UserProfiles = new UserProfile[0];
            curProfileIndex = -1;
            userID = -1;
            Sequences = new Sequence[0];
            SpectrumSettings.Settings.LoadSettings();
        }

        /// <summary>
        /// The profiles from Users, each with its settings from UserSettings and its test defaults.
        /// </summary>
        public static void LoadUserProfiles()
        {
            DataSet ds = new DataSet();
            if (!DatabaseObject.GetTable(ref ds, "Users", "*", "", "UserID"))
                return;
            UserProfile[] profiles = new UserProfile[ds.Tables["Users"].Rows.Count];
            int i = 0;
            foreach (DataRow dr in ds.Tables["Users"].Rows)
            {
                UserProfile p = new UserProfile();
                p.UserID = Convert.ToInt32(dr["UserID"]);
                p.UserName = dr["UserName"].ToString();
                p.MonitorDistance = Convert.ToInt32(dr["MonitorDistance"]);
                p.WheelChairDistance = Convert.ToInt32(dr["WheelChairDistance"]);
                p.PixelSize = StaticMethods.ParseFloat(dr["PixelSize"].ToString());
                p.MonitorSize = dr["MonSize"].ToString().Replace("inch", "\"");
                p.DefaultVAID = Convert.ToInt32(dr["DefaultVAID"]);
                p.DefaultTestID = Convert.ToInt32(dr["DefaultTestID"]);
                p.SlideTime = Convert.ToInt32(dr["SlideTime"]);
                p.MirrorLetters = IsTrue(dr["MirrorLetters"]);
                p.UserLangID = int.Parse(dr["UserLangID"].ToString());
                p.PatientLangID = int.Parse(dr["PatientLangID"].ToString());
                p.LightGreen = Color.FromArgb(Convert.ToInt32(dr["LightGreen"]));
                p.LightRed = Color.FromArgb(Convert.ToInt32(dr["LightRed"]));
                p.DarkGreen = Color.FromArgb(Convert.ToInt32(dr["DarkGreen"]));
                p.DarkRed = Color.FromArgb(Convert.ToInt32(dr["DarkRed"]));

                p.Settings = new ProfileSettings(p.UserID);
                p.MirrorPatientScreen = SettingText(p.UserID, "MirrorPatientScreen", "No") == "Yes";
                p.ShowTooltips = IsTrue(SettingText(p.UserID, "ShowTooltips", "1"));
                p.ShowToolBars = IsTrue(SettingText(p.UserID, "ShowToolbars", "1"));
                p.ShowRemoteInfo = IsTrue(SettingText(p.UserID, "ShowRemoteInfo", "True"));
                p.ShowRemoteSeqInfo = IsTrue(SettingText(p.UserID, "ShowRemoteSeqInfo", "True"));
                p.RemoteMoveSpeed = int.Parse(SettingText(p.UserID, "RemoteSpeed", "0"));
                p.MouseIdleTimout = double.Parse(SettingText(p.UserID, "MouseIdleTime", "0"), CultureInfo.InvariantCulture);
                p.LeftNotationIndex = int.Parse(SettingText(p.UserID, "LeftNotationIndex", "0"));
                p.RightNotationIndex = int.Parse(SettingText(p.UserID, "RightNotationIndex", "6"));
                p.TooltipFont = ParseFont(SettingText(p.UserID, "TooltipFont", "Calibri,20.25,Bold,DarkBlue"), out p.TooltipFontColor);
                p.VASideNotationFont = ParseFont(SettingText(p.UserID, "VASideNotationFont", "Calibri,16,Regular,Black"), out p.SideNotationFontColor);
                p.VASideNotationFontHighlighted = new Font(p.VASideNotationFont.FontFamily, p.VASideNotationFont.Size + 2, FontStyle.Bold);
                Color contrastColour;
                p.ContrastSideNotationFont = ParseFont(SettingText(p.UserID, "ContrastSideNotationFont", "Calibri,16,Regular,Black"), out contrastColour);
                p.ContrastSideNotationFontHighlighted = new Font(p.ContrastSideNotationFont.FontFamily, p.ContrastSideNotationFont.Size + 2, FontStyle.Bold);
                p.VASettings = new ArrayList();
                p.TestDefaults = GetTestDefaults(p.UserID);
                profiles[i++] = p;
            }
            UserProfiles = profiles;
        }

        /// <summary>
        /// Logs the licence type stored by the last licence check; nothing is unlocked from here.
        /// </summary>
        public static void ApplyLicenceType()
        {
            try
            {
                Log.Addline("Stored licence type: " + (StaticMethods.LicenseType ?? "none"));
            }
            catch (Exception ex)
            {
                Log.Addline("ApplyLicenceType Error: " + ex.Message);
            }
        }

        /// <summary>
        /// The test defaults of every profile, so the right child opens first under each test.
        /// </summary>
        public static void LoadPriorityTestList()
        {
            for (int i = 0; i < UserProfiles.Length; i++)
                UserProfiles[i].TestDefaults = GetTestDefaults(UserProfiles[i].UserID);
        }

        public static ArrayList GetTestDefaults(int UserID)
        {
            ArrayList defaults = new ArrayList();
            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "TestDefaults", "*", "UserID = @p0", "", UserID))
                foreach (DataRow dr in ds.Tables["TestDefaults"].Rows)
                {
                    TestDefault td = new TestDefault();
                    td.TestID = Convert.ToInt32(dr["TestID"]);
                    td.TestTable = dr["TestTable"].ToString();
                    td.TestDefaultChildID = Convert.ToInt32(dr["TestDefaultChildID"]);
                    defaults.Add(td);
                }
            return defaults;
        }

        public static void LoadLanguages()
        {
            ArrayList list = new ArrayList();
            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "Language", "*", "", "LangID"))
                foreach (DataRow dr in ds.Tables["Language"].Rows)
                {
                    Language l = new Language();
                    l.LangID = Convert.ToInt32(dr["LangID"]);
                    l.LanguageName = dr["LanguageName"].ToString();
                    l.Icon = StaticMethods.ConvertToImage(dr["Icon"], "");
                    list.Add(l);
                }
            Languages = (Language[])list.ToArray(typeof(Language));
        }

        /// <summary>
        /// The VA charts (table VA), each with its line notations (VANotation) per notation type
        /// (VANotationType).
        /// </summary>
        public static void GetVAList()
        {
            DataSet ds = new DataSet();
            ArrayList types = new ArrayList();
            if (DatabaseObject.GetTable(ref ds, "VANotationType", "*", "", "NotationID"))
                foreach (DataRow dr in ds.Tables["VANotationType"].Rows)
                {
                    VANotationType t = new VANotationType();
                    t.NotationID = dr["NotationID"].ToString();
                    t.NotationTypeName = dr["NotationTypeName"].ToString();
                    types.Add(t);
                }
            VANotationTypes = (VANotationType[])types.ToArray(typeof(VANotationType));

            ArrayList charts = new ArrayList();
            if (DatabaseObject.GetTable(ref ds, "VA", "*", "", "VAID"))
                foreach (DataRow dr in ds.Tables["VA"].Rows)
                {
                    VAData va = new VAData();
                    va.VAID = Convert.ToInt32(dr["VAID"]);
                    va.VAName = dr["VAName"].ToString();
                    va.Notations = new ArrayList();
                    foreach (VANotationType t in VANotationTypes)
                    {
                        ArrayList lines = new ArrayList();
                        DataSet dsLines = new DataSet();
                        if (DatabaseObject.GetTable(ref dsLines, "VANotation", "*", "VAID = @p0 AND NotationID = @p1", "LinePos", va.VAID, int.Parse(t.NotationID)))
                            foreach (DataRow line in dsLines.Tables["VANotation"].Rows)
                            {
                                VANotation n = new VANotation();
                                n.Notation = line["Notation"].ToString();
                                n.NotationMetricID = line["NotationMetricID"].ToString();
                                lines.Add(n);
                            }
                        va.Notations.Add(lines);
                    }
                    charts.Add(va);
                }
            VAList = (VAData[])charts.ToArray(typeof(VAData));
        }

        /// <summary>
        /// Every profile's chart settings from VADefaults; the optotype is stored by its ID.
        /// </summary>
        public static void GetVAUserSettings()
        {
            for (int i = 0; i < UserProfiles.Length; i++)
                UserProfiles[i].VASettings = LoadVASettings(UserProfiles[i].UserID);
        }

        private static ArrayList LoadVASettings(int UserID)
        {
            ArrayList settings = new ArrayList();
            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "VADefaults", "*", "UserID = @p0", "VAID", UserID))
                foreach (DataRow dr in ds.Tables["VADefaults"].Rows)
                {
                    VASetting vas = new VASetting();
                    vas.VAID = Convert.ToInt32(dr["VAID"]);
                    object opto = DatabaseObject.GetValue("SELECT Description FROM Optotype WHERE OptotypeID = @p0", Convert.ToInt32(dr["DefaultOptotypeID"]));
                    vas.DefaultOptoType = opto == null ? "Wide" : opto.ToString();
                    vas.LeftNotationID = Convert.ToInt32(dr["LeftNotationID"]);
                    vas.RightNotationID = Convert.ToInt32(dr["RightNotationID"]);
                    vas.Mask = dr["Mask"].ToString();
                    vas.DefaultLayout = dr["DefaultLayout"].ToString();
                    vas.SmallestLinePos = Convert.ToInt32(dr["SmallestLinePos"]);
                    vas.ShowLefttNotation = dr["ShowLefttNotation"].ToString();
                    vas.ShowRightNotation = dr["ShowRightNotation"].ToString();
                    vas.WideText = dr["WideText"].ToString();
                    vas.NarrowText = dr["NarrowText"].ToString();
                    vas.EText = dr["EText"].ToString();
                    vas.RingsText = dr["RingsText"].ToString();
                    vas.SymbolsText = dr["SymbolsText"].ToString();
                    vas.NumbersText = dr["NumbersText"].ToString();
                    vas.PicturesText = dr["PicturesText"].ToString();
                    settings.Add(vas);
                }
            return settings;
        }

        /// <summary>
        /// The current user's sequences, in stored order.
        /// </summary>
        public static void LoadSequences()
        {
            ArrayList list = new ArrayList();
            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "Sequence", "*", "UserID = @p0", "SeqNum", UserID))
                foreach (DataRow dr in ds.Tables["Sequence"].Rows)
                    list.Add(new Sequence(Convert.ToInt32(dr["SeqNum"]), dr["SeqName"].ToString(), dr["SeqOrder"].ToString()));
            Sequences = (Sequence[])list.ToArray(typeof(Sequence));
            if (curSeqPos >= Sequences.Length)
                curSeqPos = 0;
        }

        public static void UpdateGroupID()
        {
            object id = DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = @p0", ActiveGroupName ?? "");
            ActiveGroupID = id == null ? -1 : Convert.ToInt32(id);
        }

        /// <summary>
        /// The menu tree from TopLevelMenu down to FourthLevel, children under their ParentID in
        /// [Order].
        /// </summary>
        public static void GetMenuItems()
        {
            DataTable[] tables = new DataTable[4];
            for (int i = 0; i < 4; i++)
            {
                DataSet ds = new DataSet();
                DatabaseObject.GetTable(ref ds, LevelNames[i], "*", "", "[Order], TestID");
                tables[i] = ds.Tables[LevelNames[i]];
            }
            Menus = LoadLevel(tables, 0, 0, new int[0], "");
            ApplyUserDefaults();
        }

        private static TestButton[] LoadLevel(DataTable[] tables, int level, int parentID, int[] parentPath, string parentNamed)
        {
            ArrayList buttons = new ArrayList();
            if (tables[level] == null)
                return new TestButton[0];
            foreach (DataRow dr in tables[level].Rows)
            {
                if (level > 0 && Convert.ToInt32(dr["ParentID"]) != parentID)
                    continue;
                TestButton tb = new TestButton();
                tb.Name = dr["Name"].ToString();
                tb.origName = tb.Name;
                tb.Description = dr["TestDesc"].ToString();
                tb.Level = LevelNames[level];
                tb.LevelNum = level + 1;
                tb.Index = buttons.Count;
                tb.TestID = Convert.ToInt32(dr["TestID"]);
                tb.ParentID = parentID;
                tb.ExtraAction = dr["ExtraAction"].ToString();
                tb.BackColor = dr["BackColor"] is DBNull ? null : dr["BackColor"].ToString();
                tb.FourthLvlID = level == 3 ? tb.TestID.ToString() : "";
                tb.imgButtonPic = StaticMethods.ConvertToImage(dr["Icon"], "");
                tb.TableDefault = IsTrue(dr["isDefault"]);
                tb.Active = IsTrue(dr["Active"]);
                tb.ShowTestOnClick = IsTrue(dr["ShowTestOnClick"]);
                tb.TestDetails = new object[] { tb.TestID, tb.Level };
                tb.Path = new int[level + 1];
                parentPath.CopyTo(tb.Path, 0);
                tb.Path[level] = tb.Index;
                tb.PathNamed = parentNamed == "" ? tb.Name : parentNamed + "," + tb.Name;
                tb.SubMenu = level < 3 ? LoadLevel(tables, level + 1, tb.TestID, tb.Path, tb.PathNamed) : new TestButton[0];
                buttons.Add(tb);
            }
            return (TestButton[])buttons.ToArray(typeof(TestButton));
        }

        /// <summary>
        /// Adds the buttons of the active group's Features rows (TestTable, ParentID, Name,
        /// TestDesc, ExtraAction, Icon) under their parents; its GroupImages stand in for the
        /// images they name when a test's images load. Then hands the shared settings to
        /// SettingLoaded.
        /// </summary>
        public static void LoadApplyGroupContent(int GroupID)
        {
            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "Features", "*", "GroupID = @p0", "", GroupID) && ds.Tables["Features"].Columns.Contains("TestTable"))
                foreach (DataRow dr in ds.Tables["Features"].Rows)
                {
                    int level = Array.IndexOf(LevelNames, dr["TestTable"].ToString());
                    if (level < 1)
                        continue;
                    TestButton parent = GetTest(LevelNames[level - 1], Convert.ToInt32(dr["ParentID"]));
                    if (parent.Name == null)
                        continue;
                    TestButton tb = new TestButton();
                    tb.Name = tb.origName = dr["Name"].ToString();
                    tb.Description = dr["TestDesc"].ToString();
                    tb.ExtraAction = dr["ExtraAction"].ToString();
                    tb.Level = LevelNames[level];
                    tb.LevelNum = level + 1;
                    tb.ParentID = parent.TestID;
                    tb.TestID = -1 - parent.SubMenu.Length;
                    tb.FourthLvlID = "";
                    tb.Active = true;
                    tb.ShowTestOnClick = true;
                    tb.imgButtonPic = StaticMethods.ConvertToImage(dr["Icon"], "");
                    tb.TestDetails = new object[] { tb.TestID, tb.Level };
                    tb.Index = parent.SubMenu.Length;
                    tb.Path = new int[level + 1];
                    parent.Path.CopyTo(tb.Path, 0);
                    tb.Path[level] = tb.Index;
                    tb.PathNamed = parent.PathNamed + "," + tb.Name;
                    tb.SubMenu = new TestButton[0];
                    TestButton[] children = new TestButton[parent.SubMenu.Length + 1];
                    parent.SubMenu.CopyTo(children, 0);
                    children[tb.Index] = tb;
                    parent.SubMenu = children;
                    UpdateTest(parent);
                }

            ds = new DataSet();
            if (DatabaseObject.GetTable(ref ds, "UserSettings", "*", "UserID = -1"))
                foreach (DataRow dr in ds.Tables["UserSettings"].Rows)
                    if (SettingLoaded != null)
                        SettingLoaded(dr["SettingName"].ToString(), dr["SettingValue"].ToString());
        }
        #endregion

        #region Menu tree
        public static string GetLevelName(int Level)
        {
            if (Level < 1 || Level > 4)
                return "";
            return LevelNames[Level - 1];
        }

        /// <summary>
        /// The button at the path, at the depth that the level names.
        /// </summary>
        public static TestButton GetTest(int[] Path, string LevelName)
        {
            int depth = Array.IndexOf(LevelNames, LevelName);
            if (Path == null || depth < 0 || depth >= Path.Length)
                return new TestButton();
            TestButton[] list = Menus;
            for (int i = 0; i <= depth; i++)
            {
                if (list == null || Path[i] < 0 || Path[i] >= list.Length)
                    return new TestButton();
                if (i == depth)
                    return list[Path[i]];
                list = list[Path[i]].SubMenu;
            }
            return new TestButton();
        }

        /// <summary>
        /// The first button of that level with that name; apostrophes do not count, as the
        /// sequences store "E's" as "Es".
        /// </summary>
        public static TestButton GetTest(string Level, string Name)
        {
            return Find(Menus, Level, null, -1, (Name ?? "").Replace("'", ""), null);
        }

        public static TestButton GetTest(string Table, int TestID)
        {
            return Find(Menus, Table, null, TestID, null, null);
        }

        public static TestButton GetTest(string Name)
        {
            return Find(Menus, null, Name, -1, null, null);
        }

        public static TestButton GetTestByDesc(string Description)
        {
            return Find(Menus, null, null, -1, null, Description);
        }

        private static TestButton Find(TestButton[] list, string level, string name, int testID, string plainName, string desc)
        {
            if (list == null)
                return new TestButton();
            foreach (TestButton tb in list)
            {
                if ((level == null || tb.Level == level) && (name == null || tb.Name == name) && (testID == -1 || tb.TestID == testID)
                    && (plainName == null || tb.Name.Replace("'", "") == plainName) && (desc == null || tb.Description == desc))
                    return tb;
                TestButton found = Find(tb.SubMenu, level, name, testID, plainName, desc);
                if (found.Name != null)
                    return found;
            }
            return new TestButton();
        }

        /// <summary>
        /// Puts the button back into the tree at its path, so that changes to it stay.
        /// </summary>
        public static void UpdateTest(TestButton Test)
        {
            if (Test.Path == null || Test.Path.Length == 0)
                return;
            Test.Changed = false;
            TestButton[] list = Menus;
            for (int i = 0; i < Test.Path.Length - 1; i++)
                list = list[Test.Path[i]].SubMenu;
            list[Test.Path[Test.Path.Length - 1]] = Test;
        }

        /// <summary>
        /// The test's images and their overlays from Images, read once and kept in the tree; an
        /// image of the active group in GroupImages takes the place of the one it names.
        /// </summary>
        public static void GetTestImages(ref TestButton Test)
        {
            Test.TestImages = new ArrayList();
            Test.ImageOverlays = new ArrayList();
            DataSet ds = new DataSet();
            if (Test.Name != null && DatabaseObject.GetTable(ref ds, "Images", "*", "TestTable = @p0 AND TestID = @p1", "ImageOrder, ImageID", Test.Level ?? "", Test.TestID))
                foreach (DataRow dr in ds.Tables["Images"].Rows)
                {
                    object data = dr["Image"];
                    DataSet dsGroup = new DataSet();
                    if (DatabaseObject.GetTable(ref dsGroup, "GroupImages", "Image", "GroupID = @p0 AND ImageID = @p1", "", ActiveGroupID, Convert.ToInt32(dr["ImageID"])) && dsGroup.Tables["GroupImages"].Rows.Count > 0)
                        data = dsGroup.Tables["GroupImages"].Rows[0]["Image"];
                    Image img = StaticMethods.ConvertToImage(data, "");
                    if (img == null)
                        continue;
                    Test.TestImages.Add(img);
                    string overlay = dr["ImageOverlay"].ToString();
                    Test.ImageOverlays.Add(overlay == "" ? "none" : overlay);
                }
            Test.ImagesLoaded = true;
            TestButton inTree = GetTest(Test.Path, Test.Level);
            if (inTree.Name != null && inTree.TestID == Test.TestID)
            {
                inTree.TestImages = Test.TestImages;
                inTree.ImageOverlays = Test.ImageOverlays;
                inTree.ImagesLoaded = true;
                UpdateTest(inTree);
            }
        }

        /// <summary>
        /// Makes the child named by the default the one marked default under its parent.
        /// </summary>
        public static void ApplyDefault(TestDefault Default)
        {
            TestButton parent = GetTest(Default.TestTable, Default.TestID);
            if (parent.Name == null)
                return;
            bool found = false;
            foreach (TestButton child in parent.SubMenu)
                if (child.TestID == Default.TestDefaultChildID)
                    found = true;
            if (!found)
                return;
            for (int i = 0; i < parent.SubMenu.Length; i++)
                parent.SubMenu[i].isDefault = parent.SubMenu[i].TestID == Default.TestDefaultChildID;
        }

        /// <summary>
        /// Stores a default of the current user, in place of the one for the same parent.
        /// </summary>
        public static void SaveTestDefault(TestDefault Default)
        {
            DatabaseObject.DoNonQuery("DELETE FROM TestDefaults WHERE UserID = @p0 AND TestID = @p1 AND TestTable = @p2", UserID, Default.TestID, Default.TestTable ?? "");
            DatabaseObject.DoNonQuery("INSERT INTO TestDefaults (UserID, TestID, TestTable, TestDefaultChildID) VALUES (@p0, @p1, @p2, @p3)", UserID, Default.TestID, Default.TestTable ?? "", Default.TestDefaultChildID);
            if (curProfileIndex >= 0)
                UserProfiles[curProfileIndex].TestDefaults = GetTestDefaults(UserID);
        }

        /// <summary>
        /// The defaults of the menu tables, then the user's own; a group with no default opens its
        /// first button.
        /// </summary>
        private static void ApplyUserDefaults()
        {
            ResetDefaults(Menus);
            if (CurUserProfile.TestDefaults != null)
                foreach (TestDefault td in CurUserProfile.TestDefaults)
                    ApplyDefault(td);
        }

        private static void ResetDefaults(TestButton[] list)
        {
            bool any = false;
            for (int i = 0; i < list.Length; i++)
            {
                list[i].isDefault = list[i].TableDefault;
                any |= list[i].isDefault;
                ResetDefaults(list[i].SubMenu);
            }
            if (!any && list.Length > 0)
                list[0].isDefault = true;
        }

        /// <summary>
        /// Reloads the user's chart settings and test defaults from the database, dropping any
        /// change that was not saved.
        /// </summary>
        public static void UpdateUserDefaults(bool Saved)
        {
            if (curProfileIndex < 0)
                return;
            UserProfiles[curProfileIndex].VASettings = LoadVASettings(UserID);
            UserProfiles[curProfileIndex].TestDefaults = GetTestDefaults(UserID);
            ApplyUserDefaults();
        }

        /// <summary>
        /// Shows each button under the name it has in the database.
        /// </summary>
        public static void ApplyUserLanguage()
        {
            ApplyNames(Menus);
        }

        private static void ApplyNames(TestButton[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                list[i].Name = list[i].origName;
                ApplyNames(list[i].SubMenu);
            }
        }
        #endregion

        #region VA
        public static int GetVAID(string VAName)
        {
            foreach (VAData va in VAList)
                if (va.VAName == VAName)
                    return va.VAID;
            return -1;
        }

        public static VAData GetCurrentVAData(string Layout)
        {
            foreach (VAData va in VAList)
                if (va.VAName == Layout)
                    return va;
            VAData invalid = new VAData();
            invalid.VAName = "Invalid";
            invalid.Notations = new ArrayList();
            return invalid;
        }

        public static int GetLeftNotationIndex()
        {
            return NotationIndex(CurUserVASettings.LeftNotationID);
        }

        public static int GetRightNotationIndex()
        {
            return NotationIndex(CurUserVASettings.RightNotationID);
        }

        private static int NotationIndex(int NotationID)
        {
            for (int i = 0; i < VANotationTypes.Length; i++)
                if (VANotationTypes[i].NotationID == NotationID.ToString())
                    return i;
            return 0;
        }

        public static void SetLeftNotationID(int NotationID)
        {
            ChangeVASetting(NotationID, true);
        }

        public static void SetRightNotationID(int NotationID)
        {
            ChangeVASetting(NotationID, false);
        }

        private static void ChangeVASetting(int NotationID, bool Left)
        {
            ArrayList settings = CurUserProfile.VASettings;
            if (settings == null)
                return;
            for (int i = 0; i < settings.Count; i++)
            {
                VASetting vas = (VASetting)settings[i];
                if (vas.VAID != CurUserVASettings.VAID)
                    continue;
                if (Left)
                    vas.LeftNotationID = NotationID;
                else
                    vas.RightNotationID = NotationID;
                settings[i] = vas;
                return;
            }
        }
        #endregion

        #region Profile changes
        public static void SetDefaultTest(int TestID)
        {
            UserProfiles[curProfileIndex].DefaultTestID = TestID;
            UpdateUser("DefaultTestID", TestID);
        }

        public static void SetUserLang(int LangID)
        {
            UserProfiles[curProfileIndex].UserLangID = LangID;
            UpdateUser("UserLangID", LangID);
        }

        public static void SetPatientLang(int LangID)
        {
            UserProfiles[curProfileIndex].PatientLangID = LangID;
            UpdateUser("PatientLangID", LangID);
        }

        public static void SetMirrorLetters(bool Mirror)
        {
            UserProfiles[curProfileIndex].MirrorLetters = Mirror;
            UpdateUser("MirrorLetters", (Mirror ? 1 : 0));
        }

        public static void SetMirrorPatientScreen(bool Mirror)
        {
            UserProfiles[curProfileIndex].MirrorPatientScreen = Mirror;
            SetUserSetting(UserID, "MirrorPatientScreen", Mirror ? "Yes" : "No");
        }

        public static void SetMonitorDistance(int Distance)
        {
            UserProfiles[curProfileIndex].MonitorDistance = Distance;
            UpdateUser("MonitorDistance", Distance);
        }

        public static void SetWheelChairDistance(int Distance)
        {
            UserProfiles[curProfileIndex].WheelChairDistance = Distance;
            UpdateUser("WheelChairDistance", Distance);
        }

        public static void SetPixelSize(float Size)
        {
            PixelSize = Size;
            UserProfiles[curProfileIndex].PixelSize = Size;
            UpdateUser("PixelSize", Size.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetUserSetting(int UserID, string SettingName, string SettingValue)
        {
            Setting s = SpectrumSettings.Settings[UserID.ToString(), SettingName];
            s.Data = SettingValue;
            s.SaveAsUser(UserID.ToString());
        }

        private static void UpdateUser(string Column, object Value)
        {
            DatabaseObject.DoNonQuery("UPDATE Users SET " + Column + " = @p0 WHERE UserID = @p1", Value, UserID);
        }

        private static void SetColour(ref Color Colour, ref Brush ColourBrush, Color Value)
        {
            Colour = Value;
            ColourBrush = new SolidBrush(Value);
        }
        #endregion

        #region Canvas
        /// <summary>
        /// Tells the windows that show the canvas to repaint it. A rotatable test is drawn again
        /// first when its angle has moved.
        /// </summary>
        public static void ImageUpdated()
        {
            if (SourceImage != null && CanRotate && NextRotateAngle != renderedAngle)
                DrawSourceImage();
            if (ImageChanged != null)
                ImageChanged();
        }

        /// <summary>
        /// Fills the canvas with black, as between the images of a paused test.
        /// </summary>
        public static void ClearCanvas()
        {
            lock (currentImage)
                using (Graphics g = Graphics.FromImage(currentImage))
                    g.Clear(Color.Black);
        }

        /// <summary>
        /// Draws SourceImage onto the canvas in the CanvasColor background as SizeMode says, turned
        /// by the rotation angle when the test rotates, with ContextedTestValue's text while it is
        /// set, then repaints.
        /// </summary>
        public static void RenderSourceImage()
        {
            DrawSourceImage();
            if (ImageChanged != null)
                ImageChanged();
        }

        private static void DrawSourceImage()
        {
            Image source = SourceImage;
            if (source == null || canvasSize.Width <= 0 || canvasSize.Height <= 0)
                return;
            if (currentImage == null || currentImage.Size != canvasSize)
                currentImage = new Bitmap(canvasSize.Width, canvasSize.Height);
            RealImageHeight = source.Height;
            renderedAngle = NextRotateAngle;
            lock (currentImage)
                using (Graphics g = Graphics.FromImage(currentImage))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.Clear(CanvasColor);
                    if (isDuoBackground)
                    {
                        g.FillRectangle(Brushes.Red, 0, 0, canvasSize.Width / 2, canvasSize.Height);
                        g.FillRectangle(Brushes.Green, canvasSize.Width / 2, 0, canvasSize.Width - canvasSize.Width / 2, canvasSize.Height);
                    }
                    if (CanRotate)
                    {
                        g.TranslateTransform(canvasSize.Width / 2f, canvasSize.Height / 2f);
                        g.RotateTransform(NextRotateAngle - 100);
                        g.TranslateTransform(-canvasSize.Width / 2f, -canvasSize.Height / 2f);
                    }
                    g.DrawImage(source, Placement(source.Size));
                    // The text of the picture's overlay (its label or pixel separation) over it,
                    // below the 75 pixel top strip and the tooltip label (in the same font) under it.
                    if (ContextedTestValue != "")
                    {
                        g.ResetTransform();
                        using (Brush text = new SolidBrush(CurUserProfile.TooltipFontColor))
                            g.DrawString(ContextedTestValue, CurUserProfile.TooltipFont, text, 10, 80 + CurUserProfile.TooltipFont.Height);
                    }
                }
        }

        private static RectangleF Placement(Size source)
        {
            float w = source.Width, h = source.Height;
            switch (SizeMode)
            {
                case PictureBoxSizeMode.StretchImage:
                    return new RectangleF(0, 0, canvasSize.Width, canvasSize.Height);
                case PictureBoxSizeMode.Normal:
                    return new RectangleF(0, 0, w, h);
                case PictureBoxSizeMode.CenterImage:
                    return new RectangleF((canvasSize.Width - w) / 2, (canvasSize.Height - h) / 2, w, h);
                default:
                    float scale = Math.Min(canvasSize.Width / w, canvasSize.Height / h);
                    return new RectangleF((canvasSize.Width - w * scale) / 2, (canvasSize.Height - h * scale) / 2, w * scale, h * scale);
            }
        }

        public static Image ConvertToImage(object Source, string FallbackFile)
        {
            return StaticMethods.ConvertToImage(Source, FallbackFile);
        }

        /// <summary>
        /// Moves the mouse pointer, as the remote's direction keys do.
        /// </summary>
        public static void MoveCursor(double X, double Y)
        {
            Cursor.Position = new Point((int)X, (int)Y);
        }
        #endregion

        #region Remote and voices
        public static void InitRemote(string Port)
        {
            if (myRemote == null)
                myRemote = new RemoteHID.RemoteHID(Port);
            else
                myRemote.InitPort(Port);
        }

        /// <summary>
        /// Reads the four voice prompts of the current test (VoiceTable rows matching
        /// VoiceWHEREClause, by VoiceNum): their tooltips and recordings.
        /// </summary>
        public static void VoiceRetrieveThread()
        {
            string[] tooltips = new string[4];
            byte[][] data = new byte[4][];
            try
            {
                DataSet ds = new DataSet();
                if (VoiceWHEREClause != "" && DatabaseObject.GetTable(ref ds, VoiceTable, "*", VoiceWHEREClause, "VoiceNum"))
                    foreach (DataRow dr in ds.Tables[VoiceTable].Rows)
                    {
                        int i = Convert.ToInt32(dr["VoiceNum"]);
                        if (i < 0 || i > 3)
                            continue;
                        tooltips[i] = dr["Tooltip"].ToString();
                        data[i] = dr["Audio"] as byte[];
                    }
            }
            catch (Exception ex)
            {
                Log.Addline("VoiceRetrieve Error: " + ex.Message);
            }
            VoiceTooltips = tooltips;
            VoiceData = data;
        }

        public static string VoiceTooltip(int Index)
        {
            return VoiceTooltips[Index] ?? "";
        }

        public static void PlayAudioFile(int Index)
        {
            StopPlayback();
            if (VoiceData[Index] == null)
                return;
            try
            {
                Player = new SoundPlayer(new MemoryStream(VoiceData[Index]));
                Player.Play();
            }
            catch (Exception ex)
            {
                Log.Addline("PlayAudioFile Error: " + ex.Message);
            }
        }

        public static void StopPlayback()
        {
            try
            {
                if (Player != null)
                    Player.Stop();
            }
            catch
            {
            }
        }
        #endregion

        #region Helpers
        private static string SettingText(int UserID, string Name, string Default)
        {
            object data = SpectrumSettings.Settings[UserID.ToString(), Name].Data;
            return data == null ? Default : Convert.ToString(data, CultureInfo.InvariantCulture);
        }

        private static bool IsTrue(object Value)
        {
            if (Value == null || Value is DBNull)
                return false;
            string s = Value.ToString();
            return s == "1" || s.Equals("True", StringComparison.OrdinalIgnoreCase) || s.Equals("Yes", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// "family,size,style,colour", e.g. "Calibri,20.25,Bold,DarkBlue"; a colour name that is
        /// not known is read as hex ARGB.
        /// </summary>
        private static Font ParseFont(string Text, out Color Colour)
        {
            string[] parts = Text.Split(',');
            Colour = Color.Black;
            if (parts.Length > 3)
            {
                Colour = Color.FromName(parts[3]);
                int argb;
                if (!Colour.IsKnownColor && int.TryParse(parts[3], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                    Colour = Color.FromArgb(argb);
            }
            FontStyle style = FontStyle.Regular;
            if (parts.Length > 2)
                style = (FontStyle)Enum.Parse(typeof(FontStyle), parts[2]);
            return new Font(parts[0], StaticMethods.ParseFloat(parts[1]), style);
        }
        #endregion
    }
}
