using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Libraries;

namespace Spectrum
{
    public static partial class GlobalCollection
    {
        /// <summary>
        /// One button of the menu tree, a row of TopLevelMenu, SecondLevel, ThirdLevel or
        /// FourthLevel. A struct: a TestButton that is not found is default(TestButton), whose Name
        /// is null.
        /// </summary>
        public struct TestButton
        {
            public string Name;
            public string origName;
            public string Description;
            public string Level;
            public string ExtraAction;
            public string BackColor;
            public string FourthLvlID;
            public int LevelNum;
            public int Index;
            public int TestID;
            public int ParentID;
            public TestButton[] SubMenu;
            public ToolStripItem tsi;
            public ToolStripButton btnTest;
            public ToolStripSplitButton sbTest;
            public bool isDefault;
            public bool Active;
            public bool ShowTestOnClick;
            public bool Changed;
            public bool ImagesLoaded;
            public ArrayList TestImages;
            public ArrayList ImageOverlays;
            public Image imgButtonPic;
            public object[] TestDetails;
            internal int[] Path;
            internal string PathNamed;
            internal bool TableDefault;
            private int currentImageIndex;

            /// <summary>
            /// Stepping past either end of the images wraps round to the other end.
            /// </summary>
            public int CurrentImageIndex
            {
                get { return currentImageIndex; }
                set
                {
                    currentImageIndex = value;
                    if (TestImages != null && TestImages.Count > 0)
                    {
                        if (currentImageIndex < 0)
                            currentImageIndex = TestImages.Count - 1;
                        else if (currentImageIndex >= TestImages.Count)
                            currentImageIndex = 0;
                    }
                }
            }

            public Image CurrentImage
            {
                get
                {
                    if (TestImages == null || currentImageIndex < 0 || currentImageIndex >= TestImages.Count)
                        return null;
                    return (Image)TestImages[currentImageIndex];
                }
            }

            public string CurrentImageOverlay
            {
                get
                {
                    if (ImageOverlays == null || currentImageIndex < 0 || currentImageIndex >= ImageOverlays.Count)
                        return "none";
                    return (string)ImageOverlays[currentImageIndex];
                }
            }

            /// <summary>
            /// The index of the button at each level down to its own, e.g. {0, 2, 1} for the
            /// second child of the third child of the first top-level button.
            /// </summary>
            public int[] CalPath()
            {
                return Path == null ? new int[0] : (int[])Path.Clone();
            }

            /// <summary>
            /// The names down to this button, separated by commas, e.g. "VA,Logmar,Wide".
            /// </summary>
            public string CalPathNamed()
            {
                return PathNamed ?? "";
            }

            /// <summary>
            /// Makes the toolbar item: a split button when ExtraAction names a drop-down list
            /// ("DropDown:Item 1,Item 2"; the item "Displays" opens the list of screens), otherwise
            /// a plain button. The item carries the path in
            /// its Tag and the level in its AccessibleName, the two things GetTest needs.
            /// </summary>
            public void CreateButton()
            {
                string dropDown = null;
                foreach (string action in (ExtraAction ?? "").Split(';'))
                    if (action.StartsWith("DropDown:"))
                        dropDown = action.Substring(9);
                if (dropDown != null)
                {
                    sbTest = new ToolStripSplitButton(Name, imgButtonPic);
                    foreach (string item in dropDown.Split(','))
                    {
                        if (item != "Displays")
                        {
                            sbTest.DropDownItems.Add(item);
                            continue;
                        }
                        // "Displays" lists the screens, one of which is made the patient's.
                        ToolStripDropDownButton screens = new ToolStripDropDownButton(item);
                        foreach (Screen s in Screen.AllScreens)
                            screens.DropDownItems.Add(StaticMethods.FixDisplayName(s.DeviceName));
                        sbTest.DropDownItems.Add(screens);
                    }
                    btnTest = null;
                    tsi = sbTest;
                }
                else
                {
                    btnTest = new ToolStripButton(Name, imgButtonPic);
                    sbTest = null;
                    tsi = btnTest;
                }
                tsi.ToolTipText = Description;
                tsi.AutoToolTip = false;
                tsi.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                tsi.TextAlign = ContentAlignment.BottomCenter;
                tsi.TextImageRelation = TextImageRelation.ImageAboveText;
                tsi.Tag = CalPath();
                tsi.AccessibleName = Level;
            }

            public void SetTestButtonChecked(bool Checked)
            {
                if (btnTest != null)
                    btnTest.Checked = Checked;
            }

            public override string ToString()
            {
                return "Name: " + Name + "\nDescription: " + Description + "\nLevel: " + Level + "\nTestID: " + TestID +
                    "\nParentID: " + ParentID + "\nExtraAction: " + ExtraAction + "\nBackColor: " + BackColor + "\nPath: " + CalPathNamed();
            }
        }

        /// <summary>
        /// A row of TestDefaults: the child that is the default under a parent test.
        /// </summary>
        public struct TestDefault
        {
            public int TestID;
            public int TestDefaultChildID;
            public string TestTable;
        }

        /// <summary>
        /// A row of VADefaults: one user's settings for one VA chart.
        /// </summary>
        public struct VASetting
        {
            public int VAID;
            public string DefaultLayout;
            public string DefaultOptoType;
            public string Mask;
            public int SmallestLinePos;
            public int LeftNotationID;
            public int RightNotationID;
            public string ShowLefttNotation;
            public string ShowRightNotation;
            public string WideText;
            public string NarrowText;
            public string EText;
            public string RingsText;
            public string SymbolsText;
            public string NumbersText;
            public string PicturesText;

            /// <summary>
            /// The letters of the optotype (font) name given, e.g. "Spectrum Narrow R" gives
            /// NarrowText.
            /// </summary>
            public string GetText(string OptoType)
            {
                string name = (OptoType ?? "").Replace("Spectrum ", "");
                if (name.EndsWith(" R"))
                    name = name.Substring(0, name.Length - 2);
                switch (name)
                {
                    case "Narrow":
                        return NarrowText;
                    case "E":
                    case "E's":
                        return EText;
                    case "C":
                    case "Rings":
                        return RingsText;
                    case "Symbols":
                    case "Contrast Symbols":
                        return SymbolsText;
                    case "Numbers":
                        return NumbersText;
                    case "Pictures":
                        return PicturesText;
                    default:
                        return WideText;
                }
            }
        }

        /// <summary>
        /// Per-user settings of a profile, by name (UserSettings through SpectrumSettings).
        /// </summary>
        public class ProfileSettings
        {
            private int UserID;

            public ProfileSettings(int _UserID)
            {
                UserID = _UserID;
            }

            public Setting this[string Name]
            {
                get { return SpectrumSettings.Settings[UserID.ToString(), Name]; }
            }
        }

        public struct UserProfile
        {
            public int UserID;
            public string UserName;
            public bool MirrorLetters;
            public bool MirrorPatientScreen;
            public bool ShowRemoteInfo;
            public bool ShowRemoteSeqInfo;
            public bool ShowToolBars;
            public bool ShowToolBarsOverride;
            public bool ShowTooltips;
            public Font TooltipFont;
            public Font VASideNotationFont;
            public Font VASideNotationFontHighlighted;
            public Font ContrastSideNotationFont;
            public Font ContrastSideNotationFontHighlighted;
            public Color TooltipFontColor;
            public Color SideNotationFontColor;
            public Color LightGreen;
            public Color LightRed;
            public Color DarkGreen;
            public Color DarkRed;
            public double MouseIdleTimout;
            public int RemoteMoveSpeed;
            public int LeftNotationIndex;
            public int RightNotationIndex;
            public int DefaultTestID;
            public int DefaultVAID;
            public int UserLangID;
            public int PatientLangID;
            public int SlideTime;
            public int MonitorDistance;
            public int WheelChairDistance;
            public string MonitorSize;
            public float PixelSize;
            public ArrayList VASettings;
            public ArrayList TestDefaults;
            public ProfileSettings Settings;

            /// <summary>
            /// The setting of the named chart; DefaultLayout is null when the user has none.
            /// </summary>
            public VASetting GetVASetting(string ChartName)
            {
                int id = GetVAID(ChartName);
                if (VASettings != null)
                    foreach (VASetting vas in VASettings)
                        if (vas.VAID == id)
                            return vas;
                return new VASetting();
            }
        }

        public enum SlideSpeed { Normal = 5 }

        public struct Language
        {
            public int LangID;
            public string LanguageName;
            public Image Icon;
        }

        public struct VANotation
        {
            public string Notation;
            public string NotationMetricID;
        }

        public struct VANotationType
        {
            public string NotationTypeName;
            public string NotationID;
        }

        /// <summary>
        /// A VA chart: Notations holds one list of VANotation per notation type, in the order of
        /// VANotationTypes, one entry per line.
        /// </summary>
        public struct VAData
        {
            public int VAID;
            public string VAName;
            public ArrayList Notations;
        }

        /// <summary>
        /// One test of a sequence. Its text form is "Number,TestID,TestName,TestTable,
        /// ShowTestDuration,ExtraOption".
        /// </summary>
        public struct SequenceItem
        {
            public int Number;
            public int TestID;
            public string TestName;
            public string TestTable;
            public int ShowTestDuration;
            public string ExtraOption;

            public SequenceItem(string Item)
            {
                string[] parts = Item.Split(',');
                Number = int.Parse(parts[0]);
                TestID = int.Parse(parts[1]);
                TestName = parts[2];
                TestTable = parts[3];
                ShowTestDuration = int.Parse(parts[4]);
                ExtraOption = parts[5];
            }

            public override string ToString()
            {
                return Number + "," + TestID + "," + TestName + "," + TestTable + "," + ShowTestDuration + "," + ExtraOption;
            }
        }

        /// <summary>
        /// A row of Sequence: SeqOrder holds the items' text forms separated by ';'.
        /// </summary>
        public class Sequence
        {
            public int SequenceID;
            public string SequenceName;
            public ArrayList SequenceItems = new ArrayList();
            public bool isNewSequence;

            public Sequence()
            {
            }

            public Sequence(int SeqNum, string SeqName, string SeqOrder)
            {
                SequenceID = SeqNum;
                SequenceName = SeqName;
                foreach (string item in (SeqOrder ?? "").Split(';'))
                    if (item != "")
                        SequenceItems.Add(new SequenceItem(item));
            }

            /// <summary>
            /// Inserts the sequence for the current user when it is new, otherwise updates its row.
            /// </summary>
            public void Save()
            {
                string order = "";
                foreach (SequenceItem item in SequenceItems)
                    order += (order == "" ? "" : ";") + item.ToString();
                if (isNewSequence || SequenceID == 0)
                {
                    DatabaseObject.DoNonQuery("INSERT INTO Sequence (UserID, SeqName, SeqOrder) VALUES (@p0, @p1, @p2)", UserID, SequenceName ?? "", order);
                    SequenceID = Convert.ToInt32(DatabaseObject.GetValue("SELECT MAX(SeqNum) FROM Sequence WHERE UserID = @p0", UserID));
                }
                else
                    DatabaseObject.DoNonQuery("UPDATE Sequence SET SeqName = @p0, SeqOrder = @p1 WHERE SeqNum = @p2", SequenceName ?? "", order, SequenceID);
            }
        }

        public class DebugOptions
        {
            public bool DebugButtonClicked;
            public bool ScreenShotsAllowed;
            public bool DebugPixelSepRotatValue;
        }
    }
}
