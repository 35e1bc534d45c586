/*
 * Lets the user enter, test and save proxy details for the licensing web service. Test starts a
 * worker thread that runs TestProxy, which installs a WebProxy on the shared AuthService and makes
 * one service call, reporting back through UpdateStatusText. Button state and status text are
 * passed to the UI thread through Control.Invoke. OK writes the fields to SpectrumSettings under
 * the "-1" keys, which LoadSettings reads back to fill the form.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;

namespace Licencing
{
    public partial class dlgProxyConfig : Form
    {
        /// <summary>
        /// These delegate types let the worker thread hand UI updates to Control.Invoke.
        /// </summary>
        private delegate void TextDelegate(String Text);
        private delegate void BoolDelegate(bool Value);

        private String WebServiceKey = "YOUR_WEB_SERVICE_KEY";
        private String emailAddress = "";

        public dlgProxyConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Invoke is synchronous, so the worker waits until the buttons have actually changed
        /// before it carries on.
        /// </summary>
        void SetInteractionState(bool State)
        {
            if (this.InvokeRequired)
            {
                BoolDelegate BD = new BoolDelegate(SetInteractionStateInvoked);
                this.Invoke(BD, new object[] { State });
            }
            else
                SetInteractionStateInvoked(State);
        }

        /// <summary>
        /// Only the three buttons are toggled; the text fields and checkbox stay editable while a
        /// test runs.
        /// </summary>
        void SetInteractionStateInvoked(bool State)
        {
            btnOKProxy.Enabled = State;
            btnCancelProxy.Enabled = State;
            btnTestProxy.Enabled = State;
        }

        /// <summary>
        /// Runs on the worker thread. The proxy is set on the shared AuthService before the call
        /// and is left in place whatever the outcome, so later calls through that service also use
        /// it.
        /// </summary>
        void TestProxy()
        {
            SetInteractionState(false);

            int Port;

            try
            {
                // A port that does not parse falls back to the address-only constructor: "8080"
                // gives (address, 8080), while "abc" gives the address alone. An exception from
                // WebProxy goes to the outer catch.
                if (Int32.TryParse(txtProxyPort.Text, out Port))
                    Libraries.StaticMethods.AuthService.Proxy = new WebProxy(txtProxyAddress.Text, Port);
                else
                    Libraries.StaticMethods.AuthService.Proxy = new WebProxy(txtProxyAddress.Text);

                if (chkProxyAuth.Checked)
                {
                    // Only a domain longer than one character is used, so "A" produces the
                    // two-argument credential.
                    if (txtProxyDomain.Text.Length > 1)
                        Libraries.StaticMethods.AuthService.Proxy.Credentials = new NetworkCredential(txtProxyUsername.Text, txtProxyPassword.Text, txtProxyDomain.Text);
                    else
                        Libraries.StaticMethods.AuthService.Proxy.Credentials = new NetworkCredential(txtProxyUsername.Text, txtProxyPassword.Text);
                }

                // The inner try tells a failed service call ("Failed") apart from a proxy that
                // could not be built.
                try
                {
                    UpdateStatusText("Testing Proxy....");
                    Libraries.StaticMethods.AuthService.UserExists(WebServiceKey, emailAddress);
                    UpdateStatusText("Success\nClick on OK to save changes");
                }
                catch
                {
                    UpdateStatusText("Failed");
                }
            }
            catch
            {
                UpdateStatusText("Invalid Proxy Details");
            }

            // Both catches swallow their exceptions, so the buttons are re-enabled after every
            // outcome.
            SetInteractionState(true);
        }

        void UpdateStatusText(String Text)
        {
            if (this.InvokeRequired)
            {
                TextDelegate TD = new TextDelegate(UpdateStatusTextInvoked);
                this.Invoke(TD, new object[] { Text });
            }
            else
                UpdateStatusTextInvoked(Text);
        }

        void UpdateStatusTextInvoked(String Text)
        {
            lblProxyTest.Text = Text;
        }

        private void chkProxyAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Chained assignment: all seven controls follow the checkbox state together.
            label10.Enabled = label17.Enabled =
                txtProxyPassword.Enabled = txtProxyUsername.Enabled =
                label21.Enabled = label20.Enabled =
                txtProxyDomain.Enabled = chkProxyAuth.Checked;
        }

        private void btnTestProxy_Click(object sender, EventArgs e)
        {
            // IsBackground is not set, so this is a foreground thread and the process stays alive
            // until the test returns.
            Thread ThreadTest = new Thread(TestProxy);
            ThreadTest.Name = "Proxy Test Thread";
            ThreadTest.Start();
        }

        private void btnOKProxy_Click(object sender, EventArgs e)
        {
            try
            {
                // Ends ShowDialog; a plain Hide leaves the owner disabled under Mono.
                this.DialogResult = DialogResult.OK;

                // Nothing is saved unless the address is non-empty and the port is an integer; the
                // credentials are saved only when authentication is checked.
                if (VerifyInput())
                {
                    Libraries.SpectrumSettings.Settings["-1", "ProxyAddress"].Data = txtProxyAddress.Text;
                    Libraries.SpectrumSettings.Settings["-1", "ProxyAddress"].Save();

                    Libraries.SpectrumSettings.Settings["-1", "ProxyPort"].Data = txtProxyPort.Text;
                    Libraries.SpectrumSettings.Settings["-1", "ProxyPort"].Save();

                    if (chkProxyAuth.Checked)
                    {
                        Libraries.SpectrumSettings.Settings["-1", "ProxyDomain"].Data = txtProxyDomain.Text;
                        Libraries.SpectrumSettings.Settings["-1", "ProxyDomain"].Save();

                        Libraries.SpectrumSettings.Settings["-1", "ProxyUser"].Data = txtProxyUsername.Text;
                        Libraries.SpectrumSettings.Settings["-1", "ProxyUser"].Save();

                        Libraries.SpectrumSettings.Settings["-1", "ProxyPwd"].Data = txtProxyPassword.Text;
                        Libraries.SpectrumSettings.Settings["-1", "ProxyPwd"].Save();
                    }
                }
            }
            catch { }
        }

        private bool VerifyInput()
        {
            if (txtProxyAddress.Text == "")
                return false;

            try
            {
                // Parse throws on empty, non-numeric or out-of-range text, as with "99999999999",
                // but "70000" passes because no port range is checked.
                Int32.Parse(txtProxyPort.Text);
            }
            catch { return false; }

            return true;
        }

        private void btnCancelProxy_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The first setting that fails to load or cast ends the method, and every later field
        /// keeps its previous text.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                txtProxyAddress.Text = (String)Libraries.SpectrumSettings.Settings["-1", "ProxyAddress"].Data;
                txtProxyPort.Text = (String)Libraries.SpectrumSettings.Settings["-1", "ProxyPort"].Data;
                txtProxyDomain.Text = (String)Libraries.SpectrumSettings.Settings["-1", "ProxyDomain"].Data;
                txtProxyUsername.Text = (String)Libraries.SpectrumSettings.Settings["-1", "ProxyUser"].Data;
                txtProxyPassword.Text = (String)Libraries.SpectrumSettings.Settings["-1", "ProxyPwd"].Data;

                // Setting Checked raises CheckedChanged, which enables the credential fields; an
                // empty stored domain leaves authentication unchecked.
                if (txtProxyDomain.Text != "")
                    chkProxyAuth.Checked = true;
            }
            catch { }
        }
    }
}
