/*
 * Decides at start-up whether this machine may open the program, and hands over to the next
 * window. The Load handler starts a worker thread that checks components and pending loader
 * updates, then runs RunLicenceCheck. That method finds the email address and the machine number,
 * decrypts the stored serial key with that number, and parses the result as ExpiryDate. An expiry
 * within seven days, or already past, calls RefreshLicence to fetch a newer serial from the web
 * service before the final screen is chosen. Worker threads touch controls only through the
 * *Invoked methods, using Invoke or BeginInvoke. The Pause flag is polled between steps.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

using Libraries.Logging;
using Libraries;
using Reporting;
using VellaRel.Cryptography;
using Spectrum;
using SetupWizard;
using WelcomeScreen;

namespace Licencing
{
    public partial class frmStart : System.Windows.Forms.Form
    {

        /// <summary>
        /// Native entry point. RunLicenceCheck always calls it with the same two strings just
        /// before each GetMachineID call.
        /// </summary>
        [DllImport("MachineID.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern void MID_R(string UserID, string Licence);


        /// <summary>
        /// Returns the machine number computed by the native library. RunLicenceCheck uses it only
        /// when MachineID.dll is present in the working directory.
        /// </summary>
        [DllImport("MachineID.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern string GetMachineID();

        /// <summary>
        /// Only GetSpectrumNumberExists assigns this. While it is false, ShowRegistrationWindow
        /// shows just the Exit button, and UpdateOfflineOptionInvoked reveals the offline button
        /// and menu item.
        /// </summary>
        private bool InternetAvailable = false;
        /// <summary>
        /// Gates every Log.Addline call in this class. It starts false and nothing here assigns it.
        /// </summary>
        private bool LogObject = false;
        /// <summary>
        /// Cleared by the context-menu item. ShowSpectrumWindowInvoked reads it to choose
        /// dlgWelcome (true) or frmSplash (false) as the next window.
        /// </summary>
        private bool UseWelcomeScreen = true;


        /// <summary>
        /// Toggled by the P key on the UI thread. Worker threads poll it in 50 ms sleeps between
        /// steps, so a press holds the check at its next poll until P is pressed again.
        /// </summary>
        private bool Pause = false;

        /// <summary>
        /// Shown as "N/A" until RetrieveDigiPoints gets a reply without "Error". It is saved to
        /// settings and passed to the welcome dialog.
        /// </summary>
        private string DigiPoints = "N/A";
        /// <summary>
        /// Replaced by RetrieveCoverExpiryDate. It keeps "N/A" if the service reply contains
        /// "Error", and its old value if the call throws.
        /// </summary>
        private string CoverExpiryDate = "N/A";
        /// <summary>
        /// Keeps "N/A". RetrieveActiveLicenceName refreshes the licence type through StaticMethods
        /// and does not write this field.
        /// </summary>
        private string ActiveLicenceName = "N/A";

        /// <summary>
        /// Written on the UI thread by ShowConnDialogInvoked. It is read by the worker in
        /// GetSpectrumNumberExists after ConnDialogWait goes false; only Yes leads to a retry.
        /// </summary>
        private DialogResult ConnDialogResult;
        /// <summary>
        /// Result of the offline dialog. ShowOfflineActivation reruns the licence check only when
        /// it is Yes.
        /// </summary>
        private DialogResult OfflineDialogResult;
        /// <summary>
        /// Raised by ShowConnDialog before the dialog opens and cleared when it closes. The worker
        /// spins on it to wait for the user's answer.
        /// </summary>
        private bool ConnDialogWait = false;

        /// <summary>
        /// Whether the service already knows MachineID. frmAccount offers a trial only when it is
        /// false.
        /// </summary>
        private bool SpectrumNumberExists = false;

        /// <summary>
        /// Filled only when the number-generation report is due. It is read afterwards by
        /// SendSNGResults on its own thread, as is HDDSig.
        /// </summary>
        private string CPUID = "";
        private string HDDSig = "";

        /// <summary>
        /// The window that follows this one: frmAccount, dlgWelcome or frmSplash. WaitOnNextWindow
        /// polls it, and RetrieveDigiPoints forwards the points to it once it is a dlgWelcome.
        /// </summary>
        private Form NextWindow = null;
        /// <summary>
        /// The thread that runs the checks; it may still be at work once this window has closed.
        /// </summary>
        public Thread CheckThread = null;


        #region delegates
        /// <summary>
        /// Lets the text setters run on the UI thread through Invoke when called from a worker.
        /// </summary>
        delegate void TextDelegate(string Text);
        /// <summary>
        /// Used with Invoke and BeginInvoke for the parameterless window actions.
        /// </summary>
        delegate void VoidDelegate();
        #endregion


        #region Declarations

        /// <summary>
        /// Sentinel expiry. A decrypted serial that parses to exactly this instant is a once-off
        /// licence. Every expiry comparison checks for it first, and it is then treated as never
        /// expiring.
        /// </summary>
        private DateTime OnceOffDate = new DateTime(624511296000000000);//"01/01/1980";
        /// <summary>
        /// First argument of every auth service call made here.
        /// </summary>
        const string WebServiceKey = "<WEB_SERVICE_KEY>";
        /// <summary>
        /// Kept when SpectrumNumber.GeneratedNumber throws. Whatever value it ends with both keys
        /// the serial decryption and identifies the machine in every service call.
        /// </summary>
        private string MachineID = "1111-1111-1111-1111";
        /// <summary>
        /// Compared with the stored SpectrumNumberGenerationSent setting. The report is sent while
        /// the two differ, and the value is stored after a successful send, so changing it makes
        /// each machine send the report once more.
        /// </summary>
        const string MailSentVersion = "11";

        public bool PerformSqlVersionFix = false;

        /// <summary>
        /// Set to DateTime.MinValue at the start of RunLicenceCheck. A failure in reading,
        /// decrypting or parsing the serial leaves it in the past, and the flow then handles the
        /// licence as expired.
        /// </summary>
        private DateTime ExpiryDate;



        #endregion

        #region Event Registrators and Setters

        /// <summary>
        /// Reads the settings store on every access, so a failed lookup throws from the getter. The
        /// setter ignores null and empty values, saves at once, and shows any save error in a
        /// message box on the calling thread.
        /// </summary>
        private string emailAddress
        {
            get { return (string)Libraries.SpectrumSettings.Settings["-1", "Email"].Data; }
            set
            {
                try
                {
                    if (value != "" && value != null)
                    {
                        Libraries.SpectrumSettings.Settings["-1", "Email"].Data = value;
                        Libraries.SpectrumSettings.Settings["-1", "Email"].Save();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Raw serial key from settings. expiryDate below holds its decrypted text, which
        /// ShowSpectrumWindowInvoked puts into the notification mail.
        /// </summary>
        private string serial;
        private string expiryDate;

        #endregion


        #region Constructor, Dispose and Load
        public frmStart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the whole check onto a separate thread, so the form can paint while the checks
        /// sleep and wait on the service. The thread is kept in CheckThread.
        /// </summary>
        private void frmStart_Load(object sender, EventArgs e)
        {
            Thread MainThread = new Thread(new ThreadStart(this.MainThread));
            CheckThread = MainThread;
            MainThread.Start();
        }

        /// <summary>
        /// Steps run in order: component check, loader update check, an optional start-up delay,
        /// then the licence check. The loader step can end the thread early.
        /// </summary>
        private void MainThread()
        {
            this.SetLabelText("Verifying Components\n(This may take a while)");
            // A true result from CheckComponents is the failure case here.
            if (Reliability.CheckComponents(false))
            {
                if (LogObject) Log.Addline("ComponentCheck Failed");
                MessageBox.Show("Spectrum was unable to launch due to one or more of it's components failing to load." +
                    "\nFor more details, view the log file.\n\nPlease contact support.", "Fatal Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // The close is marshalled to the UI thread. This worker then waits three seconds,
                // mails the current log file and calls CloseApp.
                this.Invoke(new VoidDelegate(this.Close));
                Thread.Sleep(3000);
                MailSender.SendEmailOnceOff("support@vendor.example", "app@vendor.example",
                    "Fatal Component Error", "Log File attached", "Text", Application.StartupPath + "\\Logs\\current.txt");
                StaticMethods.CloseApp("frmStart.MainThread");
            }

            if (LogObject) Log.Addline("Starting RunLoaderCheck");
            // True means the newer loader has been started with the upgrade argument, so this
            // process skips the licence check.
            if (RunLoaderCheck())
                return;

            // Relative path, so it is looked up in the current working directory. When present it
            // adds a two-second pause.
            if (File.Exists("startup.delay"))
            {
                this.SetLabelText("Delay File Found");
                System.Threading.Thread.Sleep(2000);
            }

            if (LogObject) Log.Addline("Starting RunLicenceCheck");
            this.RunLicenceCheck();
        }
        


        //internet
        private void SetmiEmailText(string Text)
        {
            // From a worker thread Invoke blocks until the UI thread has applied the text. On the
            // UI thread the text is set directly. The other setters follow the same pattern.
            if (this.InvokeRequired)
                this.Invoke(new TextDelegate(this.SetmiEmailTextInvoked), new object[] { Text });
            else
                miEmailAddress.Text = Text;
        }

        private void SetmiEmailTextInvoked(string Text)
        {
            miEmailAddress.Text = Text;
        }

        private void SetmiSpectrumNumberText(string Text)
        {
            if (this.InvokeRequired)
                this.Invoke(new TextDelegate(this.SetmiSpectrumNumberTextInvoked), new object[] { Text });
            else
                miSpectrumNumber.Text = Text;
        }

        private void SetmiSpectrumNumberTextInvoked(string Text)
        {
            miSpectrumNumber.Text = Text;
        }

        /// <summary>
        /// Single status line. Every step of the check reports progress through it, from either
        /// thread.
        /// </summary>
        private void SetLabelText(string Text)
        {
            if (this.InvokeRequired)
                this.Invoke(new TextDelegate(this.SetLabelTextInvoked), new object[] { Text });
            else
                lblMessage.Text = Text;
        }

        private void SetLabelTextInvoked(string Text)
        {
            lblMessage.Text = Text;
        }

        /// <summary>
        /// Asks the service for the points balance with a four-second timeout, then restores the
        /// earlier timeout. A reply containing "Error" becomes "N/A", and an exception leaves the
        /// previous value. The result is saved to settings either way. Because this runs on the
        /// async thread, the welcome dialog may already exist, so the value is pushed into it as
        /// well.
        /// </summary>
        private void RetrieveDigiPoints()
        {
            int oldtimer = StaticMethods.AuthService.Timeout;
            try
            {
                StaticMethods.AuthService.Timeout = 4000;
                DigiPoints = StaticMethods.AuthService.GetTransitionsPoints(WebServiceKey, MachineID);
                if (DigiPoints.IndexOf("Error") != -1)
                    DigiPoints = "N/A";

                if (NextWindow is dlgWelcome)
                {
                    ((dlgWelcome)NextWindow).DigiPoints = DigiPoints;
                }
            }
            catch { }
            // Runs after a swallowed exception too, so settings then receive whatever DigiPoints
            // held before the call.
            SpectrumSettings.Settings["-1", "DigiPoints"].Data = DigiPoints;
            SpectrumSettings.Settings["-1", "DigiPoints"].Save();
            StaticMethods.AuthService.Timeout = oldtimer;
        }

        /// <summary>
        /// Only delegates to StaticMethods.RefreshLicenseType. RefreshLicence later reads
        /// StaticMethods.LicenseType when saving a new serial.
        /// </summary>
        private void RetrieveActiveLicenceName()
        {
            StaticMethods.RefreshLicenseType();
        }

        /// <summary>
        /// Same shape as RetrieveDigiPoints. It uses a four-second timeout, maps replies containing
        /// "Error" to "N/A", and always saves and restores the timeout.
        /// </summary>
        private void RetrieveCoverExpiryDate()
        {
            int oldtimer = StaticMethods.AuthService.Timeout;
            try
            {
                StaticMethods.AuthService.Timeout = 4000;
                CoverExpiryDate = StaticMethods.AuthService.GetCoverExpiryDate(WebServiceKey, MachineID);
                if (CoverExpiryDate.IndexOf("Error") != -1)
                    CoverExpiryDate = "N/A";
            }
            catch { }
            SpectrumSettings.Settings["-1", "CoverExpiryDate"].Data = CoverExpiryDate;
            SpectrumSettings.Settings["-1", "CoverExpiryDate"].Save();
            StaticMethods.AuthService.Timeout = oldtimer;
        }


        /// <summary>
        /// Worker-thread body, also rerun on a new thread after a successful offline activation.
        /// Each step inside the large try is optional: an exception is logged and control drops to
        /// the expiry decision with whatever ExpiryDate holds. That decision may call
        /// RefreshLicence, and it ends by picking the next screen.
        /// </summary>
        private void RunLicenceCheck()
        {
            if (LogObject) Log.Addline("Reg check form loaded");

            if (LogObject) Log.Addline("Loading DBPath Settings");
            
            this.SetLabelText("Checking Spectrum Licence");
            Thread.Sleep(100);

            // With MinValue, any failure before parsing falls into the "expired" branch below.
            // That branch calls RefreshLicence and, if nothing better is found, registration.
            ExpiryDate = DateTime.MinValue;

            try
            {
                while (Pause) Thread.Sleep(50);
                //Read in Email from settings
                try
                {
                    // Assigns the property to itself. A failed read lands in the catch, which
                    // falls back to the registry value and stores it when it is non-empty.
                    this.emailAddress = (string)Libraries.SpectrumSettings.Settings["-1", "Email"].Data;
                }
                catch
                {
                    //try reading from registry
                    this.emailAddress = Libraries.RegistryAccess.GetValue("Email");

                    if (this.emailAddress != null && this.emailAddress != "")
                    {
                        Libraries.SpectrumSettings.Settings["-1", "Email"].Data = emailAddress;
                        Libraries.SpectrumSettings.Settings["-1", "Email"].Save();
                    }
                }

                if (LogObject) Log.Addline("Email: " + this.emailAddress);
                
                this.SetmiEmailText("Email Address: " + this.emailAddress);

                //now get spectrum number

                this.SetLabelText("Calculating MachineID");

                try
                {
                    // If generation throws, MachineID keeps its earlier value: the field default
                    // on first use, or the previous result on a rerun.
                    MachineID = SpectrumNumber.GeneratedNumber;
                }
                catch (Exception ex)
                {
                    if (LogObject) Log.Addline("Calculating MachineID Err:\n" + ex.ToString());
                }


                while (Pause) Thread.Sleep(50);

                if (LogObject) Log.Addline("Calculating Machine ID");

                // Runs only while MachineID.dll sits in the working directory. __OldMachineID
                // keeps the generated number, which the mail labels as the new ID. MachineID
                // becomes the native library's number, labelled old. If both numbers carry the
                // same licence, the DLL is renamed so later starts skip this block.
                if (File.Exists("MachineID.dll"))
                {
                    try
                    {
                        string __OldMachineID = MachineID;
                        bool SendEmail = false;
                        try
                        {
                            MID_R("VellaRel", "<MACHINE_ID_LICENCE>");
                            MachineID = GetMachineID();

                            string mailResult = "";
                            // Serial registered under the generated number. If it will not decrypt
                            // with that number, the catch forces the report. It also registers the
                            // machine under that number when the service does not know it yet.
                            string mailActiveExpiry = StaticMethods.AuthService.GetSerialKey(WebServiceKey, __OldMachineID);
                            string mailDecryptedActiveExpiry = "";
                            try
                            {
                                mailDecryptedActiveExpiry = Cryptography.Decrypt(mailActiveExpiry, __OldMachineID);
                            }
                            catch
                            {
                                SendEmail = true;
                                mailResult += "\nError while calculating expiry for new MachineID, ";
                                if (StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, __OldMachineID))
                                {
                                    mailResult += "Machine already found. Please investigate";
                                }
                                else
                                {
                                    mailResult += "Machine Not Found, registering:";
                                    string res = StaticMethods.AuthService.CreateMachine(WebServiceKey, this.emailAddress, __OldMachineID, Environment.MachineName, Application.ProductVersion);

                                    mailResult += "\nResult:" + res;
                                    if (StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, __OldMachineID))
                                        mailResult += "\n\nPlease update licences to match.";
                                }
                            }
                            mailResult += "\nNew Machine ID : " + __OldMachineID + ", Active Licence Expiry:  " + mailDecryptedActiveExpiry;

                            // Serial under the native number. When decryption fails, oldExpiry
                            // stays "-".
                            string serialKey = StaticMethods.AuthService.GetSerialKey(WebServiceKey, MachineID);
                            string oldExpiry = "-";
                            try
                            {
                                oldExpiry = Cryptography.Decrypt(serialKey, MachineID);
                            }
                            catch
                            {
                            }
                            mailResult += "\nOld Machine ID : " + MachineID + ", Active Licence Expiry:  " + oldExpiry;

                            this.SetLabelText("Looking if MachineID can be converted");

                            //if licences same, change machine id
                            try
                            {
                                // The two defaults differ ("" and "-"), so two failed decryptions
                                // never match. Example: if both serials decrypt to the same expiry
                                // text, the DLL is renamed to MachineID.dll_old, File.Exists fails
                                // on the next start, and only the generated number is used.
                                if (mailDecryptedActiveExpiry == oldExpiry)
                                {
                                    SendEmail = true;
                                    mailResult += "\n\nConverting MachineID";
                                    this.SetLabelText("Converting MachineID");

                                    mailResult += "\nNew Machine ID licence is ready, renaming machineid.dll to machineid.dll_old";
                                    //Rename MachineID.dll
                                    if (File.Exists("MachineID.dll_old"))
                                        File.Delete("MachineID.dll_old");
                                    // Any earlier _old copy is deleted first, because File.Move
                                    // throws when the destination exists.
                                    File.Move("MachineID.dll", "MachineID.dll_old");

                                    mailResult += "\nPlease Delete " + MachineID + " from the backend";
                                }
                                else
                                {
                                    mailResult += "\n\nNew MachineID not ready yet";
                                    this.SetLabelText("New MachineID not ready yet");
                                }
                            }
                            catch (Exception exrenam)
                            {
                                this.SetLabelText("Error while converting MachineID");
                                MessageBox.Show(exrenam.ToString());
                                mailResult += "\nError while renaming machineid.dll:\n" + exrenam.ToString();
                            }

                            // Any stored value other than "Yes2" forces the report, even when the
                            // steps above did not.
                            if ((string)Libraries.SpectrumSettings.Settings["-1", "OldMachineIDMailSent"].Data != "Yes2")
                            {
                                SendEmail = true;
                            }

                            mailResult += "\n\nEmail: " + this.emailAddress;
                            if (SendEmail)
                            {
                                // Sent on a separate thread. The setting is marked as sent
                                // straight away, without waiting for the send result.
                                MailSender.SendEmailOnceOffThreaded("userreply@vendor.example", "licencing@vendor.example",
                                    "Spectrum Machine ID Change Needed", mailResult, "Text", "");
                                Libraries.SpectrumSettings.Settings["-1", "OldMachineIDMailSent"].Data = "Yes2";
                                Libraries.SpectrumSettings.Settings["-1", "OldMachineIDMailSent"].SaveAsUser("-1");
                            }
                        }
                        catch (Exception MID_Try)
                        {
                            if (LogObject) Log.Addline(MID_Try.ToString());
                        }
                        // When these calls succeed, MachineID holds the native library's number
                        // for the rest of this start, whether or not the rename above happened.
                        try
                        {
                            MID_R("VellaRel", "<MACHINE_ID_LICENCE>");
                            MachineID = GetMachineID();
                            this.SetLabelText("Old MachineID Method was used.");
                            Thread.Sleep(1000);
                        }
                        catch (Exception exb)
                        {
                            if (LogObject) Log.Addline("MID_R Err:\n" + exb.ToString());
                        }

                    }
                    catch (Exception ex)
                    {
                        if (LogObject) Log.Addline(ex.ToString());
                    }
                }


                if (LogObject) Log.Addline("MachineID: " + MachineID);

                this.SetLabelText("MachineID is " + MachineID);

                // The logo's context menu shows the number that is finally used.
                this.SetmiSpectrumNumberText("Spectrum Number: " + MachineID);


                // Asks the service only when no address was found locally. A connection failure
                // just updates the status text, and the check carries on.
                if (this.emailAddress == "" || this.emailAddress == null)
                {
                    this.SetLabelText("Email Address not found, attempting to retrieve from online database...");
                    try
                    {
                        if (StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, MachineID))
                        {
                            this.SetLabelText("Machine already registered, retreiving details...");
                            this.emailAddress = StaticMethods.AuthService.GetAccountEmailFromSpectrumNumber(WebServiceKey, MachineID);
                        }
                        else
                            this.SetLabelText("Machine not registered.");

                    }
                    catch
                    {
                        this.SetLabelText("Error Occured while connecting.");
                    }

                }

                while (Pause) Thread.Sleep(50);

                Thread.Sleep(100);


                while (Pause) Thread.Sleep(50);
                // A value different from MailSentVersion starts the report thread. The CPU and
                // disk values are read here, before that thread starts, so it only reads the
                // fields.
                string curSpecNumGenSent = (string)Libraries.SpectrumSettings.Settings["-1", "SpectrumNumberGenerationSent"].Data;
                if (curSpecNumGenSent != MailSentVersion)
                {

                    if (LogObject) Log.Addline("Starting NumGen thread");

                    //send SpectrumNumberGeneration Mail once off
                    try
                    {
                        CPUID = SpectrumNumber.CPUID;
                        HDDSig = SpectrumNumber.HDDSignature;
                    }
                    catch (Exception intLum)
                    {
                        if (LogObject) Log.Addline("Num Gen Prep Err:\n" + intLum.ToString());
                    }

                    Thread NumGenThread = new Thread(new ThreadStart(this.SendSNGResults));

                    NumGenThread.Start();
                }
                

                while (Pause) Thread.Sleep(50);
                //retrieve async values

                Thread asyncRetrieve = new Thread(new ThreadStart(this.RetrieveAsyncData));
                // Points, licence type and cover expiry are fetched on their own thread while this
                // one carries on. Nothing waits for it, so later screens may get the values after
                // they are built.
                asyncRetrieve.Start();

                this.SetLabelText("Calculating Expiry");
                Thread.Sleep(100);

                while (Pause) Thread.Sleep(50);

                // The stored serial decrypts, keyed by MachineID, to a date string. If the serial
                // is missing or the number has changed, this throws and control reaches the catch
                // with ExpiryDate still at its minimum.
                this.serial = (string)Libraries.SpectrumSettings.Settings["-1", "SerialKey"].Data;

                this.expiryDate = Cryptography.Decrypt(this.serial, MachineID);

                while (Pause) Thread.Sleep(50);

                // DateTime.Parse reads the text using the current culture's date format.
                this.ExpiryDate = DateTime.Parse(this.expiryDate);

                // The once-off case is an exact match with the sentinel, not a range.
                if (this.ExpiryDate == OnceOffDate)
                    this.SetLabelText("Licence is Once Off Licence");
                else
                    this.SetLabelText("ExpiryDate is " + this.ExpiryDate);

                Thread.Sleep(500);

            }
            catch (Exception ex)
            {
                if (LogObject) Log.Addline(ex.ToString());
            }
            
            if (LogObject) Log.Addline("frmStart Before Pause : " + Pause);
            while (Pause) Thread.Sleep(50);

            if (LogObject) Log.Addline("Expiry date calc");
            // Example: an expiry 3 days ahead, one already past, or the MinValue left by a failure
            // is at most seven days from now, so RefreshLicence asks the service for a newer
            // serial. A once-off licence skips this.
            if (ExpiryDate != OnceOffDate)
                if (this.ExpiryDate <= DateTime.Now.AddDays(7))
                {
                    if (ExpiryDate >= DateTime.Now)
                        this.SetLabelText("Your licence is expiring soon, Checking for Available Licences...");
                    else
                        this.SetLabelText("Your licence has expired, Checking for Available Licences...");
                    Thread.Sleep(100);
                    this.RefreshLicence();
                }
            if (LogObject) Log.Addline("expiry date: " + ExpiryDate);

            // Decided with ExpiryDate as updated by any refresh. Example: 10 days left opens the
            // program; 5 days left shows the Launch and Extend buttons; an expiry yesterday goes
            // to registration. A once-off licence always opens the program.
            if (ExpiryDate == OnceOffDate)
                ShowSpectrumWindow();
            else if (this.ExpiryDate >= DateTime.Now && this.ExpiryDate <= DateTime.Now.AddDays(7))
            {
                ShowOptions();
            }
            else if (this.ExpiryDate >= DateTime.Now)
                ShowSpectrumWindow();
            else
            {
                ShowRegistrationWindow();
            }
        }

        /// <summary>
        /// Runs the three lookups one after another on the async thread. The two that change the
        /// shared service timeout put it back afterwards.
        /// </summary>
        private void RetrieveAsyncData()
        {
            RetrieveDigiPoints();
            RetrieveActiveLicenceName();
            RetrieveCoverExpiryDate();
        }

        /// <summary>
        /// With a connection, hands over to frmAccount, primed with the number, email and trial
        /// availability. It hides this form, queues the dialog and then waits in WaitOnNextWindow,
        /// which calls CloseApp. Without a connection, only the Exit button is revealed.
        /// </summary>
        private void ShowRegistrationWindow()
        {
            //Show Registration Screen
            if (InternetAvailable)
            {
                try
                {
                    NextWindow = new frmAccount();
                    ((frmAccount)NextWindow).MachineID = MachineID;
                    ((frmAccount)NextWindow).EmailAddress = emailAddress;
                    ((frmAccount)NextWindow).TrialAvailable = !SpectrumNumberExists;

                    HideWindow();
                    ShowNextWindow();
                    WaitOnNextWindow();

                }
                catch (Exception ex)
                {
                    // Any failure while building or showing the account window shows the exception
                    // and exits the application.
                    MessageBox.Show(ex.ToString());
                    Application.Exit();
                }
            }
            else
            {
                ShowExitButton();
            }
        }

        /// <summary>
        /// Marshalled like the text setters. The only caller is the offline branch of
        /// ShowRegistrationWindow.
        /// </summary>
        private void ShowExitButton()
        {
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(this.ShowExitButtonInvoked));
            else
                ShowExitButtonInvoked();
        }

        private void ShowExitButtonInvoked()
        {
            this.btnExit.Visible = true;
        }

        private void ShowOptions()
        {
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(this.ShowOptionsInvoked));
            else
                ShowOptionsInvoked();
        }

        /// <summary>
        /// TimeSpan.Days truncates, so an expiry 2.9 days away reads "2 days". The Launch and
        /// Extend buttons appear together as the two choices.
        /// </summary>
        private void ShowOptionsInvoked()
        {
            this.lblMessage.Text = "Your Spectrum license is expiring in " + (ExpiryDate - DateTime.Now).Days +
                " days. How do you wish to proceed?";
            this.btnContinue.Visible = true;
            this.btnAccount.Visible = true;
        }

        /// <summary>
        /// From the worker, Invoke blocks until the UI thread has finished
        /// ShowSpectrumWindowInvoked, including its whole wait on the next window. An exception
        /// there ends the application through CloseApp.
        /// </summary>
        private void ShowSpectrumWindow()
        {
            if (LogObject) Log.Addline("Show Spectrum Window");
            if (this.InvokeRequired)
            {
                if (LogObject) Log.Addline("invoking ShowSpectrumWindow");
                try
                {
                    
                    this.Invoke(new VoidDelegate(this.ShowSpectrumWindowInvoked));
                }
                catch (Exception ex)
                {
                    if (LogObject) Log.Addline("ShowSpectrumWindow ERROR: " + ex.ToString());
                    StaticMethods.CloseApp("ShowSpectrumWindow ERROR");
                }
            }
            else
            {
                if (LogObject) Log.Addline("opening ShowSpectrumWindow");
                ShowSpectrumWindowInvoked();
            }
        }
        /// <summary>
        /// On the UI thread: mails an expiry notice on certain days, marks the setup wizard as done
        /// for older database versions, and runs the wizard when it is still due. It then builds
        /// the welcome or splash window and waits on it.
        /// </summary>
        private void ShowSpectrumWindowInvoked()
        {
            if (LogObject) Log.Addline("ShowSpectrumWindowinvoked");

#region emailer
            try
            {
                // Example: 14, 10 or 5 whole days left match, and so does anything below 2. That
                // includes expired licences and the once-off sentinel, whose count is large and
                // negative. The once-off case is excluded again just before sending.
                int daystoexpire = (this.ExpiryDate - DateTime.Now).Days;

                if ((daystoexpire == 14) || (daystoexpire == 10) || (daystoexpire == 5) || (daystoexpire < 2))
                {
                    //send mail
                    string mailBody = "MachineID: " + MachineID;
                    mailBody += "\n\nUser Logged On: " + Environment.UserName;
                    mailBody += "\n\nEmail: " + this.emailAddress;
                    mailBody += "\n\nExpiry Date: " + this.expiryDate;

                    MailSender mailer = new MailSender();
                    if (ExpiryDate != OnceOffDate)
                        mailer.SendEmailThreaded("Support@vendor.example", "notifier@vendor.example", "Spectrum notification license about to expire in " + daystoexpire + " days",
                            mailBody, "Text", "");
                }
            }
            catch
            {
            }
#endregion
            if (LogObject) Log.Addline("after daystoexpire");

#region wizard running
            try
            {
                // A stored version "a.b.c" with a equal to 4, b below 1 and c below 44 (for
                // example "4.0.12") marks the wizard as already run. A parse or database error
                // leaves the setting unchanged.
                string oldVersion = (string)DatabaseObject.GetValue("SELECT Version FROM Version");
                if (oldVersion != null && oldVersion.Split('.').Length > 2)
                {
                    if (int.Parse(oldVersion.Split('.')[0]) == 4 && int.Parse(oldVersion.Split('.')[1]) < 1 &&
                        int.Parse(oldVersion.Split('.')[2]) < 44)
                    {
                        SpectrumSettings.Settings["-1", "WizardRun"].Data = "Yes";
                        SpectrumSettings.Settings["-1", "WizardRun"].SaveAsUser("-1");
                    }
                }
            }
            catch
            {
            }

            // Any value other than "Yes" runs the wizard, except when the start-up path contains
            // the development folder tested below.
            string runwizard = (string)SpectrumSettings.Settings["-1", "WizardRun"].Data;
#endregion

            if (LogObject) Log.Addline("runwizard check");

            try
            {
                // Hidden and removed from the taskbar before the wizard and the next window, so
                // only they are on screen.
                this.Visible = false;
                this.Hide();
                this.ShowInTaskbar = false;
                if (Application.StartupPath.IndexOf("VellaRel\\Working Copy\\Spectrum") == -1)
                {
                    //dont do it if im developing
                    if (runwizard != "Yes")
                    {
                        if (LogObject) Log.Addline("running wizard");
                        dlgSetupWizard wizard = new dlgSetupWizard();
                        wizard.ShowDialog();
                    }
                }
                if (LogObject) Log.Addline("after wizard");


                // The welcome dialog gets the whole days left, or "Never" for a once-off licence,
                // and the current points. Its account request is routed to
                // frmStart_ShowAccountScreenRequested.
                if (UseWelcomeScreen)
                {
                    if (LogObject) Log.Addline("welcome screen init");
                    NextWindow = new dlgWelcome();
                    ((dlgWelcome)NextWindow).ShowAccountScreenRequested +=
                        new dlgWelcome.VoidDelegate(frmStart_ShowAccountScreenRequested);
                    if (ExpiryDate != OnceOffDate)
                        ((dlgWelcome)NextWindow).DaysLeft = (ExpiryDate - DateTime.Now).Days + " Days";
                    else
                        ((dlgWelcome)NextWindow).DaysLeft = "Never";

                    ((dlgWelcome)NextWindow).DigiPoints = DigiPoints;
                }
                else
                    NextWindow = new frmSplash();

                // This already runs on the UI thread, so the dialog queued by BeginInvoke opens
                // only when WaitOnNextWindow pumps messages with DoEvents.
                ShowNextWindow();
                WaitOnNextWindow();
                
            }
            catch (Exception ex)
            {
                // Two exception texts that point to a missing SQL Server Compact library trigger a
                // reinstall instead of an exit. They are matched as substrings of the full
                // exception text.
                if(ex.ToString().IndexOf("Unable to load DLL 'sqlceme35.dll") != -1)
                {
                    Libraries.StaticMethods.ReinstallSql();
                }
                else if(ex.ToString().IndexOf("Could not load file or assembly 'System.Data.SqlServerCe") != -1)
                {
                    Libraries.StaticMethods.ReinstallSql();
                }
                else
                {
                    MessageBox.Show(ex.ToString());
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Opens the account window modally and on top from inside the welcome dialog, with the
        /// same number, email and trial flag as registration. Any exception is swallowed, so the
        /// welcome dialog stays open.
        /// </summary>
        void frmStart_ShowAccountScreenRequested()
        {
            try
            {
                frmAccount rego = new frmAccount();
                rego.MachineID = MachineID;
                rego.EmailAddress = emailAddress;
                rego.InsideSpectrum = true;
                rego.TrialAvailable = !SpectrumNumberExists;
                rego.TopMost = true;
                rego.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Polls every 50 ms until the next window is neither enabled nor modal. It then disables
        /// this form and calls CloseApp, so every hand-over ends the run through this method.
        /// </summary>
        private void WaitOnNextWindow()
        {
            this.Hide();
            // Under Mono a message box disables the other forms while it is up: the next window
            // has ended once it is disabled and no longer shown modally.
            while (NextWindow.Enabled || NextWindow.Modal)
            {
                // On this form's thread, which shows the next window, it and those built with it (under
                // Mono the main window takes its handle as it is built) take their messages here. No
                // other thread pumps: under Mono it takes the events that a text box's scrolling waits on.
                if (!this.InvokeRequired) Application.DoEvents();
                Thread.Sleep(50);
            }
            this.Enabled = false;

            StaticMethods.CloseApp("frmStart.WaitOnNextWindow");
        }

        private void ShowNextWindow()
        {
            // Shown on this form's thread, as HideWindow hides it.
            this.BeginInvoke(new VoidDelegate(this.ShowNextWindowInvoked));
        }

        [STAThread]
        private void ShowNextWindowInvoked()
        {
            // ShowDialog blocks inside the queued call until the next window closes. While it is
            // open, the window reports Modal, which keeps the wait loop going.
            NextWindow.ShowDialog();
        }

        /// <summary>
        /// Hides the form and removes it from the taskbar, marshalled to the UI thread when needed.
        /// </summary>
        private void HideWindow()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidDelegate(this.HideWindowInvoked));
            }
            else
                HideWindowInvoked();
        }

        private void HideWindowInvoked()
        {
            this.Hide();
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Two stages, returning true only when a new loader process was started. In the first
        /// stage, an update file in Updates whose file version beats "Spectrum Loader.exe" replaces
        /// "Spectrum Loader.new.exe", and the replaced file is kept with ".old". In the second
        /// stage, if the .new loader's hash differs from the running loader's, the .new loader is
        /// started and the caller stops.
        /// </summary>
        private bool RunLoaderCheck()
        {
            #region update bits
            if (LogObject) Log.Addline("CheckLoaderUpdate");
            //Run this the first time, loader may be updated:
            if (File.Exists(Application.StartupPath + "\\Updates\\Spectrum Loader.new.exe.update"))
            {
                //Check if its actually newer:
                if (LogObject) Log.Addline("First update check");

                //File version info:
                FileVersionInfo existingVersion = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.exe");
                FileVersionInfo newVersion = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Updates\\Spectrum Loader.new.exe.update");

                bool upgradeNeeded = false;
                if (newVersion.FileMajorPart > existingVersion.FileMajorPart)
                    upgradeNeeded = true;
                else if (newVersion.FileMajorPart == existingVersion.FileMajorPart)
                {
                    if (newVersion.FileMinorPart > existingVersion.FileMinorPart)
                        upgradeNeeded = true;
                    else if (newVersion.FileMinorPart == existingVersion.FileMinorPart)
                    {
                        if (newVersion.FileBuildPart > existingVersion.FileBuildPart)
                            upgradeNeeded = true;
                    }
                }

                if (upgradeNeeded)
                {
                    if (LogObject) Log.Addline("First check: Loader needs update");
                    // The file replaced is the .new loader. Any earlier ".old" is removed first,
                    // because File.Move throws when the target exists.
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.new.exe");
                    if (File.Exists(info.FileName + ".old"))
                        File.Delete(info.FileName + ".old");
                    if (LogObject) Log.Addline("before move");
                    File.Move(info.FileName, info.FileName + ".old");
                    File.Copy(newVersion.FileName, info.FileName);
                    if (LogObject) Log.Addline("after move");
                }
            }

            //Check loader update occurs when loader new exists:
            if(File.Exists("Spectrum Loader.new.exe"))
            {
                if (LogObject) Log.Addline("CheckLoaderUpdate Getting Hashes");
#region Create new Spectrum Loader.exe if there is a newer one
                // Any hash difference starts the new loader, not only a newer version. The
                // existence test above uses the working directory, while these paths use the
                // start-up folder.
                string curFileHash = StaticMethods.GetFileHash(Application.StartupPath + "\\Spectrum Loader.new.exe");
                string aspFileHash = StaticMethods.GetFileHash(Application.StartupPath + "\\Spectrum Loader.exe");
                if (LogObject) Log.Addline("Hashes calculated");

                if (curFileHash != aspFileHash)
                {
                    if (LogObject) Log.Addline("Update Needed");
                    Process p = Process.GetCurrentProcess();
                    // The argument has the form UpgradeProcess=<id>, carrying this process's id.
                    Process.Start(Application.StartupPath + "\\Spectrum Loader.new.exe", "UpgradeProcess=" + p.Id.ToString());
                    if (LogObject) Log.Addline("restarted with upgrade process parameter");
                    return true;
                }
#endregion
            }
            #endregion
            return false;
        }

        /// <summary>
        /// Returns the file's MD5 as 32 upper-case hex characters, two per byte via "X2". Example:
        /// a digest whose first byte is 0x0A starts with "0A". A missing file or a read error gives
        /// an empty string.
        /// </summary>
        public static string GetFileHash(string FilePath)
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    byte[] assemblyBytes = File.ReadAllBytes(FilePath);
                    MD5 checkSumAlg = MD5.Create();
                    byte[] md5Bytes = checkSumAlg.ComputeHash(assemblyBytes);
                    StringBuilder strbldr = new StringBuilder();
                    for (int i = 0; i < md5Bytes.Length; i++)
                        try
                        {
                            strbldr.Append(md5Bytes[i].ToString("X2"));
                        }
                        catch { }
                    assemblyBytes = null;
                    System.GC.Collect();
                    return strbldr.ToString();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Runs on its own thread. It builds a plain-text report of the machine number, its CPU and
        /// disk inputs, the user, the operating system and component versions. The report is marked
        /// as sent only when SendEmail returns true, so a failed send is tried again on the next
        /// start.
        /// </summary>
        private void SendSNGResults()
        {
            if (LogObject) Log.Addline("Starting NumGen details");
            string __SendMessage = "Spectrum Number Generation Test Results " + MailSentVersion + ":\n-------------------------------------------------------\n\n";
            __SendMessage += "Spectrum Number: " + MachineID + "\n";
            __SendMessage += "Spectrum Number cpuid: " + CPUID + "\n";
            __SendMessage += "Spectrum Number hdd: " + HDDSig + "\n";
            __SendMessage += "Email: " + this.emailAddress + "\n";
            __SendMessage += "PC Name: " + Environment.MachineName + "\n";
            __SendMessage += "OS User: " + Environment.UserName + "\n";
            __SendMessage += "OS Name: " + OSInfo.Name + "\n";
            __SendMessage += "OS Edition: " + OSInfo.Edition + "\n";
            __SendMessage += "OS Version: " + OSInfo.Version + "\n";
            __SendMessage += "OS Architecture: " + OSInfo.OSArchitecture + "\n";
            __SendMessage += "OS Service Pack: " + OSInfo.ServicePack + "\n";
            __SendMessage += "Mail Version: " + MailSentVersion;


            __SendMessage += "\n\n-------------------------------------------------------------\n";
            __SendMessage += "Version Info:\n\n" + VersionDetails() + "";

            if (LogObject) Log.Addline("NumGen Made, sending:\n\n" + __SendMessage);
            MailSender __Mailer = new MailSender();
            if (__Mailer.SendEmail("userreply@vendor.example", "reporting@vendor.example", "SpecNumGenTest",
                __SendMessage, "TEXT", ""))
            {
                if (LogObject) Log.Addline("NumGen sent");
                Libraries.SpectrumSettings.Settings["-1", "SpectrumNumberGenerationSent"].Data = MailSentVersion;
                Libraries.SpectrumSettings.Settings["-1", "SpectrumNumberGenerationSent"].Save();
                if (LogObject) Log.Addline("NumGen sent updated");
            }
        }

        /// <summary>
        /// One line per component, holding OriginalFilename and FileVersion, with tabs for
        /// alignment. Spectrum.exe, Spectrum.dll and Libraries.dll are optional. The remaining
        /// files are read without a check, and GetVersionInfo throws FileNotFoundException when one
        /// is missing.
        /// </summary>
        private string VersionDetails()
        {
            string VersionInfoStr = "";
            if (File.Exists(Application.StartupPath + "\\Spectrum.exe"))
            {
                FileVersionInfo SpecVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum.exe");
                VersionInfoStr += SpecVerInfo.OriginalFilename + ": \t\t\t" + SpecVerInfo.FileVersion + "\n";
            }
            
            if (File.Exists(Application.StartupPath + "\\Spectrum.dll"))
            {
                FileVersionInfo SpecDLLVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum.dll");
                VersionInfoStr += SpecDLLVerInfo.OriginalFilename + ": \t\t\t" + SpecDLLVerInfo.FileVersion + "\n";
            }

            if (File.Exists(Application.StartupPath + "\\Libraries.dll"))
            {
                FileVersionInfo LibVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Libraries.dll");
                VersionInfoStr += LibVerInfo.OriginalFilename + ": \t\t\t" + LibVerInfo.FileVersion + "\n";
            }

            FileVersionInfo LoaderVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.exe");
            VersionInfoStr += LoaderVerInfo.OriginalFilename + ": \t\t" + LoaderVerInfo.FileVersion + "\n";

            FileVersionInfo LicencingVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Licencing.dll");
            VersionInfoStr += LicencingVerInfo.OriginalFilename + ": \t" + LicencingVerInfo.FileVersion + "\n";

            FileVersionInfo ImagesVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Images.dll");
            VersionInfoStr += ImagesVerInfo.OriginalFilename + ": \t\t\t" + ImagesVerInfo.FileVersion + "\n";
            
            FileVersionInfo DataReaderVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\DataReader.dll");
            VersionInfoStr += DataReaderVerInfo.OriginalFilename + ": \t\t\t"  + DataReaderVerInfo.FileVersion + "\n";

            FileVersionInfo DBUpgraderVerInfo = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\DataBaseUpgrader.dll");
            VersionInfoStr += DBUpgraderVerInfo.OriginalFilename + ": \t\t" + DBUpgraderVerInfo.FileVersion + "\n";

            return VersionInfoStr;
        }

        /// <summary>
        /// Stores the refreshed serial and licence type, so the next start decrypts the new serial.
        /// A failed save is ignored, and the old values stay.
        /// </summary>
        private void UpdateSerial(String Serial, string LicenceType)
        {
            try
            {
                Libraries.SpectrumSettings.Settings["-1", "SerialKey"].Data = Serial;
                Libraries.SpectrumSettings.Settings["-1", "SerialKey"].Save();
                Libraries.SpectrumSettings.Settings["-1", "LicenceType"].Data = LicenceType;
                Libraries.SpectrumSettings.Settings["-1", "LicenceType"].Save();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// P toggles Pause. The logo is disabled while paused, which gives a visible sign and also
        /// blocks its context menu.
        /// </summary>
        private void frmStart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.P)
            {
                Pause = !Pause;
                this.pbpLogo.Enabled = !Pause;
            }
        }

        /// <summary>
        /// Tries the service directly, then with StaticMethods.UseProxy set, then asks the user
        /// through the connection dialog. A Yes repeats the whole sequence recursively, with
        /// UseProxy still on. Any other answer marks the machine offline, reveals the offline
        /// controls and throws; RefreshLicence turns that into status text.
        /// </summary>
        private void GetSpectrumNumberExists()
        {
            try
            {
                SpectrumNumberExists = StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, MachineID);

                InternetAvailable = true;
            }
            catch
            {
                //try by setting via proxy
                try
                {
                    StaticMethods.UseProxy = true;
                    SpectrumNumberExists = StaticMethods.AuthService.SpectrumNumberExists(WebServiceKey, MachineID);
                    InternetAvailable = true;
                }
                catch
                {
                    //otherwise do connection dialog
                    this.ShowConnDialog();
                    // From a worker thread, Invoke has already waited for the dialog to close, so
                    // this loop normally ends at once.
                    while (ConnDialogWait)
                    {
                        System.Threading.Thread.Sleep(50);
                    }

                    if (ConnDialogResult == System.Windows.Forms.DialogResult.Yes)
                        GetSpectrumNumberExists();
                    else
                    {
                        InternetAvailable = false;
                        UpdateOfflineOption();
                        throw new Exception("Internet Connection unavailable.\nEnsure you are connected to the internet and your firewall is not blocking Spectrum.");
                    }
                }
            }
        }

        /// <summary>
        /// Marshalled to the UI thread. It shows the offline button and menu item exactly when
        /// InternetAvailable is false.
        /// </summary>
        private void UpdateOfflineOption()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidDelegate(UpdateOfflineOptionInvoked));
            }
            else
                this.UpdateOfflineOptionInvoked();
        }
        
        private void UpdateOfflineOptionInvoked()
        {
            miOffline.Visible = !InternetAvailable;
            btnOffline.Visible = !InternetAvailable;
        }

        /// <summary>
        /// The flag is raised before the dialog is marshalled, so the caller's wait loop never sees
        /// an earlier false.
        /// </summary>
        private void ShowConnDialog()
        {
            ConnDialogWait = true;
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(this.ShowConnDialogInvoked));
            else
                ShowConnDialogInvoked();
        }

        /// <summary>
        /// Hides this form while the modal dialog is open, records the answer for the worker, then
        /// clears the wait flag and shows the form again.
        /// </summary>
        private void ShowConnDialogInvoked()
        {
            this.Visible = false;
            dlgConnectionProblem ConnDialog = new dlgConnectionProblem();
            ConnDialogResult = ConnDialog.ShowDialog();
            ConnDialogWait = false;
            this.Visible = true;
        }
        private void ShowOfflineDialog()
        {
            if (this.InvokeRequired)
                this.Invoke(new VoidDelegate(this.ShowOfflineDialogInvoked));
            else
                ShowOfflineDialogInvoked();
        }

        /// <summary>
        /// Gives the offline dialog the machine number. Its result decides, in
        /// ShowOfflineActivation, whether the licence check runs again.
        /// </summary>
        private void ShowOfflineDialogInvoked()
        {
            this.Visible = false;
            dlgOffline ConnDialog = new dlgOffline();
            ConnDialog.SpectrumNumber = this.MachineID;
            OfflineDialogResult = ConnDialog.ShowDialog();
            this.Visible = true;
        }

        /// <summary>
        /// Called when the licence has less than seven days left or has expired. An unknown
        /// machine, or one without an active licence, goes to registration after a two-second
        /// notice. Otherwise the new serial is decrypted, becomes ExpiryDate and is saved. Any
        /// exception only becomes status text, and ExpiryDate keeps its value for the caller.
        /// </summary>
        private void RefreshLicence()
        {
            try
            {
                this.SetLabelText("Connecting to Server");
                GetSpectrumNumberExists();
                if (SpectrumNumberExists)
                {
                    System.Threading.Thread.Sleep(300);
                    while (Pause) Thread.Sleep(50);
                    // Only a null address triggers the lookup here; an empty string does not.
                    if (this.emailAddress == null)
                    {
                        this.SetLabelText("Locating Account Information");
                        string tempEmail = StaticMethods.AuthService.GetAccountEmailFromSpectrumNumber(WebServiceKey, MachineID);
                        // A reply containing "Error" counts as no account, and the address is left
                        // unset.
                        if (tempEmail != "" && tempEmail != null && tempEmail.IndexOf("Error") == -1)
                        {
                            this.emailAddress = tempEmail;
                            Libraries.SpectrumSettings.Settings["-1", "Email"].Data = emailAddress;
                            Libraries.SpectrumSettings.Settings["-1", "Email"].Save();
                            this.SetLabelText("Account Information Found");
                        }
                        else
                        {
                            this.SetLabelText("Could not find Account Information");
                        }
                        while (Pause) Thread.Sleep(50);
                    }
                    this.SetLabelText("Retrieving Active Licence for this Machine");
                    string tempSerial = StaticMethods.AuthService.GetSerialKey(WebServiceKey, MachineID);
                    // Matched on the exact service text. Any other reply is treated as a serial
                    // and decrypted with MachineID.
                    if (tempSerial == "Error: There is no active license for this machine.")
                    {
                        this.SetLabelText(tempSerial);
                        Thread.Sleep(2000);
                        this.ShowRegistrationWindow();
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(300);
                        this.SetLabelText("Calculating Expiry");
                        Thread.Sleep(1000);
                        while (Pause) Thread.Sleep(50);
                        this.expiryDate = Cryptography.Decrypt(tempSerial, MachineID);
                        while (Pause) Thread.Sleep(50);
                        this.ExpiryDate = DateTime.Parse(this.expiryDate);

                        if (ExpiryDate == OnceOffDate)
                            this.SetLabelText("Lincence is Once Off Licence");
                        else
                            this.SetLabelText("ExpiryDate is " + ExpiryDate.ToString("dd MMMMM yyyy"));
                        Thread.Sleep(500);
                        if (LogObject) Log.Addline("frmStart Before UpdateSerial");
                        // Saves the serial with whatever StaticMethods.LicenseType holds now, so
                        // the next start reads the refreshed licence.
                        this.UpdateSerial(tempSerial, StaticMethods.LicenseType);
                    }
                }
                else
                {
                    this.SetLabelText("This Machine has not been registered. You will be taken to the Registration Screen in a moment.");
                    Thread.Sleep(2000);
                    this.ShowRegistrationWindow();
                }

            }
            catch (Exception ex)
            {
                this.SetLabelText(ex.Message);
            }
        }

        /// <summary>
        /// Extend button. It runs on the UI thread, so the registration hand-over and its wait loop
        /// run there too.
        /// </summary>
        private void btnManage_Click(object sender, EventArgs e)
        {
            ShowRegistrationWindow();
        }

        /// <summary>
        /// Launch button. It skips renewal and opens the program as for a valid licence, including
        /// the expiry notice mail.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            this.ShowSpectrumWindow();
        }

        /// <summary>
        /// The Exit button is revealed only when registration is needed and no connection is
        /// available.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Closed before it is disabled: Mono does not close a disabled form.
            this.Close();
            this.Enabled = false;
        }

        /// <summary>
        /// This menu item is visible only while InternetAvailable is false.
        /// </summary>
        private void miOffline_Click(object sender, EventArgs e)
        {
            ShowOfflineActivation();
        }

        /// <summary>
        /// Runs on the UI thread, so the dialog opens directly. After a Yes, the whole licence
        /// check runs again on a new worker thread, using the licence that the offline dialog
        /// provided.
        /// </summary>
        private void ShowOfflineActivation()
        {
            ShowOfflineDialog();
            if (OfflineDialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                Thread MainThread = new Thread(new ThreadStart(this.RunLicenceCheck));
                MainThread.Start();
            }
        }

        private void btnOffline_Click(object sender, EventArgs e)
        {
            ShowOfflineActivation();
        }

        /// <summary>
        /// Affects only this run, because the flag is not saved. It matters only if chosen before
        /// ShowSpectrumWindowInvoked builds the next window.
        /// </summary>
        private void miWelcomeScreen_Click(object sender, EventArgs e)
        {
            UseWelcomeScreen = false;
        }

    }
}
