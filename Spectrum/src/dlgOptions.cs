/*
 * Shows a borderless options dialog whose left-hand menu switches a single content area between
 * settings pages, with a bottom menu that saves or discards every page at once. Each page is one
 * panel object created with the form and kept for its lifetime. Selecting a menu entry removes
 * whatever panel sits in the content area and inserts the chosen one, sized to fit. Save and Close
 * call Save or Cancel on the pages and then end the dialog. The save entry's caption comes from
 * the active page, and the save handler dispatches on that caption text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Spectrum
{
    public partial class dlgOptions : Form
    {
        /// <summary>
        /// Order matters: LoadIcons must fill the image list before CreateItems, which reads icons
        /// from it by index.
        /// </summary>
        public dlgOptions()
        {
            InitializeComponent();
            LoadIcons();
            CreateItems();   
        }

        /// <summary>
        /// CreateItems puts GenPanel into the content area without going through the side-list
        /// handler, so its Shown hook is called here when the form first loads.
        /// </summary>
        private void dlgOptions_Load(object sender, EventArgs e)
        {
            GenPanel.Shown();
        }

        /// <summary>
        /// Icons are added in a fixed order and CreateItems picks them by position, e.g. index 2 is
        /// the anaglyph image; inserting or reordering an Add shifts every later index. The 45x45
        /// size replaces the 60x60 set in the designer and is applied before any image is added.
        /// </summary>
        private void LoadIcons()
        {
            ilIcons.ImageSize = new Size(45, 45);
            ilIcons.Images.Add(Images.Properties.Resources.fullscreen);
            ilIcons.Images.Add(Images.Properties.Resources.Spectrum);
            ilIcons.Images.Add(Images.Properties.Resources.anaglyph);
            ilIcons.Images.Add(Images.Properties.Resources.mouse);
            ilIcons.Images.Add(Images.Properties.Resources.info);
            ilIcons.Images.Add(Images.Properties.Resources.charts);
            ilIcons.Images.Add(Images.Properties.Resources.id);
            ilIcons.Images.Add(Images.Properties.Resources.id);
            ilIcons.Images.Add(Images.Properties.Resources.id);      
            ilIcons.Images.Add(Spectrum.DataBaseUpgrader.Properties.Resources.dispencing);
        }

        /// <summary>
        /// Shared look that AddItem applies to every item in all three menus.
        /// </summary>
        Color CaptionColor = Color.White;
        Font CaptionFont = new Font("Calibri", 15, FontStyle.Bold);
        Color DescriptionColor = Color.SlateBlue;

        /// <summary>
        /// Each page exists once per dialog. Switching pages only removes it from vmcContainer and
        /// adds it back, so unsaved edits on one page survive while another page is viewed, until
        /// Save or Close acts on them.
        /// </summary>
        Spectrum.Controls.Options.Panels.MonitorSettings MonPanel = new Controls.Options.Panels.MonitorSettings();
        Spectrum.Controls.Options.Panels.SequencePanel SeqPanel = new Controls.Options.Panels.SequencePanel();
        Spectrum.Controls.Options.Panels.UserProfiles UsrPanel = new Controls.Options.Panels.UserProfiles();
        Spectrum.Controls.Options.Panels.ImageLoader ImgPanel = new Controls.Options.Panels.ImageLoader();
        Spectrum.Controls.Options.Panels.VersionPanel VerPanel = new Controls.Options.Panels.VersionPanel();
        Spectrum.Controls.Options.Panels.TestDefaults TdfPanel = new Controls.Options.Panels.TestDefaults();
        Spectrum.Controls.Options.Panels.AnaglyphCalibration AClPanel = new Controls.Options.Panels.AnaglyphCalibration();
        Spectrum.Controls.Options.Panels.GeneralSettings GenPanel = new Controls.Options.Panels.GeneralSettings();
        Spectrum.Controls.Options.Panels.RemotePanel RemPanel = new Controls.Options.Panels.RemotePanel();
        Spectrum.Controls.Options.Panels.GroupsPanel GroupPanel = new Controls.Options.Panels.GroupsPanel();

        private void CreateItems()
        {
            AddItem(vmcTransfer, "Transfer License", "Transfer licence to another machine", null);

            AddItem(vmcSave, "Save", "Save All Changes and Exit", null);
            AddItem(vmcSave, "Close", "Discard Unsaved Changes and Exit", null);            

            AddItem(vmcSideList, "General Settings", "Edit General Settings", ilIcons.Images[1]);
            AddItem(vmcSideList, "Anaglyph Calibration", "Calibrate Red/Green Anaglyphs", ilIcons.Images[2]);
            AddItem(vmcSideList, "Remote Control", "Configure your Spectrum Remote", ilIcons.Images[8]);
            AddItem(vmcSideList, "Test Defaults", "Setup your test preferences", ilIcons.Images[3]);
            AddItem(vmcSideList, "Sequences", "Create or Edit Sequences", ilIcons.Images[5]);
            AddItem(vmcSideList, "Image Loader", "Edit Image Albums", ilIcons.Images[6]);            
            AddItem(vmcSideList, "User Profiles", "Add or Remove Users", ilIcons.Images[7]);
            AddItem(vmcSideList, "Version Info", "Spectrum Version & Licence Info", ilIcons.Images[4]);   
                       
            // Sizes the side list to fit its items: 48 pixels per item, matching ItemHeight, plus
            // 24. The eight items give 24 + 384 = 408 pixels.
            vmcSideList.Height = 24 + 48 * vmcSideList.Items.Count;

            AClPanel.HeaderMessage = "Anaglyph Color Settings\n - Click on each colour to fine tune it...\n - Changed are only applied to test after Spectrum has restarted.";
            // General Settings is the page visible when the dialog opens. It is added here without
            // the sizing that the side-list handler does.
            vmcContainer.Controls.Add(GenPanel);  
        }
        
        /// <summary>
        /// Uses the icon-less overload when icon is null, then applies the shared caption font and
        /// colours to the new item.
        /// </summary>
        private void AddItem(Spectrum.Controls.VistaMenuControl vmcDest, string Text, string Description, Image icon)
        {
            Spectrum.Controls.VistaMenuItem vmi = null;
            if (icon == null)
                vmi = vmcDest.Items.Add(Text, Description);
            else
                vmi = vmcDest.Items.Add(Text, Description, icon);
            vmi.CaptionColor = CaptionColor;
            vmi.CaptionFont = CaptionFont;
            vmi.ContentColor = DescriptionColor; 
        }

        private void vmcSave_VistaMenuItemClick(Spectrum.Controls.VistaMenuControl.VistaMenuItemClickArgs e)
        {
            // Dispatches on the clicked item's text. Item 0's text is rewritten from the active
            // page's SaveCaption, so a case must match that caption exactly to run; a caption with
            // no matching case does nothing.
            switch (e.Item.Text)
            { 
                case "Save":
                    // Commits the listed pages in turn, whichever page is currently showing.
                    MonPanel.Save();
                    SeqPanel.Save();
                    UsrPanel.Save();
                    ImgPanel.Save();
                    VerPanel.Save();
                    TdfPanel.Save();
                    AClPanel.Save();
                    GenPanel.Save();
                    RemPanel.Save();

                    // The form is hidden rather than closed, so the panel instances and their
                    // state stay alive for the next time it is shown. Setting DialogResult hides
                    // it and ends ShowDialog; a plain Hide leaves the owner disabled under Mono.
                    DialogResult = DialogResult.Cancel; 
                    break;
                case "Save Album":
                    break;
                case "Refresh Licence":
                    VerPanel.StartUpdateLicence();
                    break;
                case "Close":
                    // Each listed page drops its unsaved edits. The dialog then ends with the same
                    // result as Save, so the caller cannot tell the two apart by DialogResult.
                    MonPanel.Cancel();
                    SeqPanel.Cancel();
                    UsrPanel.Cancel();
                    ImgPanel.Cancel();
                    VerPanel.Cancel();
                    TdfPanel.Cancel();
                    AClPanel.Cancel();
                    GenPanel.Cancel();
                    RemPanel.Cancel(); 
                    DialogResult = DialogResult.Cancel; break;
            }
        }

        private void vmcSideList_VistaMenuItemClick(Spectrum.Controls.VistaMenuControl.VistaMenuItemClickArgs e)
        {
            // The content area is emptied before the text is matched. An item text with no case
            // therefore leaves optPanel null and the area blank.
            vmcContainer.Controls.Clear();
            Spectrum.Controls.Options.Panels.OptionsPanel optPanel = null;
            // The transfer button is hidden for every page and shown again only by the Version
            // Info case below.
            vmcTransfer.Visible = false;
            switch (e.Item.Text)
            { 
                case "General Settings":
                    optPanel = GenPanel;
                    break;
                case "Monitor Calibration":
                    optPanel = MonPanel;
                    break;
                case "Anaglyph Calibration":
                    optPanel = AClPanel;
                    // The anaglyph page is re-initialised each time it is selected, not only the
                    // first time.
                    AClPanel.InitPanel();
                    break;
                case "Test Defaults":
                    optPanel = TdfPanel;
                    break;
                case "Group Content":
                    optPanel = GroupPanel;
                    break;
                case "Sequences":
                    optPanel = SeqPanel;
                    break;
                case "Image Loader":
                    optPanel = ImgPanel;
                    break;
                case "User Profiles":
                    optPanel = UsrPanel;
                    break;
                case "Remote Control":
                    optPanel = RemPanel;
                    break;
                case "Version Info":
                    optPanel = VerPanel;
                    vmcTransfer.Visible = true;
                    break;
            }
            try
            {
                if (optPanel != null)
                {
                    // An empty SaveCaption or SaveDescription restores the defaults set in
                    // CreateItems. Otherwise the page's own text replaces them, and vmcSave's
                    // handler then switches on that text.
                    if (optPanel.SaveCaption != "") 
                        vmcSave.Items[0].Text = optPanel.SaveCaption; 
                    else 
                        vmcSave.Items[0].Text = "Save";

                    if (optPanel.SaveDescription != "") 
                        vmcSave.Items[0].Description = optPanel.SaveDescription; 
                    else 
                        vmcSave.Items[0].Description = "Save All Changes and Exit";

                    optPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    optPanel.Dock = System.Windows.Forms.DockStyle.None;
                    // Insets the page 4 pixels on every side, so the designer's 564x514 container
                    // gives a 556x506 page.
                    optPanel.Location = new Point(4, 4);
                    optPanel.Size = new Size(vmcContainer.Width - 8, vmcContainer.Height - 8);
                    // Shown runs before the page is added to the container.
                    optPanel.Shown();

                    try
                    {
                        vmcContainer.Controls.Add(optPanel);
                    }
                    catch
                    { 
                    }                             
                }
            }
            catch { /* Ignore exception */ }

        }

        /// <summary>
        /// Reapplies the same 4-pixel inset when the anchored container resizes with the form, e.g.
        /// a 700x600 container gives a 692x592 page. It acts only when exactly one page is present.
        /// </summary>
        private void vmcContainer_SizeChanged(object sender, EventArgs e)
        {
            if (vmcContainer.Controls.Count == 1)
            {
                (vmcContainer.Controls[0] as Spectrum.Controls.Options.Panels.OptionsPanel).BorderStyle = System.Windows.Forms.BorderStyle.None;
                vmcContainer.Controls[0].Dock = System.Windows.Forms.DockStyle.None;
                vmcContainer.Controls[0].Location = new Point(4, 4);
                vmcContainer.Controls[0].Size = new Size(vmcContainer.Width - 8, vmcContainer.Height - 8);
            }
        }


        private void vmcTransfer_VistaMenuItemClick(Spectrum.Controls.VistaMenuControl.VistaMenuItemClickArgs e)
        {
            // Reachable only while Version Info is shown, since that is the only case that makes
            // vmcTransfer visible.
            VerPanel.StartTransferThread();
        }
    }
}
