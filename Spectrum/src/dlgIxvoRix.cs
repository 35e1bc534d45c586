/*
 * Builds an HTML mail from server templates and sends it. Init starts two worker threads: one
 * loads the template list into a checkable section tree, and one fills the Options tab with
 * practice details. BuildMessage then fills the main template's placeholders. For each "tr id" row
 * it inserts the bodies of the checked templates of that section, keeps the result in finalHTML
 * and shows it in the preview browser. Sending passes finalHTML to Libraries.pMailer and, when
 * tracking is on, records the mail against a patient through the tracking web service. Worker
 * threads reach controls only through the Invoke-based setters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CookComputing.XmlRpc;

namespace Spectrum
{
    public partial class dlgIxvoRix : Form
    {
        // Keys
        private string UserKey = "YOUR_USER_KEY";

        // Registration data
        private bool EmailRegistered = false;
        /// <summary>
        /// Both flags are written by the background status check and read on the UI thread to
        /// enable or disable the two register buttons.
        /// </summary>
        private bool MachineRegistered = false;

        // Static XmlRpcStructs to hold Add/Edit Mail config
        private static XmlRpcStruct myAPIObject = null, myAPIObjectEdit = null;

        /// <summary>
        /// An empty string here means "use the default group name"; see the getter below.
        /// </summary>
        private string groupFilter = "";
        private string GroupFilter
        {
            get
            {
                // The getter never returns an empty prefix, so stripping "<GroupFilter> " from
                // template names always removes a real prefix.
                if (groupFilter == "")
                    return "Spectrum Automailer";
                return groupFilter;
            }
            set { groupFilter = value; }
        }

        private int mid = -1;

        /// <summary>
        /// Lets Init run only once. GoOffline sets it back to true so that Retry_Click can start
        /// the loader threads again.
        /// </summary>
        private bool CanInit = true;

        /// <summary>
        /// Holds the last message built; btnSendMail_Click sends whatever BuildMessage produced
        /// most recently, so edits reach the mail only after a rebuild.
        /// </summary>
        private string finalHTML = "";

        public dlgIxvoRix()
        {

            InitializeComponent();

            // Reads the group setting stored under key "-1"; the cast expects the stored data to
            // be a string.
            string Filter = (string)Libraries.SpectrumSettings.Settings["-1", "IxvoRixFilter"].Data;

            // Example: a setting of "Optom" gives templates named "Mailer:Optom SECTION ITEM",
            // while an empty setting or "SADEFAULT" keeps the default group.
            if (Filter != "" && Filter != "SADEFAULT")
                this.GroupFilter = "Mailer:" + Filter;
            else
                this.GroupFilter = "Spectrum Automailer";
        }

        /// <summary>
        /// Both properties read the shared Libraries.pMailer state, so every instance of this
        /// dialog sees the same API object and key.
        /// </summary>
        private Libraries.pMailerObjects.iPMailer myAPI { get { return Libraries.pMailer.myAPI; } }

        private string apikey { get { return Libraries.pMailer.apikey; } }

        private void CheckIxvorixTrackingStatus()
        {
            // The two web calls run on their own thread so the form stays responsive; the register
            // buttons call this again to refresh the status.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(CheckIxvorixTrackingStatusThreaded));
            t.Start();
        }

        private void CheckIxvorixTrackingStatusThreaded()
        {
            try
            {
                // The service answers "NOTFOUND" for an unknown email; any other reply is treated
                // as the user ID.
                string EmailCheck = Libraries.StaticMethods.IxvorixWebService.CheckEmailRegistered(UserKey, GlobalCollection.EmailAddress);
                if (EmailCheck == "NOTFOUND")
                {
                    EmailRegistered = false;
                    SetETStatusLabelText("Unregistered");
                }
                else
                {
                    EmailRegistered = true;
                    SetETStatusLabelText("Email Registered");
                }
                string MachineCheck = Libraries.StaticMethods.IxvorixWebService.CheckMachineRegistered(UserKey, GlobalCollection.MachineID);
                if (MachineCheck == "NOTFOUND")
                {
                    MachineRegistered = false;
                    SetEMRStatusLabelText("Unregistered");
                }
                else
                {
                    MachineRegistered = true;
                    SetEMRStatusLabelText("Machine Registered");
                }

                // Tracking is switched on only when both checks succeed and return the same ID.
                // Otherwise the shared TrackMailsSent flag keeps its previous value.
                if (EmailRegistered && MachineRegistered && EmailCheck == MachineCheck)
                {
                    Libraries.pMailer.TrackMailsSent = true;
                    Libraries.pMailer.IxvorixUserID = EmailCheck;
                }

                // Runs after both flags are set, so the buttons match the labels just written.
                UpdateIxvorixtrackingMechanisms();
            }
            catch (Exception ex)
            {
                // On failure the error is only logged, and the labels and buttons keep their
                // earlier state.
                Libraries.Logging.Log.Addline("ERROR:::CheckIxvorixTrackingStatusThreaded:::" + ex.ToString());
            }
        }

        private void UpdateIxvorixtrackingMechanisms()
        {
            // Called from the worker thread, so it re-enters itself on the UI thread through
            // Invoke before touching the buttons.
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(UpdateIxvorixtrackingMechanisms));
            else
            {
                btnRegisterEmail.Enabled = !EmailRegistered;
                btnRegisterMachine.Enabled = !MachineRegistered;
            }
        }

        private void SetEMRStatusLabelText(string StatusText)
        {
            // Same marshalling pattern as the other setters: re-enter on the label's thread, then
            // assign.
            if (lblEMRStatus.InvokeRequired)
            {
                lblEMRStatus.Invoke(new TextDelegate(SetEMRStatusLabelText), StatusText);
            }
            else
            {
                lblEMRStatus.Text = StatusText;
            }
        }

        private void SetETStatusLabelText(string StatusText)
        {
            if (lblETStatus.InvokeRequired)
            {
                lblETStatus.Invoke(new TextDelegate(SetETStatusLabelText), StatusText);
            }
            else
            {
                lblETStatus.Text = StatusText;
            }
        }

        // Initiate the form
        private void dlgIxvoRix_Load(object sender, EventArgs e)
        {
            // The status is rechecked on every load. The preview is built here only if the shared
            // template load has already finished; otherwise LoadTemplateList builds it when
            // loading ends.
            CheckIxvorixTrackingStatus();

            if (Libraries.pMailer.LoadingCompleted)
                BuildMessage();
        }

        // Begin load of all parts of form
        // Runs in UI thread to keep form active
        public void Init()
        {
            if (CanInit)
            {
                CanInit = false;
                // These subscribe to static events of Libraries.pMailer, so progress and status
                // from the shared loader drive this form's bar and label.
                Libraries.pMailer.ProgressUpdated += new Libraries.pMailer.IntDelegate(pMailer_ProgressUpdated);
                Libraries.pMailer.StatusUpdate += new Libraries.pMailer.TextDelegate(pMailer_StatusUpdate);

                // Clearing first means a retry after going offline does not duplicate sections.
                treeView1.Nodes.Clear();

                // The template thread and the details thread run independently, and neither waits
                // for the other.
                System.Threading.Thread templates = new System.Threading.Thread(new System.Threading.ThreadStart(LoadTemplateList));
                templates.Start();

                System.Threading.Thread details = new System.Threading.Thread(new System.Threading.ThreadStart(LoadPracticeInfo));
                details.Start();
            }
        }

        private void pMailer_ProgressUpdated(int val)
        {
            SetProgress(val);
        }

        private void pMailer_StatusUpdate(string text)
        {
            UpdateTemplateStatusLabel(text);
        }

        private void UpdateTemplateStatusLabel(string text)
        {
            if (lblTemplateStatus.InvokeRequired)
            {
                lblTemplateStatus.Invoke(new TextDelegate(UpdateTemplateStatusLabel), text);
            }
            else
            {
                lblTemplateStatus.Text = text;
            }
        }

        /// <summary>
        /// Example: "newrow_eyes" becomes "EYES", the form used as a section key in template names.
        /// </summary>
        private List<string> InsertTemplates(string Section)
        {
            List<string> blocks = new List<string>();

            Section = Section.Replace("newrow_", "").ToUpper();
            blocks = FormatTemplates(Section);

            return blocks;
        }

        private List<string> FormatTemplates(string Mask)
        {
            List<string> rtn = new List<string>();
            string[] split;

            foreach (Libraries.pMailerObjects.pTemplate p in Libraries.pMailer.Templates)
            {
                try
                {
                    // Arrange matching templates into a block
                    split = p.template_name.Replace(GroupFilter + " ", "").Split(' ');
                    if (split[0] == Mask)
                    {
                        // Templates whose body has not loaded are left out rather than adding
                        // empty content.
                        if (!p.BodyLoaded)
                        {
                            continue;
                        }
                        rtn.Add(p.html_content);
                    }
                }
                catch
                {
                }
            }

            return rtn;
        }

        public void RefreshPracticeInfo()
        {
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(LoadPracticeInfo));
            t.Start();
        }
        /// <summary>
        /// Disables Save and Refresh while the request runs. Any failure is ignored, and the
        /// buttons are re-enabled either way.
        /// </summary>
        private void LoadPracticeInfo()
        {
            DisableDetailsButtons();
            try
            {
                // The details are looked up by this machine's generated number.
                Libraries.AuthenticationServer.MachinePracticeDetailsWrapper myDetails = Libraries.StaticMethods.AuthService.GetMachinePracticeDetails("YOUR_AUTH_KEY", Libraries.SpectrumNumber.GeneratedNumber);

                UpdateDetails(myDetails);
            }
            catch
            {
            }
            EnableDetailsButtons();
        }
        private void EnableDetailsButtons()
        {
            // Both buttons belong to this form, so checking one button's thread is enough for
            // both.
            if (btnRefresh.InvokeRequired)
                btnRefresh.Invoke(new VoidDelegate(EnableDetailsButtons));
            else
            {
                btnRebuild.Enabled = true;
                btnRefresh.Enabled = true;
            }
        }

        private void DisableDetailsButtons()
        {
            if (btnRefresh.InvokeRequired)
                btnRefresh.Invoke(new VoidDelegate(DisableDetailsButtons));
            else
            {
                btnRebuild.Enabled = false;
                btnRefresh.Enabled = false;
            }
        }

        private void UpdateDetails(Libraries.AuthenticationServer.MachinePracticeDetailsWrapper myDetails)
        {
            // Called from the worker thread, so it re-enters on the UI thread with the same
            // details object.
            if (txtPracticeName.InvokeRequired)
                txtPracticeName.Invoke(new MachinePracticeDetailsDelegate(UpdateDetails), myDetails);
            else
            {
                txtPracticeName.Text = myDetails.PracticeName;
                txtTelNo.Text = myDetails.PracticeContactNumber;
                txtAddress1.Text = myDetails.PracticeAddressLine1;
                txtAddress2.Text = myDetails.PracticeAddressLine2;
                txtAddress3.Text = myDetails.PracticeAddressLine3;
                txtEmail.Text = myDetails.PracticeEmailAddress;
                txtWebsite.Text = myDetails.PracticeWebsiteUrl;
                txtOptomName.Text = myDetails.UserFirstName;
                txtOptomSurname.Text = myDetails.UserLastName;
                txtOptom2.Text = myDetails.UserQualifications;
            }
        }

        // Background thread 
        private void LoadTemplateList()
        {
            try
            {
                // Loads the shared template list on this thread; later steps read
                // Libraries.pMailer.MainTemplate and Templates, which this call fills.
                Libraries.pMailer.LoadTemplateThread();


                // Rows are split only on CRLF, so a template with bare LF line ends forms one row.
                string[] rows = System.Text.RegularExpressions.Regex.Split(Libraries.pMailer.MainTemplate.html_content, "\r\n");
                List<string> finalHTML = new List<string>();
                for (int i = 0; i < rows.Length; i++)
                {
                    if (rows[i].IndexOf("tr id") != -1)
                    {
                        // The section key is the text between the first pair of double quotes.
                        // Example: <tr id="newrow_eyes"> gives "EYES". A matching row with no
                        // quote throws and sends the form offline.
                        string section = rows[i].Split('"')[1].Replace("newrow_", "").ToUpper();

                        // Create node
                        TreeNode node = new TreeNode(section);
                        // Section nodes start checked; their child nodes take their checked state
                        // from each template's Default flag.
                        node.Checked = true;
                        node.Nodes.AddRange(CreateTemplateNodes(section));

                        // Add node to treeview
                        // Check must be performed on UI thread
                        AddTreeviewItem(node);
                    }
                }

                // Shows the tabs again before the first preview is built on the UI thread.
                GoOnline();
                if (this.InvokeRequired)
                    this.Invoke(new VoidDelegate(BuildMessage));
                else
                    BuildMessage();
            }
            catch (Exception)
            {
                // Any failure while loading or parsing shows the offline panel in place of the
                // tabs.
                GoOffline();
            }
        }

        private void GoOffline()
        {
            // Reset before marshalling so Retry can re-run Init even though the rest of the work
            // happens on the UI thread.
            CanInit = true;
            if (pnlOffline.InvokeRequired)
                pnlOffline.Invoke(new VoidDelegate(GoOffline));
            else
            {
                UpdateTemplateStatusLabel("Unable to connect to Template Server");
                SetProgress(0);

                lblOffline.Text = "Error connecting to Template Server." + Environment.NewLine + "Please check you internet connection.";

                pnlOffline.Visible = true;
                tcMain.Visible = false;
            }
        }

        private void GoOnline()
        {
            if (pnlOffline.InvokeRequired)
                pnlOffline.Invoke(new VoidDelegate(GoOnline));
            else
            {
                pnlOffline.Visible = false;
                tcMain.Visible = true;
            }
        }

        private TreeNode[] CreateTemplateNodes(string Mask)
        {
            List<string> templates = new List<string>();
            List<bool> defaults = new List<bool>();
            string[] split;

            foreach (Libraries.pMailerObjects.pTemplate p in Libraries.pMailer.Templates)
            {
                try
                {
                    // Filter mailer type
                    split = p.template_name.Replace(GroupFilter + " ", "").Split(' ');
                    // Uses the same name parsing as FormatTemplates; split[0] is the section and
                    // split[1] the item.
                    if (split[0] == Mask)
                    {
                        if (!p.BodyLoaded)
                        {
                            continue;
                        }
                        if (p.Default) defaults.Add(true);
                        else defaults.Add(false);
                        // Only the second word becomes the item label. Example: "EYES Left Side"
                        // yields "Left", and InsertSelectedTemplates matches on that word too.
                        templates.Add(split[1]);
                    }
                }
                catch
                {
                }
            }

            // Creates one child node per collected item label, in the order of
            // Libraries.pMailer.Templates.
            TreeNode[] rtn = new TreeNode[templates.Count];

            for (int i = 0; i < rtn.Length; i++)
            {
                rtn[i] = new TreeNode(templates[i]);
                if (defaults[i])
                    rtn[i].Checked = true;
            }

            return rtn;
        }

        private void AddTreeviewItem(TreeNode newNode)
        {
            if (treeView1.InvokeRequired)
            {
                // The whole section node, with its children, is built on the worker thread and
                // attached to the tree only on the UI thread.
                treeView1.Invoke(new TreeNodeDelegate(AddTreeviewItem), newNode);
            }
            else
            {
                treeView1.Nodes.Add(newNode);
            }
        }

        // Send progress to progressbar
        private void SetProgress(int Value)
        {
            // The value must lie within the bar's Minimum to Maximum range, or the assignment
            // throws.
            if (prgProgress.InvokeRequired)
            {
                prgProgress.Invoke(new IntDelegate(SetProgress), Value);
            }
            else
            {
                prgProgress.Value = Value;
            }
        }

        // Rebuild mail message
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Every check change rebuilds the whole message. Checking a section does not change
            // its children, but an unchecked section hides all of them.
            BuildMessage();
        }

        private void BuildMessage()
        {
            // If no main template is known, ApplyMainDetails returns "", and the message becomes a
            // single line break.
            string PracHTML = ApplyMainDetails(txtRecipientName.Text, txtOptomName.Text + " " + txtOptomSurname.Text, txtOptom2.Text, txtPracticeName.Text);

            string[] rows = System.Text.RegularExpressions.Regex.Split(PracHTML, "\r\n");
            finalHTML = "";
            List<string> finalTemplates = new List<string>();

            for (int i = 0; i < rows.Length; i++)
            {
                // For each section row this emits the row, an opening td, the selected blocks and
                // a closing td. The i++ then drops the row that follows. Example: rows <tr
                // id="newrow_eyes">, <td>x</td>, </tr> become the tr, <td>, blocks, </td>, </tr>.
                if (rows[i].IndexOf("tr id") != -1)
                {
                    finalTemplates.Add(rows[i] + "\r\n");
                    finalTemplates.Add("<td>\r\n");
                    // The raw id is passed on; InsertSelectedTemplates applies the "newrow_" and
                    // upper-case normalisation itself.
                    finalTemplates.AddRange(InsertSelectedTemplates(rows[i].Split('"')[1]));
                    finalTemplates.Add("</td>\r\n");
                    i++;
                }
                else
                    finalTemplates.Add(rows[i] + "\r\n");
            }

            // The preview below is refreshed only while the form is visible; finalHTML is updated
            // either way.
            foreach (string s in finalTemplates)
            {
                finalHTML += s;
            }

            // Display finalHTML in WebBrowser
            if (this.Visible)
                DisplayHTML(finalHTML);
        }

        private void DisplayHTML(string text)
        {
            if (webBrowser2.InvokeRequired)
            {
                webBrowser2.Invoke(new TextDelegate(DisplayHTML), text);
            }
            else
            {
                // Setting DocumentText reloads the browser with the given HTML string.
                webBrowser2.DocumentText = text;
            }
        }

        /// <summary>
        /// Blocks come out in tree order and then in Libraries.pMailer.Templates order. A section
        /// node must be checked as well as its item node. Every loaded template with a matching
        /// section and item word is added, duplicates included.
        /// </summary>
        private List<string> InsertSelectedTemplates(string Section)
        {
            List<string> blocks = new List<string>();

            string s = Section.Replace("newrow_", "").ToUpper();
            try
            {
                foreach (TreeNode node in treeView1.Nodes)
                {
                    if (node.Checked && node.Text == s)
                    {
                        foreach (TreeNode template in node.Nodes)
                        {
                            if (template.Checked)
                            {
                                foreach (Libraries.pMailerObjects.pTemplate p in Libraries.pMailer.Templates)
                                {
                                    if (p.BodyLoaded)
                                    {
                                        // The Length check keeps one-word names from being read
                                        // past their end.
                                        string[] x = p.template_name.Replace(GroupFilter + " ", "").Split(' ');
                                        // Matching is by section and item word, so only templates
                                        // of this section are added to its block.
                                        if (x.Length > 1 && x[0] == s && x[1] == template.Text)
                                        {
                                            // The contact details template is filled from the
                                            // Options tab fields instead of being inserted as raw
                                            // HTML.
                                            if (p.template_name == GroupFilter + " CONTACT DETAILS")
                                            {
                                                // The three address lines are joined with ", ", so
                                                // empty lines still leave their separators, as in "1
                                                // High St, , Town".
                                                blocks.Add(ApplyContactDetails(txtPracticeName.Text, txtTelNo.Text, txtAddress1.Text + ", " + txtAddress2.Text + ", " + txtAddress3.Text, txtEmail.Text, txtWebsite.Text));
                                            }
                                            else
                                                blocks.Add(p.html_content);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return blocks;
        }

        /// <summary>
        /// Runs on the UI thread. The send and tracking calls happen before the status label
        /// updates.
        /// </summary>
        private void btnSendMail_Click(object sender, EventArgs e)
        {
            // Check message details
            if (!Libraries.StaticMethods.IsEmail(txtToEmail.Text))
            {
                UpdateTemplateStatusLabel("Invalid patient email address.");
            }
            else if (!Libraries.StaticMethods.IsEmail(txtToEmail.Text))
            {
                UpdateTemplateStatusLabel("Invalid patient email address.");
            }
            else if (!Libraries.StaticMethods.IsEmail(txtEmail.Text))
            {
                UpdateTemplateStatusLabel("Invalid practice email address.");
            }
            else
            {
                // The practice email is the sender, and a fixed plain-text line is sent alongside
                // the HTML body.
                string MailID = Libraries.pMailer.SendTransactionalMail(txtEmail.Text, txtPracticeName.Text, txtToEmail.Text, txtRecipientName.Text, txtMailSubject.Text, "Please view in a HTML compatible email client", finalHTML, txtPracticeName.Text);
                // When tracking is on, the patient is looked up by email and name, or added with
                // "NOTSET" when not found, and the returned ID is used to record the sent mail.
                if (Libraries.pMailer.TrackMailsSent)
                {
                    string PatientID;
                    PatientID = Libraries.StaticMethods.IxvorixWebService.FindPatient(UserKey, Libraries.pMailer.IxvorixUserID, txtToEmail.Text, txtRecipientName.Text);
                    if (PatientID == "NOTFOUND")
                    {
                        PatientID = Libraries.StaticMethods.IxvorixWebService.AddPatient(UserKey, Libraries.pMailer.IxvorixUserID, txtToEmail.Text, txtRecipientName.Text, "NOTSET");
                    }

                    string UpdateResult = Libraries.StaticMethods.IxvorixWebService.TrackSentMail(UserKey, Libraries.pMailer.IxvorixUserID, GlobalCollection.MachineID, MailID, PatientID);
                }

                UpdateTemplateStatusLabel("Mail Sent, ID: " + MailID);
            }
        }

        /// <summary>
        /// The save runs on a worker thread, while the preview is rebuilt at once from the current
        /// text boxes without waiting for the save.
        /// </summary>
        private void btnRebuild_Click(object sender, EventArgs e)
        {
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(SavePracticeInfo));
            t.Start();

            BuildMessage();
        }

        private void SavePracticeInfo()
        {
            DisableDetailsButtons();

            try
            {
                Libraries.AuthenticationServer.MachinePracticeDetailsWrapper myDetails = new Libraries.AuthenticationServer.MachinePracticeDetailsWrapper();
                // The text boxes are read through Invoke on the UI thread; only the web update
                // runs on the worker thread.
                MethodInvoker read = delegate
                {
                myDetails.PracticeName = txtPracticeName.Text;
                myDetails.PracticeContactNumber = txtTelNo.Text;
                myDetails.PracticeAddressLine1 = txtAddress1.Text;
                myDetails.PracticeAddressLine2 = txtAddress2.Text;
                myDetails.PracticeAddressLine3 = txtAddress3.Text;
                myDetails.PracticeEmailAddress = txtEmail.Text;
                myDetails.UserFirstName = txtOptomName.Text;
                myDetails.UserLastName = txtOptomSurname.Text;
                myDetails.PracticeWebsiteUrl = txtWebsite.Text;
                myDetails.UserQualifications = txtOptom2.Text;
                };
                if (this.InvokeRequired)
                    this.Invoke(read);
                else
                    read();

                Libraries.StaticMethods.AuthService.UpdateMachinePracticeDetails("YOUR_AUTH_KEY", Libraries.SpectrumNumber.GeneratedNumber, myDetails);
            }
            catch
            {
            }
            EnableDetailsButtons();
        }

        /// <summary>
        /// Fills the main template's four placeholders. It returns "" when MainTemplateIndex is -1.
        /// </summary>
        public string ApplyMainDetails(string PatientName, string Optom1, string Optom2, string PracticeName)
        {
            string rtn = "";

            if (Libraries.pMailer.MainTemplateIndex != -1)
            {
                string tmpHTML = Libraries.pMailer.Templates[Libraries.pMailer.MainTemplateIndex].html_content;
                tmpHTML = tmpHTML.Replace("{{contact.contact_name}}", PatientName);
                tmpHTML = tmpHTML.Replace("{{contact.contact_practice}}", PracticeName);
                tmpHTML = tmpHTML.Replace("{Optom1}", Optom1);
                tmpHTML = tmpHTML.Replace("{Optom2}", Optom2);
                rtn = tmpHTML;
            }

            return rtn;
        }
        /// <summary>
        /// Fills the contact details template's five placeholders. It returns "" when
        /// ContactDetailsTemplateIndex is -1.
        /// </summary>
        public string ApplyContactDetails(string name, string telno, string address, string email, string website)
        {
            string rtn = "";

            if (Libraries.pMailer.ContactDetailsTemplateIndex != -1)
            {
                string tmpHTML = Libraries.pMailer.Templates[Libraries.pMailer.ContactDetailsTemplateIndex].html_content;
                tmpHTML = tmpHTML.Replace("{name}", name);
                tmpHTML = tmpHTML.Replace("{telno}", telno);
                tmpHTML = tmpHTML.Replace("{address}", address);
                tmpHTML = tmpHTML.Replace("{email}", email);
                tmpHTML = tmpHTML.Replace("{website}", website);
                rtn = tmpHTML;
            }

            return rtn;
        }

        // Hide instead of closing so the form can be reused
        private void dlgIxvoRix_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing a modal dialog only hides it, and Hide would leave the owner disabled under
            // Mono.
            if (this.Modal)
                return;
            // A non-modal close is cancelled and the form hidden, so the same instance keeps its
            // loaded tree and state for the next showing.
            e.Cancel = true;
            this.Hide();
        }

        private void txtMailInfo_Leave(object sender, EventArgs e)
        {
            // Leaving the patient name, email or subject boxes rebuilds the preview, but only once
            // the shared template load has completed.
            if (Libraries.pMailer.LoadingCompleted)
                BuildMessage();
        }

        /// <summary>
        /// These delegates carry the Invoke calls that move work from worker threads onto the UI
        /// thread.
        /// </summary>
        private delegate void IntDelegate(int val);
        private delegate void TextDelegate(string text);
        private delegate void VoidDelegate();
        private delegate void TreeNodeDelegate(TreeNode node);
        private delegate void MachinePracticeDetailsDelegate(Libraries.AuthenticationServer.MachinePracticeDetailsWrapper myDetails);

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Called directly, so this request runs on the UI thread and the InvokeRequired checks
            // take their direct path.
            LoadPracticeInfo();
        }

        private void ttxtMailInfo_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void Retry_Click(object sender, EventArgs e)
        {
            // Init does nothing unless GoOffline has reset CanInit.
            this.Init();
        }

        private void btnRegisterEmail_Click(object sender, EventArgs e)
        {
            // Register Email
            string Reg1 = Libraries.StaticMethods.IxvorixWebService.RegisterEmail(UserKey, GlobalCollection.EmailAddress, "1111", "Alex Sample");

            // The registration call runs on the UI thread; the status is then rechecked on a
            // worker thread to update the labels and buttons.
            CheckIxvorixTrackingStatus();
        }

        private void btnRegisterMachine_Click(object sender, EventArgs e)
        {
            // Register Machine

            string Reg2 = Libraries.StaticMethods.IxvorixWebService.RegisterMachine(UserKey, GlobalCollection.EmailAddress, "1111", GlobalCollection.MachineID, Environment.MachineName);

            // The machine is registered under the shared email address and this machine's ID and
            // name, then the status is rechecked.
            CheckIxvorixTrackingStatus();
        }

        private void lblETStatus_DoubleClick(object sender, EventArgs e)
        {
            // Shows the user ID last stored by a successful tracking check.
            MessageBox.Show(Libraries.pMailer.IxvorixUserID);
        }
    }
}
