/*
 * Shows the versions of the program's files and database together with the current licence
 * details, and runs the licence actions that talk to the auth service. On Load, UpdateVersionInfo
 * builds two matching multi-line strings, labels and values, which the Paint handler draws side by
 * side. The licence refresh, the transfer code request and the last connect update each call the
 * service, and each can run on a worker thread. Those workers report progress through
 * UpdateStatusLabel, which moves label changes onto the UI thread. A successful refresh saves the
 * new serial, rebuilds the strings and repaints.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Drawing;
using Microsoft.Win32;

using Libraries;
using Reporting;

namespace Spectrum.Controls.Options.Panels
{
    public partial class VersionPanel : Spectrum.Controls.Options.Panels.OptionsPanel
    {
        /// <summary>
        /// An expiry date equal to this value is shown as "Never" rather than as a date.
        /// </summary>
        DateTime OnceOffDate = new DateTime(1980, 1, 1);
        /// <summary>
        /// Key passed to the licence refresh call; GetTransferCode and UpdateLastConnect declare
        /// locals with the same name and value that hide this field.
        /// </summary>
        string WebServiceKey = "WEB_SERVICE_KEY";
        /// <summary>
        /// Holds the message of the last exception from UpdateLicence, cleared at the start of each
        /// attempt, and shown when the status label is clicked.
        /// </summary>
        private string Error = "";


        public VersionPanel()
        {
            InitializeComponent();
            SaveCaption = "Refresh Licence";
            SaveDescription = "Update Your Spectrum Licence";
        }

        private void VersionPanel_Load(object sender, System.EventArgs e)
        {
            UpdateVersionInfo();
        }

        /// <summary>
        /// Parallel strings for the two painted columns: each label line in VersionsDescText must
        /// sit on the same line as its value in VersionsText, so every append adds the same number
        /// of newlines to both.
        /// </summary>
        private string VersionsText = "";
        private string VersionsDescText = "";

        /// <summary>
        /// Rebuilds both strings from scratch each time; the first three files are read only if
        /// present, but the later ones are read unconditionally, and FileVersionInfo.GetVersionInfo
        /// throws FileNotFoundException for a missing file.
        /// </summary>
        private void UpdateVersionInfo()
        {
            VersionsDescText = "\n";
            VersionsText = "\n";
            FileVersionInfo file;
            if (File.Exists(Application.StartupPath + "\\Spectrum.exe"))
            {

                file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum.exe");
                VersionsDescText += file.OriginalFilename + ":\n";
                VersionsText += file.FileVersion + "\n";
            }
            if (File.Exists(Application.StartupPath + "\\Spectrum.dll"))
            {
                file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum.dll");
                VersionsDescText += file.OriginalFilename + ":\n";
                VersionsText += file.FileVersion + "\n";
            }
            if (File.Exists(Application.StartupPath + "\\Libraries.dll"))
            {
                file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Libraries.dll");
                VersionsDescText += file.OriginalFilename + ":\n";
                VersionsText += file.FileVersion + "\n";
            }

            file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.exe");
            VersionsDescText += file.OriginalFilename + ":\n";
            VersionsText += file.FileVersion + "\n";


            file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Licencing.dll");
            VersionsDescText += file.OriginalFilename + ":\n";
            VersionsText += file.FileVersion + "\n";
            file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Images.dll");
            VersionsDescText += file.OriginalFilename + ":\n";
            VersionsText += file.FileVersion + "\n";
            file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\DataReader.dll");
            VersionsDescText += file.OriginalFilename + ":\n";
            VersionsText += file.FileVersion + "\n";
            file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\DataBaseUpgrader.dll");
            VersionsDescText += file.OriginalFilename + ":\n";
            VersionsText += file.FileVersion + "\n";
            file = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\RemoteHID.dll");
            VersionsDescText += file.OriginalFilename + ":\n";
            VersionsText += file.FileVersion + "\n";
            
            // The value comes from the single-column Version table and is followed by a newline to
            // keep both columns aligned.
            VersionsDescText += "Spectrum Data:\n";
            VersionsText += DatabaseObject.GetValue("SELECT Version FROM Version") + "\n";
            string DBVersion = "";
			// Appending the result to an empty string gives a string even when the query returns
			// no value; the stored value "0.1" is then displayed as "Beta Release".
			DBVersion += DatabaseObject.GetValue("SELECT OriginalVersion FROM Version");
			if (DBVersion == "0.1")
				DBVersion = "Beta Release";
            // If any lookup below throws, the strings keep what was appended so far, so the
            // columns can end part way through.
            try
            {
                VersionsDescText += "Spectrum Release Version:\n";
                VersionsText += DBVersion;
                // The label adds one newline and the value adds two because the release version
                // was appended without a trailing newline, so both columns get one blank line
                // before the number.
                VersionsDescText += "\nSpectrum Number:";
                VersionsText += "\n\n" + GlobalCollection.MachineID;
                VersionsDescText += "\nAccount Email:";
                VersionsText += "\n" + (string)SpectrumSettings.Settings["-1", "Email"].Data;

                VersionsDescText += "\nCurrent Licence Expires:";
                // For example, an expiry of 1 January 1980 shows "Never"; any other date is
                // written with the day, the full month name and the year.
                if (GlobalCollection.ExpiryDate == OnceOffDate)
                    VersionsText += "\nNever";
                else
                    VersionsText += "\n" + GlobalCollection.ExpiryDate.ToString("dd MMMMMMMM yyyy");
                VersionsDescText += "\nCurrent Licence Type:";
                VersionsText += "\n" + StaticMethods.LicenseType;
            }
            catch (Exception ex)
            {
                // Failures in the licence section go to errtext instead of being shown on screen.
                errtext += System.DateTime.Now.ToString("dd/MMMMM/yyyy HH:mm:ss Error: " + ex.ToString());
            }
        }


        /// <summary>
        /// Both columns use HeaderFont and start at the same height, so matching lines line up
        /// across x positions 30 and 300.
        /// </summary>
        private void VersionPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawString(VersionsDescText, HeaderFont, Brushes.Black, 30f, 60f);
            e.Graphics.DrawString(VersionsText, HeaderFont, Brushes.Black, 300f, 60f);
        }

        private void CheckLicence()
        {

        }

        private void lblLicence_Click(object sender, EventArgs e)
        {
            if (Error != "")
                MessageBox.Show(Error);
        }

        /// <summary>
        /// Runs UpdateLicence on a separate thread so the service call does not block the UI; its
        /// status text reaches the label through UpdateStatusLabel.
        /// </summary>
        public void StartUpdateLicence()
        {
            Thread thread = new Thread(new ThreadStart(UpdateLicence));
            thread.Name = "Licence Update Thread";
            thread.Start();
        }

        /// <summary>
        /// An empty serial means no licence is available and an unchanged serial means there is
        /// nothing new; otherwise the serial is decrypted, applied, saved and the display rebuilt.
        /// Any exception, from the service, the decryption or the date parse, is stored in Error
        /// and shown as a generic message.
        /// </summary>
        public void UpdateLicence()
        {
            try
            {
                Error = "";

                UpdateStatusLabel("Retrieving New Licence, Please Wait");

                string NewSerial =
                    StaticMethods.AuthService.GetSerialKey(WebServiceKey, GlobalCollection.MachineID);

                if (NewSerial == "")
                    UpdateStatusLabel("No Licences Are Available For This Computer");
                else if (NewSerial == GlobalCollection.SerialKey)
                    UpdateStatusLabel("No New Licences Available");
                else
                {
                    // The serial decrypts with the machine ID to a date string that must parse
                    // with DateTime.Parse; that date becomes the new expiry.
                    string NewText = VellaRel.Cryptography.Cryptography.Decrypt(NewSerial, GlobalCollection.MachineID);
                    GlobalCollection.ExpiryDate = DateTime.Parse(NewText);
                    GlobalCollection.SerialKey = NewSerial;
                    // The licence type saved is the current one, unchanged; only the serial is
                    // new.
                    UpdateSerial(NewSerial, StaticMethods.LicenseType);
                    UpdateStatusLabel("Licence Succesfully Retrieved and Updated");
                    UpdateVersionInfo();
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                Error = ex.Message;
                UpdateStatusLabel("An Error has Occured, Please Contact Support on 000 000 0000 for Assistance");
            }
        }

        /// <summary>
        /// Writes and saves both settings; any failure is swallowed, so UpdateLicence still reports
        /// success.
        /// </summary>
        private void UpdateSerial(string Serial, string LicenceType)
        {
            try
            {
                SpectrumSettings.Settings["-1", "SerialKey"].Data = Serial;
                SpectrumSettings.Settings["-1", "SerialKey"].Save();
                SpectrumSettings.Settings["-1", "LicenceType"].Data = LicenceType;
                SpectrumSettings.Settings["-1", "LicenceType"].Save();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Has the same signature as this MessageBox.Show overload so it can be passed to Invoke
        /// and run on the UI thread.
        /// </summary>
        private delegate DialogResult MessageBoxDelegate(string Text, string Caption, MessageBoxButtons btns, MessageBoxIcon ico);

        private void button1_Click(object sender, System.EventArgs e)
        {
            GetTransferCode();
        }
        /// <summary>
        /// Order matters: the code is requested, the stored serial is removed from the registry and
        /// the settings, the code is saved and mailed, and only after the mail finishes is the
        /// message shown and the application closed.
        /// </summary>
        private void GetTransferCode()
        {
            string WebServiceKey = "WEB_SERVICE_KEY";

            UpdateStatusLabel("Requesting Transfer Code");

            string TransferCode = StaticMethods.AuthService.GetTransferKey(WebServiceKey, GlobalCollection.MachineID);

            UpdateStatusLabel("Transfer Code Retrieved");
            try
            {
                RegistryAccess.DeleteValue("SerialKey");
            }
            catch
            {
            }

            SpectrumSettings.Settings["-1", "SerialKey"].Data = "";
            SpectrumSettings.Settings["-1", "SerialKey"].Save();
            SpectrumSettings.Settings["-1", "TransferCode"].Data = TransferCode;
            SpectrumSettings.Settings["-1", "TransferCode"].Save();
            MailSender mail = new MailSender();
            mail.SendEmailThreaded("admin@vendor.example",
                "reporting@vendor.example",
                "TransferCode Requested",
                "Email Address: " + GlobalCollection.EmailAddress + "\nMachine Number: " + GlobalCollection.MachineID +
                "\nTransfer Code: " + TransferCode + "\nDateTime: " + DateTime.Now.ToString(),
                "text", "");

            UpdateStatusLabel("Requesting Transfer mail notification");

            // Polls every 50 ms so the application does not close before the threaded mail has
            // finished sending.
            while (mail.Sending)
                Thread.Sleep(50);
            // Invoke runs the message box on the UI thread and waits until the user dismisses it,
            // so the close below happens only after OK.
            MessageBoxDelegate mbd = new MessageBoxDelegate(MessageBox.Show);
            this.Invoke(mbd, new object[] { "Licence Transfer Request Completed.\nPlease write down the following Transfer code: " + TransferCode +
                        "\n\nPlease Note:" +
                        "\nThe current Licence on this machine has been revoked, to activate this licence on any machine, please enter the Transfer Code in the Account Management screen." +
                        "\n\nThis Information will be mailed to " + GlobalCollection.EmailAddress + " within the next 24 hours" + 
                        "\n\nClick OK to exit Spectrum",
                        "Licence Transfer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk });

            StaticMethods.CloseApp("VersionPanel");
        }

        private delegate void TextDelegate(string Text);


        /// <summary>
        /// When called from a worker thread, the update is sent to the UI thread with Invoke, which
        /// waits until the label is set; otherwise it is set directly.
        /// </summary>
        private void UpdateStatusLabel(string Text)
        {
            if (this.InvokeRequired)
            {
                TextDelegate labdel = new TextDelegate(UpdateStatusLabelInvoked);
                this.Invoke(labdel, new object[] { Text });
            }
            else
                UpdateStatusLabelInvoked(Text);
        }

        private void UpdateStatusLabelInvoked(string Text)
        {
            lblStatus.Text = Text;
        }

        public void StartTransferThread()
        {
            Thread thread = new Thread(new ThreadStart(GetTransferCode));
            thread.Start();
        }

        /// <summary>
        /// Sends the current version number to the service on a new thread; the result appears in
        /// the status label.
        /// </summary>
        private void lblUpdateLastConnect_Click(object sender, EventArgs e)
        {
            Thread thread = new Thread(new ThreadStart(UpdateLastConnect));
            thread.Start();
        }
        private void UpdateLastConnect()
        {
            string WebServiceKey = "WEB_SERVICE_KEY";

            UpdateStatusLabel("Updating Last Connect");
            try
            {
                StaticMethods.AuthService.UpdateVersionNumber(WebServiceKey, GlobalCollection.MachineID, StaticMethods.VersionNumber);
                UpdateStatusLabel("Done");
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, is shown in the status label.
                UpdateStatusLabel("Error:\n" + ex.ToString());
            }
        }
   }
}
