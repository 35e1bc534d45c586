/*
 * Shows an interactive lens preview: five ZoomNavBar strips painted on the top panel let the user
 * pick a lens design, coatings and a scene. Each pick goes through ItemClicked into a property
 * setter, which updates the bars' selection and calls UpdateCentreImage to choose the scene
 * picture that pbMain_Paint draws. The same state feeds the Lab Order flow, where the export
 * dialog's ExportNow event leads SendObnovikOrder to send one or two text orders over ClientConn.
 * It also feeds the Print flow, where StartPrint builds up to three page images and pd_PrintPage
 * emits them one per call. Settings are read from DispensingSettings.ini during Load.
 * Remote-control codes passed to RemoteButtonPressed move or click the system cursor, or show and
 * hide the parent form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;


using TorlaTra;
using Spectrum.Controls;

using Libraries;

namespace Clarity
{
    public partial class scrLensRecommendation : UserControl
    {
        /// <summary>
        /// Index into Screen.AllScreens of the monitor the F7 key last moved the parent form to; it
        /// starts on the first screen.
        /// </summary>
        private int curScreenBoundsIndex = 0;
        public int CurScreenBoundsIndex 
        {
            get { return curScreenBoundsIndex; }
            set 
            {
                // Out-of-range values wrap instead of failing. With two screens (bounds 0..1),
                // setting 2 gives 0 and setting -1 gives 1, so F7 can keep adding 1 and cycle
                // through every monitor.
                if (value > Screen.AllScreens.GetUpperBound(0))
                    curScreenBoundsIndex = Screen.AllScreens.GetLowerBound(0);
                else if (value < Screen.AllScreens.GetLowerBound(0))
                    curScreenBoundsIndex = Screen.AllScreens.GetUpperBound(0);
                else curScreenBoundsIndex = value; 
            }
        }
        #region Declarations
            /// <summary>
            /// Win32 mouse_event is used by ControlInput to inject a left click at the current
            /// cursor position. It is called with dx and dy at zero and without ABSOLUTE, so only
            /// the button flags matter.
            /// </summary>
            [DllImport("user32.dll",
CharSet = CharSet.Auto,
CallingConvention = CallingConvention.StdCall)]
            private static extern void mouse_event
            (uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

            /// <summary>
            /// Bit flags passed as dwFlags to mouse_event; their values follow the Win32
            /// MOUSEEVENTF constants.
            /// </summary>
            public enum MouseEventFlags
            {
                LEFTDOWN = 2,
                LEFTUP = 4,
                MIDDLEDOWN = 32,
                MIDDLEUP = 64,
                MOVE = 1,
                ABSOLUTE = 32768,
                RIGHTDOWN = 8,
                RIGHTUP = 16
            }
            /// <summary>
            /// Gates the error box in RemoteButtonPressed; it starts false and nothing in this
            /// class changes it, so remote-input errors are swallowed silently.
            /// </summary>
            bool ShowErrs = false;
            public delegate void VoidDelegate();
            /// <summary>
            /// Raised from ItemClicked when Exit is chosen, before the parent form is closed or
            /// hidden, so subscribers still see the form open.
            /// </summary>
            public event VoidDelegate Exiting;

            /// <summary>
            /// Last code handled by ControlInput, replayed when the remote sends the repeat code to
            /// RemoteButtonPressed.
            /// </summary>
            string LastRemoteInput = "";
            /// <summary>
            /// Pixels per remote step; straight moves use the full value, and each diagonal moves
            /// about this many pixels in total.
            /// </summary>
            public int CursorSpeed = 20;

            /// <summary>
            /// Chooses whether Exit closes the parent form (true) or only hides it (false).
            /// </summary>
            public bool StandAlone = false;
            /// <summary>
            /// Connection used for lab orders. Its IP is set by SetServerAddress, and an empty IP
            /// makes Lab Order show the no-connection screen instead of allowing export.
            /// </summary>
            public TorlaTra.TorlaTraConnection ClientConn = new TorlaTra.TorlaTraConnection();
            Image tmp = new Bitmap(950, 722);
            /// <summary>
            /// Time of the last overlay toggle by the mouse wheel, used to debounce wheel events to
            /// one toggle per 200 ms.
            /// </summary>
            DateTime lastScroll = DateTime.MinValue;

            /// <summary>
            /// Each bar is drawn on pnlTopBar within its own DrawArea, and all five report clicks
            /// through ItemClicked by item text. Item names must therefore stay unique across the
            /// bars.
            /// </summary>
            ZoomNavBar TopBarLenses = new ZoomNavBar();
            ZoomNavBar TopBarCoatings = new ZoomNavBar();
            ZoomNavBar TopBarScenes = new ZoomNavBar();
            ZoomNavBar TopBarUtils = new ZoomNavBar();
            ZoomNavBar TopBarExit = new ZoomNavBar();




            /// <summary>
            /// When true, pbMain_Paint draws the design overlay for bifocal, multifocal and
            /// progressive reader; the mouse wheel toggles it.
            /// </summary>
            bool ShowingOverlay = false;
        #endregion

        #region Properties
            /// <summary>
            /// Setting the image repaints pbMain, so every image change from DoImageUpdate or
            /// ItemClicked shows at once.
            /// </summary>
            private Image MainImage
            {
                get { return mainImage; }
                set 
                {
                    mainImage = value;
                    pbMain.Invalidate();
                }
            }
            /// <summary>
            /// Builds the three-line summary shown in the export dialog. With Single Vision, ARC
            /// and Transitions on it reads "Lens Type: Single Vision", "Coatings: Anti Reflex ,
            /// Transitions" and "Lens Code: HL15T6GR", the space coming from the trailing space
            /// after Anti Reflex.
            /// </summary>
            private string LensInfo
            {
                get
                {
                    string info = "";
                    info = "Lens Type: " + LensDesign;
                    info += System.Environment.NewLine + "Coatings: " + (this.ARC ? "Anti Reflex " : "");
                    info += this.Transitions ? (this.ARC ? ", Transitions" : "Transitions") : "";
                    info += System.Environment.NewLine + "Lens Code: " + LensCode;

                    return info;
                }
            }
            /// <summary>
            /// Maps the current LensDesign and Transitions flag to an order code. Any design
            /// outside the listed cases gives an empty string, which SendObnovikOrder treats as
            /// "design not set" and refuses to send.
            /// </summary>
            string LensCode
            {
                get
                {
                    string code = "";
                    switch (LensDesign)
                    {
                        case "Single Vision":
                        case "Single Vision Near":
                        case "Single Vision Far":
                            code = Transitions ? "HL15T6GR" : "ESTEL15"; break;
                        case "Bifocal": code = Transitions ? "NGTUD28GR6" : "PFT28"; break;
                        case "Multifocal": code = Transitions ? "GPWTXGR6" : "GPW"; break;
                        // Both branches give the same code, and Transitions is forced off for this
                        // design anyway by its setter.
                        case "Progressive Reader": code = this.Transitions ? "LECB" : "LECB"; break;
                    }
                    return code;
                }
            }
            /// <summary>
            /// Code for the second pair, taken from the export dialog's Order2ndPairLens. Its
            /// labels ("SV Near", "SV Far") differ from the LensDesign names, and unmatched values
            /// give an empty code.
            /// </summary>
            string LensCodePair2
            {
                get
                {
                    string code = "";
                    switch (this.dlgObnovikExport.Order2ndPairLens)
                    {
                        case "SV Near": code = "ESTEL15"; break;
                        case "SV Far": code = "ESTEL15"; break;
                        case "Bifocal": code = "PFT28"; break;
                        case "Multifocal": code = "GPW"; break;
                        case "Progressive Reader": code = "LECB"; break;
                    }
                    return code;
                }
            }
            Point MainImageLocation
            {
                get { return pbMain.Location; }
                set { pbMain.Location = value; }
            }
            /// <summary>
            /// Scene shown in the preview. Setting the current value again does nothing. A new
            /// value updates the scene bar's selection for the three known scenes and always
            /// refreshes the centre image, even when the value is not one of them.
            /// </summary>
            public string PreviewEnvironment
            {
                get { return environment; }
                set
                {
                    // Because of this check the first assignment must differ from the empty
                    // initial value to take effect; LoadData and LoadSettings rely on this.
                    if (value != environment)
                    {
                        environment = value;
                        switch (value)
                        {
                            case "Indoor":
                                TopBarScenes.SetItemSelected("Indoor", true);
                                TopBarScenes.SetItemSelected("Outdoor", false);
                                TopBarScenes.SetItemSelected("Office", false);
                                break;
                            case "Outdoor":
                                TopBarScenes.SetItemSelected("Indoor", false);
                                TopBarScenes.SetItemSelected("Outdoor", true);
                                TopBarScenes.SetItemSelected("Office", false);
                                break;
                            case "Office":
                                TopBarScenes.SetItemSelected("Indoor", false);
                                TopBarScenes.SetItemSelected("Outdoor", false);
                                TopBarScenes.SetItemSelected("Office", true);
                                break;
                        }

                        UpdateCentreImage();
                    }
                }
            }
            /// <summary>
            /// Setting a design also passes it to the export dialog, clears all six design items on
            /// the lens bar and selects the new one, so exactly one design appears selected when
            /// the value is a known design.
            /// </summary>
            public string LensDesign
            {
                get { return lensDesign; }
                set
                {
                    lensDesign = value; this.dlgObnovikExport.LensDesign = value;
                    TopBarLenses.SetItemSelected("Single Vision", false);
                    TopBarLenses.SetItemSelected("Single Vision Near", false);
                    TopBarLenses.SetItemSelected("Single Vision Far", false);
                    TopBarLenses.SetItemSelected("Bifocal", false);
                    TopBarLenses.SetItemSelected("Multifocal", false);
                    TopBarLenses.SetItemSelected("Progressive Reader", false);
                    TopBarLenses.SetItemSelected(value, true);
                    if (value == "Progressive Reader")
                        this.Transitions = false;

                    UpdateCentreImage();
                }
            }
            public bool ARC
            {
                get { return arc; }
                set
                {
                    arc = value;
                    // The coating item's selected look tracks the flag directly; pbMain_Paint
                    // draws the ARC overlay image when this is off.
                    TopBarCoatings.SetItemSelected("Anti-Reflex Coating", value);
                    UpdateCentreImage();
                }
            }
            public bool Transitions
            {
                get { return transitions; }
                set
                {
                    // Any attempt to turn Transitions on with Progressive Reader is coerced to
                    // false. Clicking the Transitions item then leaves it off, and LoadSettings
                    // must set LensDesign before Transitions for the same reason.
                    if (LensDesign == "Progressive Reader") value = false;
                    transitions = value;
                    TopBarCoatings.SetItemSelected("Transitions", value);
                    // Errors from the image refresh are swallowed here; UpdateCentreImage already
                    // falls back to the No_Content image on failure.
                    try{ UpdateCentreImage();} catch { }
                    
                }
            }
        #endregion
        #region Variables
            /// <summary>
            /// Backing fields. ARC and Transitions start on, and the image starts as the No_Content
            /// picture until DoImageUpdate matches a scene and design.
            /// </summary>
            Image mainImage = Clarity.Properties.Resources.No_Content;
            string environment = "";
            string lensDesign = "";
            bool arc = true;
            bool transitions = true;
        #endregion
        public scrLensRecommendation()
        {
            InitializeComponent();
            // Double buffering with all painting in WM_PAINT keeps the whole control from
            // flickering while the top bar and preview are repainted on every mouse move.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.dlgObnovikExport.Visible = false;
            OptionsDialog.Visible = false;
            // The options dialog is given this control through its Tag.
            OptionsDialog.Tag = this;

            // Initial icon sizes; scrLensRecommendation_SizeChanged replaces them with sizes
            // scaled from the top bar's height.
            TopBarLenses.UnSelectedSize = new SizeF(40, 40); TopBarLenses.SelectedSize = new SizeF(80, 80);
            TopBarCoatings.UnSelectedSize = new SizeF(40, 40); TopBarCoatings.SelectedSize = new SizeF(80, 80);
            TopBarScenes.UnSelectedSize = new SizeF(40, 40); TopBarScenes.SelectedSize = new SizeF(80, 80);
            TopBarUtils.UnSelectedSize = new SizeF(40, 40); TopBarUtils.SelectedSize = new SizeF(80, 80);
            TopBarExit.UnSelectedSize = new SizeF(40, 40); TopBarExit.SelectedSize = new SizeF(80, 80);

            // All five bars share one handler, which dispatches on the item text alone.
            TopBarLenses.ItemClicked += new ZoomNavBar.textDelegate(ItemClicked);
            TopBarCoatings.ItemClicked += new ZoomNavBar.textDelegate(ItemClicked);
            TopBarScenes.ItemClicked += new ZoomNavBar.textDelegate(ItemClicked);
            TopBarUtils.ItemClicked += new ZoomNavBar.textDelegate(ItemClicked);
            TopBarExit.ItemClicked += new ZoomNavBar.textDelegate(ItemClicked);
            MouseWheel += new MouseEventHandler(scrLensRecommendation_MouseWheel);

            // These DrawArea values are placeholders until pnlTopBar_SizeChanged gives each bar
            // its own slice of the panel.
            TopBarLenses.OwnerControl = pnlTopBar;
            TopBarCoatings.OwnerControl = pnlTopBar;
            TopBarScenes.OwnerControl = pnlTopBar;
            TopBarUtils.OwnerControl = pnlTopBar;
            TopBarExit.OwnerControl = pnlTopBar;


            // Each item takes a name plus four images; with UseHighlightImageAsSelected set, the
            // bar uses the highlight image for selected items.
            TopBarLenses.AddItem("Single Vision", Clarity.Properties.Resources.sv, Clarity.Properties.Resources.sv_on, Clarity.Properties.Resources.sv_on2, Clarity.Properties.Resources.sv_over);
            TopBarLenses.AddItem("Single Vision Near", Clarity.Properties.Resources.svnear, Clarity.Properties.Resources.svnear_on, Clarity.Properties.Resources.svnear_on2, Clarity.Properties.Resources.sv_near_over);
            TopBarLenses.AddItem("Single Vision Far", Clarity.Properties.Resources.svdist, Clarity.Properties.Resources.svdist_on, Clarity.Properties.Resources.svdist_on2, Clarity.Properties.Resources.sv_dist_over);
            TopBarLenses.AddItem("Bifocal", Clarity.Properties.Resources.bf, Clarity.Properties.Resources.bf_on, Clarity.Properties.Resources.bf_on2, Clarity.Properties.Resources.bf_over);
            TopBarLenses.AddItem("Multifocal", Clarity.Properties.Resources.mf, Clarity.Properties.Resources.mf_on, Clarity.Properties.Resources.mf_on2, Clarity.Properties.Resources.mf_over);
            TopBarLenses.AddItem("Progressive Reader", Clarity.Properties.Resources.pr, Clarity.Properties.Resources.pr_on, Clarity.Properties.Resources.pr_on2, Clarity.Properties.Resources.pr_over);
            TopBarLenses.UseHighlightImageAsSelected = true;

            TopBarCoatings.AddItem("Transitions", Clarity.Properties.Resources.trans, Clarity.Properties.Resources.trans_on, Clarity.Properties.Resources.trans_on2, Clarity.Properties.Resources.transitions_over);
            TopBarCoatings.AddItem("Anti-Reflex Coating", Clarity.Properties.Resources.arc, Clarity.Properties.Resources.arc_on, Clarity.Properties.Resources.arc_on2, Clarity.Properties.Resources.arc_over);
            TopBarCoatings.UseHighlightImageAsSelected = true;

            TopBarScenes.AddItem("Indoor", Clarity.Properties.Resources.indoor, Clarity.Properties.Resources.indoor_on, Clarity.Properties.Resources.indoor_on2, Clarity.Properties.Resources.indoors_over);
            TopBarScenes.AddItem("Outdoor", Clarity.Properties.Resources.outdoor, Clarity.Properties.Resources.outdoor_on, Clarity.Properties.Resources.outdoor_on2, Clarity.Properties.Resources.outdoors_over);
            TopBarScenes.AddItem("Office", Clarity.Properties.Resources.office, Clarity.Properties.Resources.office_on, Clarity.Properties.Resources.office_on2, Clarity.Properties.Resources.office_over);
            TopBarScenes.UseHighlightImageAsSelected = true;

            TopBarUtils.AddItem("Lab Order", Clarity.Properties.Resources.LabOrder_static, Clarity.Properties.Resources.LabOrder_mouseover, Clarity.Properties.Resources.LabOrder_mouseover, Clarity.Properties.Resources.LabOrder_mouseover);
            TopBarUtils.AddItem("Print", Clarity.Properties.Resources.print, Clarity.Properties.Resources.Print_mouseover, Clarity.Properties.Resources.Print_mouseover, Clarity.Properties.Resources.Print_mouseover);
            TopBarUtils.UseHighlightImageAsSelected = true;

            TopBarExit.AddItem("Options", Clarity.Properties.Resources.options2, Clarity.Properties.Resources.Options_mouseover, Clarity.Properties.Resources.Options_mouseover, Clarity.Properties.Resources.Options_mouseover);
            TopBarExit.AddItem("Exit", Clarity.Properties.Resources.exit_top, Clarity.Properties.Resources.Exit_mouseover, Clarity.Properties.Resources.Exit_mouseover, Clarity.Properties.Resources.Exit_mouseover);
            TopBarExit.UseHighlightImageAsSelected = true;

            TopBarLenses.DrawArea = pnlTopBar.Bounds;
            TopBarCoatings.DrawArea = pnlTopBar.Bounds;
            TopBarScenes.DrawArea = pnlTopBar.Bounds;
            TopBarUtils.DrawArea = pnlTopBar.Bounds;
            TopBarExit.DrawArea = pnlTopBar.Bounds;

            // The export dialog raises ExportNow when the user confirms, and the order is sent
            // from the handler below.
            this.dlgObnovikExport.ExportNow += new dlgObnovikExport.ExportDelegate(dlgObnovikExport_ExportNow);
        }
        /// <summary>
        /// Sends the main order, then optionally a second-pair order under the same reference;
        /// SendObnovikOrder appends "B" to the reference for the second one.
        /// </summary>
        void dlgObnovikExport_ExportNow()
        {
            this.SendObnovikOrder(this.dlgObnovikExport.OrderRef, false);
            if (this.dlgObnovikExport.Send2ndOrder)
                this.SendObnovikOrder(this.dlgObnovikExport.OrderRef, true);
        }
        /// <summary>
        /// Each wheel event toggles the design overlay, but only if more than 200 ms passed since
        /// the last toggle. A burst of wheel notches therefore flips it once, and events inside the
        /// window do not extend it because lastScroll is only reset on a toggle.
        /// </summary>
        void scrLensRecommendation_MouseWheel(object sender, MouseEventArgs e)
        {
            if (DateTime.Now - lastScroll > TimeSpan.FromMilliseconds(200))
            {
                this.ShowingOverlay = !ShowingOverlay;
                 pbMain.Invalidate();
                lastScroll = DateTime.Now;
            }
        }
        /// <summary>
        /// Resets the preview to defaults. Each setter refreshes the image, and PreviewEnvironment
        /// only refreshes if the scene actually changes.
        /// </summary>
        public void LoadData()
        {
            this.Transitions = true;
            this.ARC = true;
            this.LensDesign = "Single Vision";
            this.PreviewEnvironment = "Indoor";
        }
        /// <summary>
        /// Skips work while hidden, so the image can lag behind the selected state until a later
        /// update runs while visible. Any failure shows the No_Content picture.
        /// </summary>
        void UpdateCentreImage()
        {
            if (!this.Visible) return;
            try
            { DoImageUpdate(); }
            catch { this.MainImage = Clarity.Properties.Resources.No_Content; }
        }
        /// <summary>
        /// Chooses the preview picture by scene and then by design. An unknown scene or design
        /// leaves MainImage as it was. Indoor and Office ignore Transitions; Outdoor uses the
        /// _trans picture when it is on, except for Progressive Reader.
        /// </summary>
        void DoImageUpdate()
        {
            try
            {
                switch (PreviewEnvironment)
                {
                    case "Indoor":
                        switch (LensDesign)
                        {
                            case "Single Vision":
                                this.MainImage = ClarityContent.Properties.Resources.indoor_sv;
                                break;
                            case "Single Vision Near":
                                this.MainImage = ClarityContent.Properties.Resources.indoor_sv_near;
                                break;
                            case "Single Vision Far":
                                this.MainImage = ClarityContent.Properties.Resources.indoor_sv_far;
                                break;
                            case "Bifocal":
                                this.MainImage = ClarityContent.Properties.Resources.indoor_bf;
                                break;
                            case "Multifocal":
                                this.MainImage = ClarityContent.Properties.Resources.indoor_mf;
                                break;
                            case "Progressive Reader":
                                this.MainImage = ClarityContent.Properties.Resources.indoor_pr;
                                break;
                        }
                        break;
                    case "Office":
                        switch (LensDesign)
                        {
                            case "Single Vision":
                                this.MainImage = ClarityContent.Properties.Resources.office_sv;
                                break;
                            case "Single Vision Near":
                                this.MainImage = ClarityContent.Properties.Resources.office_sv_near;
                                break;
                            case "Single Vision Far":
                                this.MainImage = ClarityContent.Properties.Resources.office_sv_far;
                                break;
                            case "Bifocal":
                                this.MainImage = ClarityContent.Properties.Resources.office_bf;
                                break;
                            case "Multifocal":
                                this.MainImage = ClarityContent.Properties.Resources.office_mf;
                                break;
                            case "Progressive Reader":
                                this.MainImage = ClarityContent.Properties.Resources.office_pr;
                                break;
                        }
                        break;
                    case "Outdoor":
                        switch (LensDesign)
                        {
                            case "Single Vision":
                                if (Transitions) this.MainImage = ClarityContent.Properties.Resources.outdoor_sv_trans;
                                else this.MainImage = ClarityContent.Properties.Resources.outdoor_sv;
                                break;
                            case "Single Vision Near":
                                if (Transitions) this.MainImage = ClarityContent.Properties.Resources.outdoor_sv_near_trans;
                                else this.MainImage = ClarityContent.Properties.Resources.outdoor_sv_near;
                                break;
                            case "Single Vision Far":
                                if (Transitions) this.MainImage = ClarityContent.Properties.Resources.outdoor_sv_far_trans;
                                else this.MainImage = ClarityContent.Properties.Resources.ourdoor_sv_far;
                                break;
                            case "Bifocal":
                                if (Transitions) this.MainImage = ClarityContent.Properties.Resources.outdoor_bf_trans;
                                else this.MainImage = ClarityContent.Properties.Resources.outdoor_bf;
                                break;
                            case "Multifocal":
                                if (Transitions) this.MainImage = ClarityContent.Properties.Resources.outdoor_mf_trans;
                                else this.MainImage = ClarityContent.Properties.Resources.ourdoor_mf;
                                break;
                            case "Progressive Reader":
                                // Progressive Reader has only one outdoor picture, matching the
                                // rule that Transitions is always off for that design.
                                this.MainImage = ClarityContent.Properties.Resources.ourdoor_pr;
                                break;
                        }
                        break;
                }
            }
            catch { this.MainImage = Clarity.Properties.Resources.No_Content; }
        }
        #region Interface
        /// <summary>
        /// Lays out the preview and top bar from the control's size. At the designer size 982x614,
        /// pbMain is 858x472 at (62, 111): 40 px from the 0.066 offset plus (614-472)/2 = 71. The
        /// top bar becomes 92 px high, unselected icons 34 px and selected icons 64 px.
        /// </summary>
        private void scrLensRecommendation_SizeChanged(object sender, EventArgs e)
        {
            pbMain.Width = (int)(this.Width * 0.8747099767981439);
            pbMain.Height = (int)(this.Height * 0.77);
            MainImageLocation = new Point((this.Width - pbMain.Width) / 2, ((int)(this.Height * 0.066)) + (this.Height - pbMain.Height) / 2);

            pnlTopBar.Height = (int)(this.Height * 0.15);
            Size SmallMnS = new Size((int)(pnlTopBar.Height * 0.37), (int)(pnlTopBar.Height * 0.37));
            Size BigMnS = new Size((int)(pnlTopBar.Height * 0.7), (int)(pnlTopBar.Height * 0.7));
            TopBarExit.SelectedSize = TopBarUtils.SelectedSize = TopBarScenes.SelectedSize = TopBarLenses.SelectedSize = TopBarCoatings.SelectedSize = BigMnS;
            TopBarExit.UnSelectedSize = TopBarUtils.UnSelectedSize = TopBarScenes.UnSelectedSize = TopBarLenses.UnSelectedSize = TopBarCoatings.UnSelectedSize = SmallMnS;
            pnlTopBar.Invalidate();
            this.Invalidate();

            // A synthetic mouse move at (0,0) makes every bar recompute its item sizes and
            // positions with the new icon sizes and repaint the panel.
            pnlTopBar_MouseMove(pnlTopBar, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -1));
        }
        /// <summary>
        /// Central dispatcher for all top-bar items. Design and scene names go to their setters,
        /// the two coating items toggle their flags, and Lab Order, Print, Options and Exit run
        /// their actions.
        /// </summary>
        public void ItemClicked(string Text)
        {
            switch (Text)
            {
                case "Single Vision":
                case "Single Vision Near":
                case "Single Vision Far":
                case "Bifocal":
                case "Multifocal":
                case "Progressive Reader":
                    LensDesign = Text;
                    break;
                case "Transitions":
                    // A toggle, not a set: each click flips the flag, and the Transitions setter
                    // may turn it back off for Progressive Reader.
                    Transitions = !Transitions;
                    break;
                case "Anti-Reflex Coating":
                    ARC = !ARC;
                    break;
                case "Indoor":
                case "Outdoor":
                case "Office":
                    PreviewEnvironment = Text;
                    break;
                case "Lab Order":
                    if (ClientConn.IP == "")
                    {
                        // ARC is set first because its setter refreshes MainImage, and the
                        // connection picture assigned next would otherwise be overwritten.
                        this.ARC = true;
                        MainImage = Clarity.Properties.Resources.Clarity_Doserver_connection;

                        // The dialog is shown with export disabled, so ExportNow cannot reach
                        // SendObnovikOrder without a server address.
                        this.dlgObnovikExport.AllowExport = false;
                        this.dlgObnovikExport.OrderRef = "";
                        this.dlgObnovikExport.LensInfo = "Unable to connect to the Brightfield Server.\nPlease contact your Obnovik agent for assistance.";

                        // The dialog is positioned from this control's bounds before it is made
                        // visible.
                        this.dlgObnovikExport.PrepareToShow(Bounds);
                        this.dlgObnovikExport.Visible = true;
                    }
                    else
                    {
                        this.dlgObnovikExport.AllowExport = true;
                        this.dlgObnovikExport.OrderRef = "";
                        this.dlgObnovikExport.LensInfo = this.LensInfo;

                        this.dlgObnovikExport.PrepareToShow(Bounds);
                        this.dlgObnovikExport.Visible = true;
                        pbMain.Invalidate();
                    }
                    break;
                case "Print": StartPrint(); break;
                case "Options": OptionsDialog.Visible = true; break;
                case "Exit":
                    // Subscribers run before the form closes or hides.
                    if (Exiting != null) Exiting();
                    if (StandAlone) this.ParentForm.Close();
                    else this.ParentForm.Hide();
                    break;
            }
            // Repaints the control after any item, including unrecognised texts, which otherwise
            // do nothing.
            this.Invalidate();
        }
        #endregion
        #region Printing
            /// <summary>
            /// The host supplies print artwork by name through this event; StartPrint does nothing
            /// without a subscriber.
            /// </summary>
            public delegate Image PrintImageRequestDelegate(string ImageName);
            public event PrintImageRequestDelegate PrintImageRequested;
            private Image ImageToPrint;
            private Image ImageToPrintTransitions;
            private Image ImageToPrintARC;
            Rectangle srcRect;
            Rectangle destRect;
           /// <summary>
           /// Builds the page images and opens a modal print preview. Page 1 is the leaflet for the
           /// current design, then an optional Transitions sheet and an optional ARC sheet. An
           /// unknown design returns before any image is built.
           /// </summary>
           public void StartPrint()
            {
                if (PrintImageRequested != null)
                {
                    string Info = "";
                    switch (LensDesign)
                    {
                        case "Single Vision":
                        case "Single Vision Near":
                        case "Single Vision Far": Info = "Single Vision"; break;
                        case "Bifocal": Info = "Bifocal"; break;
                        case "Multifocal": Info = "Multifocal"; break;
                        case "Progressive Reader": Info = "Progressive reader and office lenses"; break;
                        default: return;
                    }

                    // The footer strip is drawn straight onto the image returned by the handler,
                    // at y 1081 with 9.5 pt text.
                    ImageToPrint = DrawBottomStrip("Proudly Brought to you by Brightfield Eyecare and " + this.OptionsDialog.PracticeName + "  " + this.OptionsDialog.Telno, PrintImageRequested(Info), 1081, 9.5f);
                    // currentPage is the page being printed and pageCount the total; both restart
                    // for each print.
                    pageCount = 1; currentPage = 1;
                    if (this.Transitions)
                    {
                        // The Transitions sheet takes its strip at y 988 with 3 pt text, unlike
                        // the 1081 and 9.5 pt used for the other two sheets.
                        ImageToPrintTransitions = DrawBottomStrip("Proudly Brought to you by Brightfield Eyecare and " + this.OptionsDialog.PracticeName + "  " + this.OptionsDialog.Telno, ClarityContent.Properties.Resources.A4_Send_home_smallest, 988, 3);
                        pageCount = 2;
                    }
                    if (this.ARC)
                    {
                        ImageToPrintARC = DrawBottomStrip("Proudly Brought to you by Brightfield Eyecare and " + this.OptionsDialog.PracticeName + "  " + this.OptionsDialog.Telno, PrintImageRequested("Anti reflex coating"), 1081, 9.5f);
                        // pageCount is the page count. The leaflet is page 1, Transitions adds a page,
                        // and ARC adds one more. With both on that makes 3; with ARC alone it
                        // makes 2, and the ARC sheet is page 2.
                        pageCount= pageCount == 1 ? 2 : 3; 
                    }

                    PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
                    System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                    printPreviewDialog.Document = pd;
                    pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(pd_PrintPage);
                    pd.DefaultPageSettings.Landscape = false;
                    // srcRect here is set from the leaflet, but pd_PrintPage rebuilds it per page;
                    // destRect stays fixed, so every sheet is scaled into 790x1200 regardless of
                    // its own size.
                    srcRect = new Rectangle(0, 0, ImageToPrint.Width, ImageToPrint.Height);
                    int Width = 790;
                    int Height = 1200;
                    destRect = new Rectangle(0, 0, Width, Height);
                    // The preview renders the document by driving pd_PrintPage once per page until
                    // HasMorePages is false.
                    printPreviewDialog.ShowDialog();
                }
            }
            /// <summary>
            /// Draws onto the image passed in and returns that same object, so callers get the
            /// caller-supplied image changed in place. The white band is 25 px tall across the full
            /// width, and the bold Tahoma text is centred in it. For an 800 px wide image and 400
            /// px of text, x is 200 and y is yOffset + 12.5 minus half the text height.
            /// </summary>
            private Image DrawBottomStrip(string Text, Image src, int yOffset, float fontSize)
            {
                Image DestImage = src;
                Graphics gDest = Graphics.FromImage(DestImage);

                gDest.FillRectangle(Brushes.White, 0, yOffset, src.Width, 25);
                SizeF r = gDest.MeasureString(Text, new Font("Tahoma", fontSize, FontStyle.Bold));
                gDest.DrawString(Text, new Font("Tahoma", fontSize, FontStyle.Bold), Brushes.DimGray, (src.Width - r.Width) / 2, yOffset + 12.5f - r.Height / 2);

                return DestImage;
            }
            int pageCount = 1;
            int currentPage = 1;
            /// <summary>
            /// Emits one sheet per call, chosen by currentPage. It sets HasMorePages while
            /// currentPage is below pageCount and advances the counter. Page 3 only occurs when
            /// both Transitions and ARC were on, so it is always the ARC sheet.
            /// </summary>
            void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
            {
                switch (currentPage)
                {
                    case 1:
                        srcRect = new Rectangle(0, 0, ImageToPrint.Width, ImageToPrint.Height);
                        e.Graphics.DrawImage(ImageToPrint, destRect, srcRect, GraphicsUnit.Pixel); break;
                    case 2:
                        // Page 2 is the Transitions sheet when Transitions is on, otherwise the
                        // ARC sheet, matching how pageCount was counted in StartPrint.
                        if (this.Transitions)
                        {
                            srcRect = new Rectangle(0, 0, ImageToPrintTransitions.Width, ImageToPrintTransitions.Height);
                            e.Graphics.DrawImage(ImageToPrintTransitions, destRect, srcRect, GraphicsUnit.Pixel);
                        }
                        else
                        {
                            srcRect = new Rectangle(0, 0, ImageToPrintARC.Width, ImageToPrintARC.Height);
                            e.Graphics.DrawImage(ImageToPrintARC, destRect, srcRect, GraphicsUnit.Pixel);
                        }
                        break;
                    case 3: srcRect = new Rectangle(0, 0, ImageToPrintARC.Width, ImageToPrintARC.Height); e.Graphics.DrawImage(ImageToPrintARC, destRect, srcRect, GraphicsUnit.Pixel); break;                        
                }

                if (currentPage < pageCount)
                {
                    e.HasMorePages = true;
                    currentPage++;
                }
                else
                {
                    e.HasMorePages = false;
                    // currentPage goes back to 1 after the last page so the next pass over the
                    // document, such as printing from the preview after it has rendered, starts at
                    // page 1 again.
                    currentPage = 1;
                }
            }
            #region Obnovik
            /// <summary>
            /// Sends one order line over ClientConn. The main order is
            /// "Ref:&lt;ref&gt;;Lens:&lt;code&gt;;Coatings:&lt;list&gt;" followed by the dialog's
            /// Script text. With both coatings on, the list is "Transitions:ARC". The second-pair
            /// order uses the reference plus "B", the LensCodePair2 code, only ARC as a coating and
            /// a trailing ";Tint:" field.
            /// </summary>
            private void SendObnovikOrder(string OrderRef, bool Order2)
            {
                // This guard checks the main design's code for both calls, so a second-pair order
                // is also refused when the main design is unset.
                if (LensCode == "")
                {
                    MessageBox.Show("Lens Design Not Set, Aborting");
                    return;
                }

                try
                {
                    string Coatings = "";
                    if (Order2 == true)
                    {
                        if (this.dlgObnovikExport.Order2ndPairAntiReflex) Coatings += "ARC";
                        // The Script text is appended straight after the coatings value, without a
                        // separator added here.
                        ClientConn.Send("Ref:" + OrderRef + "B;Lens:" + LensCodePair2 + ";Coatings:" + Coatings + this.dlgObnovikExport.Script + ";Tint:" + this.dlgObnovikExport.Order2ndPairTintCode);
                    }
                    else
                    {
                        if (this.Transitions) Coatings += "Transitions";
                        if (this.ARC)
                        {
                            if (Coatings != "") Coatings += ":";
                            Coatings += "ARC";
                        }

                        ClientConn.Send("Ref:" + OrderRef + ";Lens:" + LensCode + ";Coatings:" + Coatings + this.dlgObnovikExport.Script);
                    }
                }
                catch (Exception ex)
                {
                    // Send failures are reported to the user and the order is not retried.
                    MessageBox.Show("Error Occurred:\n\n" + ex.ToString());
                }
            }
            #endregion
        #endregion
        #region TopBar Event Handlers
            /// <summary>
            /// Splits the width between the bars as fractions of the control's width. At 982 px the
            /// lens bar starts at 9 and is 373 wide, the coatings bar starts at 343, the scene bar
            /// at 500, the utilities bar at 657 and the exit bar at 795, each 147 wide. Every bar
            /// spans the full panel height.
            /// </summary>
            private void pnlTopBar_SizeChanged(object sender, EventArgs e)
            {
                TopBarLenses.DrawArea = new Rectangle((int)(this.Width * 0.01), 0, (int)(this.Width * 0.38), pnlTopBar.Height);
                TopBarCoatings.DrawArea = new Rectangle((int)(this.Width * 0.35), 0, (int)(this.Width * 0.15), pnlTopBar.Height);
                TopBarScenes.DrawArea = new Rectangle((int)(this.Width * 0.51), 0, (int)(this.Width * 0.15), pnlTopBar.Height);
                TopBarUtils.DrawArea = new Rectangle((int)(this.Width * 0.67), 0, (int)(this.Width * 0.15), pnlTopBar.Height);
                TopBarExit.DrawArea = new Rectangle((int)(this.Width * 0.81), 0, (int)(this.Width * 0.15), pnlTopBar.Height);
            }
            /// <summary>
            /// The press is passed to all five bars; each bar's own state decides what the press
            /// means for it.
            /// </summary>
            private void pnlTopBar_MouseDown(object sender, MouseEventArgs e)
            {
                TopBarCoatings.MouseDown = true;
                TopBarExit.MouseDown = true;
                TopBarLenses.MouseDown = true;
                TopBarScenes.MouseDown = true;
                TopBarUtils.MouseDown = true;
            }

            /// <summary>
            /// Release clears the pressed state and then asks every bar to handle a click; a bar
            /// that reports one raises ItemClicked.
            /// </summary>
            private void pnlTopBar_MouseUp(object sender, MouseEventArgs e)
            {
                TopBarCoatings.MouseDown = false;
                TopBarExit.MouseDown = false;
                TopBarLenses.MouseDown = false;
                TopBarScenes.MouseDown = false;
                TopBarUtils.MouseDown = false;

                TopBarCoatings.Clicked();
                TopBarExit.Clicked();
                TopBarLenses.Clicked();
                TopBarScenes.Clicked();
                TopBarUtils.Clicked();
            }

            /// <summary>
            /// Also wired to the control's own MouseMove and called with synthetic arguments on
            /// load and resize. Every call lets all bars update hover and zoom, then repaints the
            /// panel.
            /// </summary>
            private void pnlTopBar_MouseMove(object sender, MouseEventArgs e)
            {
                TopBarCoatings.OnMouseMove(sender, e);
                TopBarExit.OnMouseMove(sender, e);
                TopBarLenses.OnMouseMove(sender, e);
                TopBarScenes.OnMouseMove(sender, e);
                TopBarUtils.OnMouseMove(sender, e);
                pnlTopBar.Invalidate();
            }

            /// <summary>
            /// Bars are painted in this order, so where their areas overlap a later bar draws over
            /// an earlier one.
            /// </summary>
            private void pnlTopBar_Paint(object sender, PaintEventArgs e)
            {
                TopBarLenses.Redraw(e.Graphics);
                TopBarCoatings.Redraw(e.Graphics);
                TopBarScenes.Redraw(e.Graphics);
                TopBarUtils.Redraw(e.Graphics);
                TopBarExit.Redraw(e.Graphics);            
            }

            private void pnlTopBar_MouseEnter(object sender, EventArgs e)
            {
            }

            private void pnlTopBar_MouseLeave(object sender, EventArgs e)
            {
            }
        #endregion
        #region Dispensing Options Management
            /// <summary>
            /// Reads DispensingSettings.ini from the current directory. Line breaks are removed and
            /// the text is split on ';'. Field 0 is the design name as written; fields 1 to 6 keep
            /// only the text after their first ':' and drop anything after a second ':'. Only "1"
            /// counts as on. A missing file or any exception returns false, and values already
            /// applied before a failure stay applied.
            /// </summary>
            bool LoadSettings()
            {
                try
                {
                    if (File.Exists("DispensingSettings.ini"))
                    {
                        string[] Lines = File.ReadAllText("DispensingSettings.ini").Replace("\r\n", "").Split(';');
                        // LensDesign is applied before Transitions so the Progressive Reader rule
                        // in the Transitions setter holds for the loaded values too.
                        this.LensDesign = this.OptionsDialog.DefaultLensDesign = Lines[0];

                        this.ARC = this.OptionsDialog.DefaultCoatingsARC = Lines[1].Split(':')[1] == "1" ? true : false;
                        this.Transitions = this.OptionsDialog.DefaultCoatingstransitions = Lines[2].Split(':')[1] == "1" ? true : false;
                        this.PreviewEnvironment = this.OptionsDialog.DefaultPreviewEnvironment = Lines[3].Split(':')[1];

                        this.OptionsDialog.ServerAddress = Lines[4].Split(':')[1];
                        // Giving ClientConn the address here is what later lets Lab Order allow
                        // export.
                        this.SetServerAddress(OptionsDialog.ServerAddress);

                        this.OptionsDialog.PracticeName = Lines[5].Split(':')[1];

                        this.OptionsDialog.Telno = Lines[6].Split(':')[1];

                        return true;
                    }
                }
                catch {}

                return false;
            }
        #endregion
        #region Connection Procedures
        /// <summary>
        /// Initialises the bars, primes their layout with two synthetic mouse moves (x 0, then x at
        /// half the width, both at half the height), applies saved settings and refreshes the
        /// preview. The refresh still does nothing if the control is not yet visible.
        /// </summary>
        private void scrLensRecommendation_Load(object sender, EventArgs e)
            {
                TopBarCoatings.Init();
                TopBarExit.Init();
                TopBarLenses.Init();
                TopBarScenes.Init();
                TopBarUtils.Init();
                pnlTopBar_MouseMove(this, new MouseEventArgs(MouseButtons.None, 80, 0, this.Height / 2, 0));
                pnlTopBar_MouseMove(this, new MouseEventArgs(MouseButtons.None, 80, this.Width / 2, this.Height / 2, 0));
                LoadSettings();
                try { UpdateCentreImage(); } catch { }
            }
            public bool TestConnection()
            {
                return ClientConn.TestConnection();
            }
            /// <summary>
            /// An empty address puts Lab Order on its no-connection path.
            /// </summary>
            public void SetServerAddress(string Address)
            {
                ClientConn.IP = Address;
            }
        #endregion
        #region Drawing Methods
            /// <summary>
            /// Paints the scene image stretched to fill pbMain. When ARC is off, the ARC picture is
            /// drawn over it; when the overlay is on, the design overlay is drawn on top. Single
            /// vision designs have no overlay.
            /// </summary>
            private void pbMain_Paint(object sender, PaintEventArgs e)
            {
                e.Graphics.Clear(Color.White);
                e.Graphics.DrawImage(MainImage, 0, 0, pbMain.Width, pbMain.Height);
                if (!ARC) e.Graphics.DrawImage(ClarityContent.Properties.Resources.arc, 0, 0, pbMain.Width, pbMain.Height);
                if (ShowingOverlay)
                {
                    switch (LensDesign)
                    {
                        case "Bifocal": e.Graphics.DrawImage(ClarityContent.Properties.Resources.bf, 0, 0, pbMain.Width, pbMain.Height); break;
                        case "Multifocal": e.Graphics.DrawImage(ClarityContent.Properties.Resources.mf, 0, 0, pbMain.Width, pbMain.Height); break;
                        case "Progressive Reader": e.Graphics.DrawImage(ClarityContent.Properties.Resources.pr, 0, 0, pbMain.Width, pbMain.Height); break;
                    }
                }
            }
        #endregion
        #region Hosting Methods
        /// <summary>
        /// Entry point for remote codes, ignored while the control is hidden. The repeat code
        /// replays the last handled code, and any error is dropped unless ShowErrs is set.
        /// </summary>
        public void RemoteButtonPressed(string ButtonCode)
            {
                if (Visible)
                {
                    try
                    {
                        if (ButtonCode == "N!\r")
                            ControlInput(LastRemoteInput);
                        else
                            ControlInput(ButtonCode);
                    }
                    catch (Exception err)
                    { if (ShowErrs)MessageBox.Show("myRemote_RemoteButtonPressed Err:\n" + err.ToString()); }
                }
            }
            public static void MoveCursor(int X, int Y)
            {
                Cursor.Position = new System.Drawing.Point(X, Y);
            }

            /// <summary>
            /// Fractional positions are truncated toward zero, so small diagonal steps lose part of
            /// a pixel each time.
            /// </summary>
            public static void MoveCursor(double X, double Y)
            {
                Cursor.Position = new System.Drawing.Point((int)X, (int)Y);
            }
            /// <summary>
            /// Maps each remote code to a cursor move, a click, showing or hiding the parent form,
            /// or nothing. The code is stored as LastRemoteInput before dispatch, so even an
            /// unrecognised code is what a later repeat replays. Exceptions are swallowed.
            /// </summary>
            void ControlInput(string Code)
            {
                try
                {
                    LastRemoteInput = Code;
                    switch (Code)
                    {                        
                        case "N8040EA\r": //Mouse UP  Left 
                            // With CursorSpeed 20 from (100, 100), this gives X 100 - 7.66 and Y
                            // 100 - 18.48, truncated to (92, 81); the two parts combine to about
                            // 20 px.
                            MoveCursor(Cursor.Position.X - CursorSpeed * 0.383, Cursor.Position.Y - CursorSpeed * 0.924);
                            break;
                        case "N8040E2\r": //Mouse UP  Left 
                            MoveCursor(Cursor.Position.X - CursorSpeed * 0.707, Cursor.Position.Y - CursorSpeed * 0.707);
                            break;
                        case "N80406A\r": //Mouse UP  Left 
                            MoveCursor(Cursor.Position.X - CursorSpeed * 0.924, Cursor.Position.Y - CursorSpeed * 0.383);
                            break;

                        case "N80400A\r": //Mouse UP  Right 
                            MoveCursor(Cursor.Position.X + CursorSpeed * 0.383, Cursor.Position.Y - CursorSpeed * 0.924);
                            break;
                        case "N804082\r": //Mouse UP  Right 
                            MoveCursor(Cursor.Position.X + CursorSpeed * 0.707, Cursor.Position.Y - CursorSpeed * 0.707);
                            break;
                        case "N80408A\r": //Mouse UP  Right 
                            MoveCursor(Cursor.Position.X + CursorSpeed * 0.924, Cursor.Position.Y - CursorSpeed * 0.383);
                            break;

                        case "N80402A\r": //Mouse Down Left 
                            MoveCursor(Cursor.Position.X - CursorSpeed * 0.383, Cursor.Position.Y + CursorSpeed * 0.924);
                            break;
                        case "N8040A2\r": //Mouse Down Left 
                            MoveCursor(Cursor.Position.X - CursorSpeed * 0.707, Cursor.Position.Y + CursorSpeed * 0.707);
                            break;
                        case "N8040AA\r": //Mouse Down Left 
                            MoveCursor(Cursor.Position.X - CursorSpeed * 0.924, Cursor.Position.Y + CursorSpeed * 0.383);
                            break;

                     
                        case "N8040CA\r": //Mouse Down Right 
                            MoveCursor(Cursor.Position.X + CursorSpeed * 0.383, Cursor.Position.Y + CursorSpeed * 0.924);
                            break;
                        case "N8040C2\r": //Mouse Down Right 
                            MoveCursor(Cursor.Position.X + CursorSpeed * 0.707, Cursor.Position.Y + CursorSpeed * 0.707);
                            break;
                        case "N80404A\r": //Mouse Down Right 
                            MoveCursor(Cursor.Position.X + CursorSpeed * 0.924, Cursor.Position.Y + CursorSpeed * 0.383);
                            break;
                        


                        case "N804002\r": //Mouse Straight up
                            MoveCursor(Cursor.Position.X, Cursor.Position.Y - CursorSpeed);
                            break;
                        case "N804042\r": //Mouse Straight Right
                            MoveCursor(Cursor.Position.X + CursorSpeed, Cursor.Position.Y);
                            break;
                        case "N804022\r": //Mouse Straight Down
                            MoveCursor(Cursor.Position.X, Cursor.Position.Y + CursorSpeed);
                            break;
                        case "N804062\r": //Mouse Straight Left
                            MoveCursor(Cursor.Position.X - CursorSpeed, Cursor.Position.Y);
                            break;

                        case "N80401C\r": //Left Click
                            // A down followed immediately by an up at the current cursor position
                            // makes a full left click on whatever window is under the cursor.
                            mouse_event((uint)(MouseEventFlags.LEFTDOWN), 0, 0, 0, new System.UIntPtr());
                            mouse_event((uint)(MouseEventFlags.LEFTUP), 0, 0, 0, new System.UIntPtr());
                            break;

                        case "N804090\r": //Show Form
                            // Invoke runs Show on the control's UI thread, so the parent form can
                            // be shown even when codes arrive from another thread.
                            this.Invoke(new VoidDelegate(this.ParentForm.Show));
                            break;
                        case "N80400C\r":
                        case "N8040A8\r":
                        case "N804004\r":
                        case "N8040A0\r":
                        // These codes are recognised but do nothing, which keeps them from
                        // reaching the default case.
                        case "N804000\r":
                            break;
                        default:
                            // Every code not listed above hides the parent form.
                            this.Invoke(new VoidDelegate(this.ParentForm.Hide));
                            break;
                    }
                }
                catch { }
            }
        #endregion

        /// <summary>
        /// Keyboard shortcuts for the hosting form: F8 brings it forward, F9 makes it topmost, F7
        /// moves it to the next monitor and F toggles its border.
        /// </summary>
        private void scrLensRecommendation_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F8)
            {
                this.ParentForm.BringToFront();
            }
            if (e.KeyCode == Keys.F9)
            {
                this.ParentForm.TopMost = true;
            }
            if (e.KeyCode == Keys.F7)
            {
                // The window is restored before its bounds change and maximised after, so it
                // maximises on the newly chosen screen rather than the one it was on.
                this.ParentForm.WindowState = FormWindowState.Normal;
                // The wrapping setter keeps the index valid for the Screen.AllScreens lookup on
                // the next line.
                CurScreenBoundsIndex += 1;
                this.ParentForm.Bounds = Screen.AllScreens[CurScreenBoundsIndex].Bounds;
                this.ParentForm.WindowState = FormWindowState.Maximized;
            }
            if (e.KeyCode == Keys.F)
                if (this.ParentForm.FormBorderStyle== FormBorderStyle.None) this.ParentForm.FormBorderStyle = FormBorderStyle.Sizable;
                else this.ParentForm.FormBorderStyle = FormBorderStyle.None;

            this.Invalidate();
        }

        /// <summary>
        /// Setting TopMost on and then off raises the parent form to the front without leaving it
        /// topmost. Exceptions, for example when there is no parent form, are ignored.
        /// </summary>
        private void scrLensRecommendation_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                this.ParentForm.TopMost = true;
                this.ParentForm.TopMost = false;
                this.ParentForm.BringToFront();
            }
            catch { }
        }


    }
}
