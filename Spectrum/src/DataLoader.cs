/*
 * Runs application startup before the main window appears. It reads shared settings from the
 * settings store, importing Settings.ini first if the store looks empty, and applies them to the
 * main form, the database path and the remote control. On the caller's thread it then runs any
 * needed database upgrade, and it starts worker threads for registration and licence checks, data
 * loading, usage upload and last-connect reporting. Status text and progress reach the caller
 * through the StatusMessageUpdated and ProgressUpdated events, raised on whichever thread sets
 * them. ExpiryDate, Loading and several GlobalCollection values are shared across these threads
 * without locking, and some workers poll GlobalCollection fields in sleep loops until another
 * thread fills them. Once loading is done, SetParent and ShowMain display the main form for one
 * user.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using Spectrum.DataBaseUpgrader;
using Libraries;
using Libraries.Logging;
using GroupContentClient;
using Reporting;
using RemoteHID;

namespace Spectrum
{
    /// <summary>
    /// Startup coordinator: Load begins the work, Loading and the events report it, and ShowMain
    /// hands the prepared form to a user.
    /// </summary>
    internal class DataLoader
    {
        /// <summary>
        /// The setter stores the text and then raises StatusMessageUpdatedEvent synchronously on
        /// the setting thread, which is often a worker thread. Window Forms subscribers must
        /// therefore marshal to the UI thread themselves.
        /// </summary>
        public string Message
        {
            get {
                return message; 
            }
            set {
                message = value;
                if (StatusMessageUpdatedEvent != null)
                    StatusMessageUpdatedEvent(value);
            }
        }

        /// <summary>
        /// Only LoadData sets this, and it moves through 0, 10, 20, 30, 40, 50, 60, 70, 90 and 100.
        /// Each change is pushed to ProgressUpdated subscribers on the loader thread.
        /// </summary>
        private int Progress {
            get { 
                return progress; 
            } 
            set { 
                progress = value;
                if (ProgressUpdatedEvent != null)
                    ProgressUpdatedEvent(value);
            }
        }

        public delegate void TextDelegate(string Text);
        /// <summary>
        /// The explicit accessors forward to a private delegate field, so the class raises the
        /// event through that field rather than through the event.
        /// </summary>
        public event TextDelegate StatusMessageUpdated {
            add { this.StatusMessageUpdatedEvent += value; }
            remove { this.StatusMessageUpdatedEvent -= value; }
        }

        public delegate void NumDelegate(int Num);
        public event NumDelegate ProgressUpdated {
            add { this.ProgressUpdatedEvent += value; }
            remove { this.ProgressUpdatedEvent -= value; }
        }

        public delegate void VoidDelegate();
        /// <summary>
        /// Relays the main form's own request, wired up in the constructor, so callers need to
        /// subscribe only to the loader.
        /// </summary>
        public event VoidDelegate ShowAccountScreenRequested {
            add { this.ShowAccountRequestScreenEvent += value; }
            remove { this.ShowAccountRequestScreenEvent -= value; }
        }
        private VoidDelegate ShowAccountRequestScreenEvent;
        private DataLoader.TextDelegate StatusMessageUpdatedEvent;
        private DataLoader.NumDelegate ProgressUpdatedEvent;

        /// <summary>
        /// Filled from the store in GetRegistrationInfo. UpdateSerial has a parameter with the same
        /// name that hides this field inside that method.
        /// </summary>
        private string LicenceType = "";
        /// <summary>
        /// Set true at the start of Load and false only on the last line of LoadData. An exception
        /// that escapes an earlier step of LoadData leaves it true.
        /// </summary>
        public bool Loading=false;

        /// <summary>
        /// Created together with the loader, so ApplySetting can push sizes and ratios into the
        /// form before it is ever shown.
        /// </summary>
        private frmSpectrum frmMain = new frmSpectrum();

        private string message = "";
        private int progress = 0;
        private Upgrader dbUpgrader;

        /// <summary>
        /// Written by both the registration thread and the licence-refresh thread, and read once by
        /// ShowMain. It is DateTime.MinValue when the stored key cannot be decrypted or parsed.
        /// </summary>
        private DateTime ExpiryDate;
        private DateTime OnceOffDate = new DateTime(624511296000000000L);

        private delegate void LoadUserNamesDelegate();

        /// <summary>
        /// Must be set before Load, because the registration thread reads it as soon as it starts.
        /// When true, the expiry becomes one day from now.
        /// </summary>
        public bool IgnoreLicense = false;

        /// <summary>
        /// Bit values for the Win32 mouse_event call. ControlInput passes only LEFTDOWN and LEFTUP,
        /// each cast to uint.
        /// </summary>
        [Flags]
        public enum MouseEventFlags
        {
            LEFTDOWN = 0x00000002,
            LEFTUP = 0x00000004,
            MIDDLEDOWN = 0x00000020,
            MIDDLEUP = 0x00000040,
            MOVE = 0x00000001,
            ABSOLUTE = 0x00008000,
            RIGHTDOWN = 0x00000008,
            RIGHTUP = 0x00000010
        }

        /// <summary>
        /// Native export that RetrieveMachineID calls once, just before GetMachineID.
        /// </summary>
        [DllImport("MachineID.dll")]
        public static extern void MID_R(String UserID, String License);

        [DllImport("MachineID.dll")]
        public static extern string GetMachineID();

        /// <summary>
        /// Win32 input injection. With dx and dy at 0 and no MOVE flag, the button event lands at
        /// the current cursor position.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

        /// <summary>
        /// Forwards the form's account-screen request through this loader's own event.
        /// </summary>
        public DataLoader()
        {
            frmMain.ShowAccountScreenRequested += new frmSpectrum.VoidDelegate(frmMain_ShowAccountScreenRequested);
        }

        void frmMain_ShowAccountScreenRequested()
        {
            if (ShowAccountRequestScreenEvent != null)
                ShowAccountRequestScreenEvent();
        }

        /// <summary>
        /// Pixel length of one remote-driven cursor step. Every direction in ControlInput scales by
        /// it.
        /// </summary>
        public int CursorSpeed = 30;

        /// <summary>
        /// Settings loading and any database upgrade run synchronously, so the caller blocks until
        /// UpgradeDB returns. The registration and licence threads are started before the upgrade
        /// and run alongside it. Load returns as soon as the last thread starts, so completion is
        /// signalled by Loading turning false or Progress reaching 100, not by this method
        /// returning.
        /// </summary>
        public void Load()
        {
            Loading = true;
            Log.Addline("Loading Settings..");
            Message = "Loading Settings..";
            // Must come first, because it sets DatabaseObject.DBPath, which the database calls in
            // LoadData rely on.
            LoadSettings();
            
            Log.Addline("ThreadStart: GetRegistrationInfo");
            // This thread fills GlobalCollection.MachineID. CheckAutoRefreshLicence and
            // UploadUsage poll that field until it is set.
            Thread GetRegistrationinfoThread = new Thread(GetRegistrationInfo);
            GetRegistrationinfoThread.Name = "Registration Check Thread";
            GetRegistrationinfoThread.Start();

            Log.Addline("ThreadStart: CheckAutoRefreshLicence");
            Thread CheckAutoRefreshLicenceThread = new Thread(CheckAutoRefreshLicence);
            CheckAutoRefreshLicenceThread.Start();
            
            Message = "Checking Data Version..";

            Log.Addline("Before DB Update");
            dbUpgrader = new Upgrader();
            Log.Addline("Checking if DB Update Needed");
            // Upgrade status is forwarded only when an upgrade runs. Otherwise Message stays at
            // "Checking Data Version.." until LoadData changes it.
            if (dbUpgrader.UpgradeNeeded())
            {
                Log.Addline("DB Update is Needed");
                Message = "Upgrading Test Data, Please Wait...";
                // Hooked before UpgradeDB, so every status line the upgrader writes into its
                // TextBox is copied into Message, including the first one.
                dbUpgrader.StatusMessage.TextChanged += new EventHandler(StatusMessage_TextChanged);
                dbUpgrader.UpgradeDB(); 
            }
            Log.Addline("After DB Update");

            Thread.Sleep(10);
            Log.Addline("ThreadStart: LoadData");
            // LoadData also polls dbUpgrader.UpgradingDB before it touches data, so it cannot
            // overlap with an upgrade still flagged as running.
            Thread LoadDataThread = new Thread(LoadData);
            LoadDataThread.Name = "Spectrum Data Loader Thread";
            LoadDataThread.Start();

            Log.Addline("ThreadStart: UploadUsage");
            // Runs UploadUsage, which blocks until both EmailAddress and MachineID are non-null.
            Thread UpdateProgressBarThread = new Thread(UploadUsage);
            UpdateProgressBarThread.Name = "Thread for Updating banner";
            UpdateProgressBarThread.Start();

            Log.Addline("ThreadStart: UpdateLastConnect");
            // UpdateLastConnect waits five seconds before contacting the service.
            Thread UpdateLastConnectThread = new Thread(UpdateLastConnect);
            UpdateLastConnectThread.Start();
            Log.Addline("EOB: Loading Settings");
        }

        /// <summary>
        /// Handler for RemoteHID button presses. Any exception from ControlInput is swallowed, so
        /// none reaches the remote component raising the event.
        /// </summary>
        void myRemote_RemoteButtonPressed(string ButtonCode)
        {
            try
            {
                ControlInput(ButtonCode);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps each recognised code, including its trailing carriage return, to a cursor move of
        /// about CursorSpeed pixels in one of 16 directions, or to a left click. Unrecognised codes
        /// do nothing. Screen Y grows downward, so subtracting from Y moves up. With CursorSpeed
        /// 30, the 0.383/0.924 pair gives steps of about 11.5 and 27.7 pixels, and the 0.707 pair
        /// gives about 21.2 each. Since 0.383² + 0.924² and 2 × 0.707² are both about 1, every
        /// diagonal step is roughly 30 pixels long.
        /// </summary>
        private void ControlInput(string Code)
        {
            try
            {
                switch (Code)
                {
                    case "N8040EA\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed * 0.383, Cursor.Position.Y - CursorSpeed * 0.924);
                        break;
                    case "N8040E2\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed * 0.707, Cursor.Position.Y - CursorSpeed * 0.707);
                        break;
                    case "N80406A\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed * 0.924, Cursor.Position.Y - CursorSpeed * 0.383);
                        break;
                    case "N80400A\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed * 0.383, Cursor.Position.Y - CursorSpeed * 0.924);
                        break;
                    case "N804082\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed * 0.707, Cursor.Position.Y - CursorSpeed * 0.707);
                        break;
                    case "N80408A\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed * 0.924, Cursor.Position.Y - CursorSpeed * 0.383);
                        break;
                    case "N80402A\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed * 0.383, Cursor.Position.Y + CursorSpeed * 0.924);
                        break;
                    case "N8040A2\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed * 0.707, Cursor.Position.Y + CursorSpeed * 0.707);
                        break;
                    case "N8040AA\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed * 0.924, Cursor.Position.Y + CursorSpeed * 0.383);
                        break;
                    case "N8040CA\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed * 0.383, Cursor.Position.Y + CursorSpeed * 0.924);
                        break;
                    case "N8040C2\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed * 0.707, Cursor.Position.Y + CursorSpeed * 0.707);
                        break;
                    case "N80404A\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed * 0.924, Cursor.Position.Y + CursorSpeed * 0.383);
                        break;

                    // The four axis-aligned codes move exactly CursorSpeed pixels along one axis:
                    // up, right, down and left, in that order.
                    case "N804002\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X, Cursor.Position.Y - CursorSpeed);
                        break;
                    case "N804042\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X + CursorSpeed, Cursor.Position.Y);
                        break;
                    case "N804022\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X, Cursor.Position.Y + CursorSpeed);
                        break;
                    case "N804062\r":
                        GlobalCollection.MoveCursor(Cursor.Position.X - CursorSpeed, Cursor.Position.Y);
                        break;
                    // A press followed at once by a release, with no move, produces one left click
                    // wherever the cursor currently is.
                    case "N80401C\r":
                        mouse_event((uint)MouseEventFlags.LEFTDOWN, 0, 0, 0, new UIntPtr(0));
                        mouse_event((uint)MouseEventFlags.LEFTUP, 0, 0, 0, new UIntPtr(0));
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates and subscribes the remote first, then reads each shared setting under the "-1"
        /// key; ShowMain uses the user's ID as the key instead. Missing values get a default passed
        /// with NotFromRegistry true, which also saves the default to the store. For example, an
        /// absent VALineHeightRatio is applied and stored as "2.7".
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                GlobalCollection.myRemote = new RemoteHID.RemoteHID();
                if (GlobalCollection.myRemote != null)
                {
                    GlobalCollection.myRemote.RemoteButtonPressed += new RemoteHID.RemoteHID.RemoteButtonPressedDelegate(myRemote_RemoteButtonPressed);
                }
            }
            catch
            {
            }

            Log.Addline("Loading Settings");
            // An empty VALineMaxHorizontalDistance is taken to mean the store has never been
            // filled. The file import saves each value it finds, so the reads below then see those
            // values.
            if (SpectrumSettings.Settings["-1", "VALineMaxHorizontalDistance"].Data == null)
                LoadSettingsFromFile();

            ApplySetting("BannerSource", (string)SpectrumSettings.Settings["-1", "BannerSource"].Data, false);
            // Passed with NotFromRegistry false, so this value is only applied here. Only the
            // Settings.ini import can save it to the store.
            ApplySetting("RemoteControlInstalled", (string)SpectrumSettings.Settings["-1", "RemoteControlInstalled"].Data, false);
            if (SpectrumSettings.Settings["-1", "VALineHorizontalRatio"].Data == null)
                ApplySetting("VALineHorizontalRatio", "1.5", true);
            else
                ApplySetting("VALineHorizontalRatio", (string)SpectrumSettings.Settings["-1", "VALineHorizontalRatio"].Data, false);

            if (SpectrumSettings.Settings["-1", "VALineHeightRatio"].Data == null)
                ApplySetting("VALineHeightRatio", "2.7", true);
            else
                ApplySetting("VALineHeightRatio", (string)SpectrumSettings.Settings["-1", "VALineHeightRatio"].Data, false);
            // Stored as "width,height" text. ApplySetting turns "60,60" into Size(60, 60).
            if (SpectrumSettings.Settings["-1", "ToolbarIconSize"].Data == null)
                ApplySetting("ToolbarIconSize", "60,60", true);
            else
                ApplySetting("ToolbarIconSize", (string)SpectrumSettings.Settings["-1", "ToolbarIconSize"].Data, false);

            if (SpectrumSettings.Settings["-1", "VALineMaxHorizontalDistance"].Data == null)
                ApplySetting("VALineMaxHorizontalDistance", "1.0", true);
            else
                ApplySetting("VALineMaxHorizontalDistance", (string)SpectrumSettings.Settings["-1", "VALineMaxHorizontalDistance"].Data, false);

            // The default database file sits beside the executable, under the application's
            // startup path.
            if (SpectrumSettings.Settings["-1", "DBPath"].Data == null)
                ApplySetting("DBPath", Application.StartupPath + "\\Spectrum.dat", true);
            else
                ApplySetting("DBPath", (string)SpectrumSettings.Settings["-1", "DBPath"].Data, false);

            // The value is read from the "CurGroup" key but applied as GroupName. LoadData later
            // sets ActiveGroupName again, from the "GroupName" key.
            if (SpectrumSettings.Settings["-1", "CurGroup"].Data != null)
                ApplySetting("GroupName", (string)SpectrumSettings.Settings["-1", "CurGroup"].Data, false);
        }

        /// <summary>
        /// The relative path resolves against the process's current directory. A missing file
        /// throws and is caught, so nothing is imported. Each line is split on '=', with text
        /// before the first '=' as the name and the text between the first and second '=' as the
        /// value. A line without '=' throws, and the catch ends the import there, skipping every
        /// later line.
        /// </summary>
        private void LoadSettingsFromFile()
        {
            try
            {
                TextReader reader = File.OpenText("Settings.ini");
                while (reader.Peek() != -1)
                {
                    string s = reader.ReadLine();
                    ApplySetting(s.Split('=')[0], s.Split('=')[1], true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Null or empty values are ignored entirely. When NotFromRegistry is true, the value came
        /// from Settings.ini or a default, and it is saved only if the store has nothing under that
        /// name, so existing stored values are never overwritten. Parse or apply failures are
        /// swallowed, which leaves the target with its previous value. Unknown names fall through
        /// to default and do nothing.
        /// </summary>
        private void ApplySetting(string Name, string Value, bool NotFromRegistry)
        {
            if (Value == "" || Value == null)
                return;

            switch (Name)
            {
                case "GroupName":
                    if (NotFromRegistry && SpectrumSettings.Settings["-1", Name].Data == null)
                    {
                        SpectrumSettings.Settings["-1", Name].Data = Value;
                        SpectrumSettings.Settings["-1", Name].Save();
                    }
                    try
                    {
                        GlobalCollection.ActiveGroupName = Value;
                    }
                    catch
                    {
                    }
                    break;

                case "BannerSource":
                    break;

                case "VALineHorizontalRatio":
                    if (NotFromRegistry && SpectrumSettings.Settings["-1", Name].Data == null)
                    {
                        SpectrumSettings.Settings["-1", Name].Data = Value;
                        SpectrumSettings.Settings["-1", Name].Save();
                    }
                    try
                    {
                        // Goes through StaticMethods.ParseFloat, while the other ratios below use
                        // double.Parse, which follows the current culture's decimal separator.
                        frmMain.VALineHorizontalRatio = StaticMethods.ParseFloat(Value);
                    }
                    catch { 
                    }
                    break;

                case "RemoteControlInstalled":
                    if (NotFromRegistry && SpectrumSettings.Settings["-1", Name].Data == null)
                    {
                        SpectrumSettings.Settings["-1", Name].Data = Value;
                        SpectrumSettings.Settings["-1", Name].Save();

                        string EMailBody = "\nFound Old remote setting on machine [" + SpectrumNumber.GeneratedNumber +"]";
                        EMailBody += "Account Email: " + GlobalCollection.EmailAddress;
                        EMailBody += "";

                        if (SpectrumSettings.Settings["-1", "RemoteEmailSent"].Data != null)
                        {
                            pMailer.SendTransactionalMail("spectrumapp@vellarel.com", "Spectrum Remote Detection", "userreply@vellarel.com", "", "Old Remote Setting Detected", EMailBody, "", "DO_REMOTE");
                            SpectrumSettings.Settings["-1", "RemoteEmailSent"].Data = "1";
                            SpectrumSettings.Settings["-1", "RemoteEmailSent"].Save();
                        }
                    }

                    try
                    {
                        // Receives the raw setting text, whether it came from the store or the
                        // file. Any exception is ignored.
                        GlobalCollection.InitRemote(Value);
                    }
                    catch { 
                    }
                    break;

                case "VALineHeightRatio":
                    if (NotFromRegistry && SpectrumSettings.Settings["-1", Name].Data == null)
                    {
                        SpectrumSettings.Settings["-1", Name].Data = Value;
                        SpectrumSettings.Settings["-1", Name].Save();
                    }
                    try
                    {
                        frmMain.VALineHeightRatio = double.Parse(Value);
                    }
                    catch { 
                    }
                    break;

                case "DBPath":
                    if (NotFromRegistry)
                        if (SpectrumSettings.Settings["-1", Name].Data == null)
                        {
                            SpectrumSettings.Settings["-1", Name].Data = Value;
                            SpectrumSettings.Settings["-1", Name].Save();
                        }
                    try
                    {
                        // Set here, before LoadData makes its database calls.
                        DatabaseObject.DBPath = Value;
                    }
                    catch { }
                    break;

                case "VALineMaxHorizontalDistance":
                    if (NotFromRegistry && SpectrumSettings.Settings["-1", Name].Data == null)
                    {
                        SpectrumSettings.Settings["-1", Name].Data = Value;
                        SpectrumSettings.Settings["-1", Name].Save();
                    }
                    try
                    {
                        frmMain.VALineMaximumLineHeightPercentage = double.Parse(Value);
                    }
                    catch { 
                    }
                    break;

                case "ToolbarIconSize":
                    if (NotFromRegistry && SpectrumSettings.Settings["-1", Name].Data == null)
                    {
                        SpectrumSettings.Settings["-1", Name].Data = Value;
                        SpectrumSettings.Settings["-1", Name].Save();
                    }
                    // "60,60" splits into ["60", "60"] and becomes Size(60, 60). If either part is
                    // not an integer, the toolbar icon size is left unchanged.
                    string[] Sections = Value.Split(',');
                    int MXX, MXY;
                    if (int.TryParse(Sections[0], out MXX))
                    {
                        if (int.TryParse(Sections[1], out MXY))
                        {
                            Size S = new Size(MXX, MXY);
                            frmMain.SetToolbarIconSize(S);
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on its own thread. It first fills GlobalCollection.MachineID, then decrypts the
        /// stored serial key with that ID as the key to obtain the expiry date. A missing key, a
        /// key made for another machine ID, or text that is not a date all end in the inner catch,
        /// giving DateTime.MinValue.
        /// </summary>
        private void GetRegistrationInfo()
        {
            Log.Addline("Getting Reg Info Start");
            GlobalCollection.MachineID = RetrieveMachineID();
            try
            {
                if (IgnoreLicense)
                {
                    // Bypass path: the licence is treated as valid until this time tomorrow.
                    ExpiryDate = DateTime.Now.AddDays(1);
                }
                else
                { 
                    try
                    {
                        string ExpiryDateMachineIDEncrypted = (string)SpectrumSettings.Settings["-1", "SerialKey"].Data;
                        // The still-encrypted key is published globally before decryption, so it
                        // is set even when decryption later fails.
                        GlobalCollection.SerialKey = ExpiryDateMachineIDEncrypted;
                        string ExpiryDateMachineIDDecrypted = VellaRel.Cryptography.Cryptography.Decrypt(ExpiryDateMachineIDEncrypted, GlobalCollection.MachineID);
                        // DateTime.Parse uses the current culture, so the decrypted text must
                        // match its date format.
                        ExpiryDate = DateTime.Parse(ExpiryDateMachineIDDecrypted);
                        LicenceType = (string)SpectrumSettings.Settings["-1", "LicenceType"].Data;
                        string ScreenSaverInstalled = (string)SpectrumSettings.Settings["-1", "ScreensaverInstalled"].Data;
                    }
                    catch
                    {
                        ExpiryDate = DateTime.MinValue;
                    }
                }
            }
            catch
            {
            }
            Log.Addline("Getting Reg Info Done");
        }

        /// <summary>
        /// GlobalCollection.MachineID is set to SpectrumNumber.GeneratedNumber first, so it is
        /// non-null early and threads polling it can continue. If the native DLL calls succeed,
        /// GetMachineID's result replaces it. A failure, such as the DLL not loading, leaves the
        /// generated number in place.
        /// </summary>
        private string RetrieveMachineID()
        {
            GlobalCollection.MachineID = SpectrumNumber.GeneratedNumber;

            string EmailBody = "\n\nEmail: " + GlobalCollection.EmailAddress +
                                "\nNew Machine ID : " + GlobalCollection.MachineID;
            try
            {
                MID_R("VellaRel", "YOUR_MACHINEID_LICENSE_KEY");
                GlobalCollection.MachineID = GetMachineID();

                if ((string)SpectrumSettings.Settings["-1", "OldMachineIDMailSent"].Data != "Yes1")
                {
                    EmailBody += "\nOld Machine ID : " + GlobalCollection.MachineID;
                    MailSender.SendEmailOnceOffThreaded("userreply@vellarel.com",
                                            "licencing@vellarel.com",
                                            "Spectrum Machine ID Change Needed",
                                            EmailBody,
                                            "Text",
                                            "");
                    SpectrumSettings.Settings["-1", "OldMachineIDMailSent"].Data = "Yes";
                }
            }
            catch
            {
            }

            return GlobalCollection.MachineID;
        }

        /// <summary>
        /// Waits five seconds, reports the version number for this machine ID to the auth service,
        /// and then records LastDailyRun in invariant-culture format. Any failure is swallowed, so
        /// LastDailyRun changes only when the service call returns without throwing.
        /// </summary>
        private void UpdateLastConnect()
        {
            string AuthCode = "YOUR_AUTH_CODE";
            try
            {
                Thread.Sleep(5 * 1000);
                string Temp = Libraries.StaticMethods.AuthService.UpdateVersionNumber(AuthCode, GlobalCollection.MachineID, StaticMethods.VersionNumber);
                SpectrumSettings.Settings["-1", "LastDailyRun"].Data = DateTime.Now.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
                SpectrumSettings.Settings["-1", "LastDailyRun"].Save();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Two stages, each with its own catch. First, it asks the auth service for the account
        /// email linked to this machine ID. Second, it waits for the machine ID, refreshes the
        /// licence type and serial key, and stores the new expiry date. Errors in the second stage
        /// are logged with the ".re" prefix, so they can be told apart from first-stage errors in
        /// the log.
        /// </summary>
        private void CheckAutoRefreshLicence()
        {
            try
            {
                string AuthCode = "YOUR_AUTH_CODE";

                string DateString = (string)SpectrumSettings.Settings["-1", "LicenceLastUpdate"].Data;
                DateTime Now;
                if (DateString == null)
                    Now = DateTime.Now;
                else
                    Now = DateTime.Parse(DateString);
                    string RetrievedEmail = Libraries.StaticMethods.AuthService.GetAccountEmailFromSpectrumNumber(AuthCode, GlobalCollection.MachineID);
                    // A reply counts as a valid email only if it is non-empty and does not contain
                    // "Error" anywhere.
                    if (RetrievedEmail != "" && RetrievedEmail != null && RetrievedEmail.IndexOf("Error") == -1)
                    {
                        if (GlobalCollection.EmailAddress == null)
                        {
                            SpectrumSettings.Settings["-1", "Email"].Save();
                        }
                        else if (RetrievedEmail != GlobalCollection.EmailAddress)
                        {
                            GlobalCollection.myEmailer.SendEmailThreaded("support@vellarel.com", "Licencing@vellarel.com", "Associated Email Address Changed or Updated.",
                                "Old Email: " + GlobalCollection.EmailAddress+Environment.NewLine+" New Email:"+RetrievedEmail+Environment.NewLine+"Spectrum Number: "+GlobalCollection.MachineID, "Text", "");
                            // The global address is replaced and saved only after the notice with
                            // old and new values has been queued.
                            GlobalCollection.EmailAddress = RetrievedEmail;
                            SpectrumSettings.Settings["-1", "Email"].Save();
                        }
                    }
                try
                {
                    int WaitCount = 0;
                    // Polls every 200 ms. WaitCount passes 25 after the 26th sleep, so it gives up
                    // after about 5.2 seconds, logs a timeout and skips the serial refresh.
                    while (GlobalCollection.MachineID == null)
                    {
                        WaitCount++;
                        Thread.Sleep(200);
                        if (WaitCount > 25)
                        {
                            Log.Addline("CheckAutoRefreshLicence.re Error: Timeout while waiting for machine id calc");
                            return;
                        }
                    }
                    StaticMethods.RefreshLicenseTypeThreaded();
                    string SerialKeyEncrypted = Libraries.StaticMethods.AuthService.GetSerialKey(AuthCode, GlobalCollection.MachineID);
                    string SerialKeyDecrypted = VellaRel.Cryptography.Cryptography.Decrypt(SerialKeyEncrypted, GlobalCollection.MachineID);
                    // Overwrites whatever GetRegistrationInfo set. ShowMain copies whichever value
                    // is current when it runs.
                    ExpiryDate = DateTime.Parse(SerialKeyDecrypted);
                    Thread.Sleep(500);
                    // An empty licence type makes UpdateSerial save only the serial key.
                    UpdateSerial(SerialKeyEncrypted, "");
                }
                catch (Exception ex)
                {
                    Log.Addline("CheckAutoRefreshLicence.re Error: " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Log.Addline("CheckAutoRefreshLicence Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// The sender is cast to TextBox, so this handler only works with the upgrader's
        /// StatusMessage control. It runs on whichever thread changes that text.
        /// </summary>
        private void StatusMessage_TextChanged(object sender, EventArgs e)
        {
            Message = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Runs on its own thread. It polls the upgrade flag every 10 ms, initialises
        /// GlobalCollection, repairs tables, and then loads each data set in turn, setting Message
        /// before each step and Progress after each one. Most steps run outside any try, so one
        /// that throws ends the thread early and leaves Loading true. The 100 ms pauses between
        /// steps hold each status message before the next one replaces it.
        /// </summary>
        private void LoadData()
        {
            Progress = 0;
            StaticMethods.GetLicenceTypeThreaded();
            Log.Addline("Loading Data");
            while (dbUpgrader.UpgradingDB)
                Thread.Sleep(10);
            Log.Addline("After DB Update");
            Log.Addline("Init");
            try
            {
                Log.Addline("creating");
                GlobalCollection.Init();
                Log.Addline("created");
            }
            catch (Exception ex)
            {
                Log.Addline("Exception: \n\n\n" + ex.ToString());
                MessageBox.Show(ex.ToString());
                Application.Exit();
            }
            Log.Addline("CheckTableIntegrity");
            CheckTableIntegrity();

            Log.Addline("Loading User Data");
            Message = "Loading User Data... ";
            GlobalCollection.LoadUserProfiles();
            Thread.Sleep(100);

            Progress = 10;
            Log.Addline("ApplyLicenceType");
            // Licence type is applied on a separate thread in parallel with the remaining steps.
            // Nothing here waits for it.
            Thread ApplyLicenceThread = new Thread(GlobalCollection.ApplyLicenceType);
            ApplyLicenceThread.Start();

            Log.Addline("Loading Default Test List");
            Message = "Loading Default Test List... ";
            GlobalCollection.LoadPriorityTestList();
            Thread.Sleep(100);

            Progress = 20;
            Log.Addline("Loading Language Data");
            Message = "Loading Language Data... ";
            GlobalCollection.LoadLanguages();
            Thread.Sleep(100);

            Progress = 30;
            Log.Addline("Loading VA Data");
            Message = "Loading VA Data...";
            GlobalCollection.GetVAList();
            Thread.Sleep(100);


            Progress = 40;
            Log.Addline("Loading VA User Data");
            Message = "Loading VA User Data... ";
            GlobalCollection.GetVAUserSettings();
            Thread.Sleep(100);          

            Progress = 50;
            Log.Addline("Loading Sequences");
            try
            {
                Message = "Loading Sequences... ";
                // A sequence-loading failure is shown to the user, but loading continues with the
                // next step.
                GlobalCollection.LoadSequences();
                Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            Progress = 60;
            Log.Addline("Loading Spectrum Test Data");
            Message = "Loading Spectrum Test Data... ";
            GlobalCollection.ActiveGroupName = (string)SpectrumSettings.Settings["-1", "GroupName"].Data;
            Log.Addline("GN " + GlobalCollection.ActiveGroupName);
            // With no saved group, the default group is joined in the background, and this method
            // continues without waiting for it to finish.
            if (GlobalCollection.ActiveGroupName == null)
            {
                JoinUpdateForcedDefaultGroup();
            }
            else
            {
                // If either the group count or the named group's ID comes back null, the group
                // list is downloaded and saved to the database before UpdateGroupID runs.
                object OutputA = DatabaseObject.GetValue("SELECT Count(GroupID) FROM Groups");
                object OutputB = DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = 'OptometryZA'");
                if (OutputA == null || OutputB == null)
                {
                    Log.Addline("GetList");
                    //Get Grouplist
                    List<string> sCurrentgroups = new List<string>();
                    GroupList TestGroupList = new GroupList();
                    // The "GroupListURL" app setting overrides the built-in address. The ?? falls
                    // back to that address when the key is absent.
                    TestGroupList.LoadListFromURL(System.Configuration.ConfigurationSettings.AppSettings["GroupListURL"] ?? "http://www.vellarel.com/content/Grouplist.xml");
                    Client TestClient = new Client("Spectrum");
                    TestClient.SaveGroupsInDB(TestGroupList, sCurrentgroups);
                }
                Log.Addline("UpdateID");
                GlobalCollection.UpdateGroupID();
            }
            Progress = 70;
            Log.Addline("GetMenuItems");
            try
            {
                GlobalCollection.GetMenuItems();
            }
            catch (Exception ex)
            {
                Log.Addline(ex.ToString());
            }

            Log.Addline("LoadApplyGroupContent");
            Progress = 90;
            // Uses ActiveGroupID as UpdateGroupID left it. On the default-group path,
            // UpdateGroupID is not called.
            GlobalCollection.LoadApplyGroupContent(GlobalCollection.ActiveGroupID);
            Progress = 100;
            Log.Addline("Loading Data Done");
            Loading = false;
        }

        /// <summary>
        /// Polls every 50 ms with no timeout: the thread keeps waiting until both values are
        /// non-null.
        /// </summary>
        private void UploadUsage()
        {
            while (GlobalCollection.EmailAddress == null) Thread.Sleep(50);
            while (GlobalCollection.MachineID == null) Thread.Sleep(50);
            UsageTracking.UploadData(GlobalCollection.EmailAddress, GlobalCollection.MachineID);
        }

        /// <summary>
        /// The serial key is always saved. The licence type and a LicenceLastUpdate stamp, written
        /// in the current culture's format, are saved only when a non-empty type is passed. Store
        /// errors are swallowed.
        /// </summary>
        private void UpdateSerial(string Serial, string LicenceType)
        {
            try
            {
                SpectrumSettings.Settings["-1", "SerialKey"].Data = Serial;
                SpectrumSettings.Settings["-1", "SerialKey"].Save();
                if (LicenceType != "")
                {
                    SpectrumSettings.Settings["-1", "LicenceType"].Data = LicenceType;
                    SpectrumSettings.Settings["-1", "LicenceType"].Save();
                    SpectrumSettings.Settings["-1", "LicenceLastUpdate"].Data = DateTime.Now.ToString();
                    SpectrumSettings.Settings["-1", "LicenceLastUpdate"].Save();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks only that a UserSettings table exists. If it is missing, the table is created and
        /// seeded with two rows for user 1: a tooltip font and tooltips switched on. Fixcount
        /// counts these repairs, so one missing table ends with "1 Errors Fixed." and an extra 500
        /// ms pause. The pauses hold each status message before the next one replaces it.
        /// </summary>
        private void CheckTableIntegrity()
        {
            int Fixcount = 0;
            Message = "Performing Data Integrity Check... ";
            string[] TableList = DatabaseObject.GetTableList();
            bool FoundUS = false;
            foreach (string Table in TableList)
            {
                if (Table == "UserSettings")
                    FoundUS = true;
            }
            Thread.Sleep(200);
            if (!FoundUS)
            {
                Message = "UserSettings Not Found, Creating Data... ";
                string Query = "CREATE TABLE [UserSettings]( [SettingID] [int] IDENTITY(1,1) NOT NULL," +
                                "[UserID] [int] NOT NULL, [SettingName] [nvarchar](50) NOT NULL, [SettingValue] [nvarchar](50) NOT NULL, " +
                                "PRIMARY KEY ( [SettingID] ))";
                DatabaseObject.DoNonQuery(Query);

                Query = "INSERT INTO UserSettings (UserID,SettingName,SettingValue) VALUES (1,'TooltipFont', 'Calibri,20.25,Bold,DarkBlue')";
                DatabaseObject.DoNonQuery(Query);
                Query = "INSERT INTO UserSettings (UserID,SettingName,SettingValue) VALUES (1,'ShowTooltips', '1')";
                DatabaseObject.DoNonQuery(Query);
                Fixcount++;
            }
            Message = "Data Integrity Check Completed. ";
            if (Fixcount > 0)
            {
                Message += Fixcount + " Errors Fixed.";
                Thread.Sleep(500);
            }
            Thread.Sleep(200);

        }

        /// <summary>
        /// Returns at once. The join runs on a new thread, which itself starts another thread to
        /// retrieve content.
        /// </summary>
        private void JoinUpdateForcedDefaultGroup()
        {
            Thread t = new Thread(JoinUpdateForcedDefaultGroupThreaded);
            t.Start();
        }

        private void JoinUpdateForcedDefaultGroupThreaded()
        {
            Log.Addline("Join Start");
            // Saving the group name first means later startups find it and take the branch that
            // uses the saved group.
            SpectrumSettings.Settings["-1", "GroupName"].Data = "OptometryZA";
            SpectrumSettings.Settings["-1", "GroupName"].Save();

            Thread t = new Thread(GroupContentRetrieval);
            t.Start("OptometryZA");
            Log.Addline("Join End");
        }

        /// <summary>
        /// Receives the group name as an object, as required by the parameterised thread start.
        /// Single quotes are doubled before the name goes into the SQL literal. If the group is
        /// missing from the database, the group list is downloaded and saved first. A failure while
        /// building the client and loading group info stops the method. Failures in FetchContent
        /// and InstallContent are ignored separately, so installation is still attempted after a
        /// failed fetch.
        /// </summary>
        private void GroupContentRetrieval(object GroupName)
        {
            Log.Addline("Retrieve start");
            object value = DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = '" + Convert.ToString(GroupName).Replace("'", "''") + "'");
            if (value == null)
            {
                List<string> currentgroups = new List<string>();
                GroupList TestGroupList = new GroupList();
                TestGroupList.LoadListFromURL(System.Configuration.ConfigurationSettings.AppSettings["GroupListURL"] ?? "http://www.vellarel.com/content/Grouplist.xml");
                Client TestClient = new Client("Spectrum");
                TestClient.SaveGroupsInDB(TestGroupList, currentgroups);
            }
            Client RetrieveClient;
            try
            {
                RetrieveClient = new Client("Spectrum", (string)GroupName);
                RetrieveClient.LoadGroupInfoFromDB();
                RetrieveClient.myGroup.LoadContent();
                RetrieveClient.myGroup.SelectProduct("Spectrum");
            }
            catch (Exception ex)
            {
                Log.Addline("Retrieve failed: " + ex.Message);
                return;
            }
            try
            {
                RetrieveClient.FetchContent();
            }
            catch { }
            try
            {
                RetrieveClient.InstallContent(true);
            }
            catch (Exception) { }
            Log.Addline("Retrieve end");
        }

        /// <summary>
        /// Must be called before ShowMain so the form knows its parent when it is displayed.
        /// </summary>
        internal void SetParent(Form Parent)
        {
            frmMain.frmParent = Parent;
        }

        /// <summary>
        /// Sets the current user in GlobalCollection and ClickCounter. It then converts the old
        /// mirror-letters option, either from the per-user "Yes" setting or the profile flag, into
        /// the mirror-patient-screen option, and shows the change notice once. Finally, it shows
        /// the main form modally, so this call blocks until that dialog ends.
        /// </summary>
        internal void ShowMain(int UserID)
        {
            Log.Addline("Starting Spectrum Session for userid " + UserID);
            GlobalCollection.UserID = UserID;
            ClickCounter.UserID = UserID.ToString();

            bool DisplayMirrorLettersMessage=false;
            // The per-user setting is switched to "No" and saved with MirrorPatientScreen "Yes",
            // so this branch runs only once per user.
            if ((string)SpectrumSettings.Settings[UserID.ToString(), "MirrorLetters"].Data == "Yes")
            {
                DisplayMirrorLettersMessage = true;
                SpectrumSettings.Settings[UserID.ToString(), "MirrorLetters"].Data = "No";
                SpectrumSettings.Settings[UserID.ToString(), "MirrorLetters"].SaveAsUser(UserID.ToString());

                SpectrumSettings.Settings[UserID.ToString(), "MirrorPatientScreen"].Data = "Yes";
                SpectrumSettings.Settings[UserID.ToString(), "MirrorPatientScreen"].SaveAsUser(UserID.ToString());
            }
    
            if (GlobalCollection.CurUserProfile.MirrorLetters)
            {
                DisplayMirrorLettersMessage = true;
                
                // The Users row is cleared, so later sessions no longer see the profile flag.
                // UserID is an int, so the concatenated SQL holds only digits.
                DatabaseObject.DoNonQuery("Update Users Set MirrorLetters = '0' Where UserID = " + UserID);
            }

            if (DisplayMirrorLettersMessage)
                MessageBox.Show("Please note the Mirror Letters functionality has been replaced by the new & improved Mirror Patient Screen option.", "Spectrum feature change alert", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // A handler is added on every call to ShowMain.
            frmMain.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
            // Copied once here, so a later update by the licence-refresh thread does not reach the
            // form.
            frmMain.ExpiryDate = ExpiryDate;

            Log.Addline("Expiry date set to " + ExpiryDate);

            Log.Addline("Loading user settings");
            frmMain.LoadUserSettings();
            Log.Addline("Showing main dialog");
            try
            {
                Log.Addline("Primary Display -> " + GlobalCollection.PrimaryDisplayName);  
                // Mono keeps the result of the last ShowDialog (ended by L), and with it would close
                // the window when it is hidden again; .NET starts each ShowDialog with none.
                frmMain.DialogResult = DialogResult.None;
                frmMain.ShowDialog();
                // Mono drops the window when ShowDialog ends (L, Log Out); .NET keeps it while the
                // form lives. It is made again on this thread, so the licence thread's message is
                // still invoked here and does not make the window on its own thread.
                IntPtr MainHandle = frmMain.Handle;
            }
            catch (Exception e)
            {
                Log.Addline("Error while showing main window: " + e.ToString());
            }
            
        }

        /// <summary>
        /// Any close of the main form ends the application through StaticMethods.CloseApp, passing
        /// this handler's name.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            StaticMethods.CloseApp("frmMain_FormClosed");
        }
    }
}
