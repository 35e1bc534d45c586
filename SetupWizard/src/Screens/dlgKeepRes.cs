/*
 * Shows a borderless dialog that asks whether to keep resolution changes and closes itself with a
 * result of No if neither button is pressed within WaitTime milliseconds. Loading the form starts
 * a background thread that counts down, rewriting the label through SetLabelText, which moves each
 * update onto the UI thread. The button handlers and the thread share the RunThreads flag:
 * clearing it ends the loop, and a countdown that runs out posts TimeoutClose to the UI thread
 * instead.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SetupWizard.Properties;
using Libraries;

namespace SetupWizard.Screens
{
    public partial class dlgKeepRes : Form
    {
        /// <summary>
        /// Countdown length in milliseconds; the loop advances 50 ms per pass, so the default of
        /// 10000 takes 200 passes and first shows "10s".
        /// </summary>
        public int WaitTime = 10000;
        bool RunThreads = false;
        public dlgKeepRes()
        {
            InitializeComponent();
        }

        private void dlgKeepRes_Load(object sender, EventArgs e)
        {
            // The countdown thread is started from Load, so the timer only begins once the form is
            // loading rather than when it is constructed.
            Thread T = new Thread(WaitForClose);
            T.Start();
        }
        private void btnYes_Click(object sender, EventArgs e)
        {
            RunThreads = false;
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            RunThreads = false;
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private delegate void TextDelegate(string Text);

        /// <summary>
        /// When called from the countdown thread, Invoke blocks that thread until the label has
        /// been updated on the UI thread.
        /// </summary>
        private void SetLabelText(string Text)
        {
            if (this.InvokeRequired)
            {
                TextDelegate TD = new TextDelegate(SetLabelTextInvoked);
                this.Invoke(TD, Text);
            }
            else
                SetLabelTextInvoked(Text);
        }
        private void SetLabelTextInvoked(string Text)
        {
            lblMessage.Text = Text;
        }

        void WaitForClose()
        {
            RunThreads = true;
            int TCounter = 0;
            // Integer division truncates the remaining seconds: at TCounter 1250 the label shows
            // (10000 - 1250) / 1000 = 8s.
            while (RunThreads && TCounter < WaitTime)
            {
                SetLabelText("Keep Resolution Changes?" + Environment.NewLine + 
                    "Changes will be reverted in " + (WaitTime - TCounter) / 1000 + "s");
                Thread.Sleep(50);
                TCounter += 50;
            }
            // Reaching here with the flag still set means the time ran out without a button press;
            // BeginInvoke queues the close without waiting, and an InvalidOperationException from
            // it is ignored.
            if (RunThreads)
            {
                try { BeginInvoke(new VoidDelegate(TimeoutClose)); }
                catch (InvalidOperationException) { }
            }
            RunThreads = false;
        }

        private delegate void VoidDelegate();

        private void CloseWindow()
        {
            if (this.Visible)
                if (this.InvokeRequired)
                    Invoke(new VoidDelegate(this.Close));
                else
                    CloseWindowInvoked();
        }
        private void CloseWindowInvoked()
        {
            this.Close();
        }
        private void TimeoutClose()
        {
            // A button may have set DialogResult before this queued call runs; returning early
            // keeps the user's choice instead of overwriting it with No.
            if (this.DialogResult != System.Windows.Forms.DialogResult.None) return;
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }
    }
}
