using System;
using System.Windows.Forms;
using SetupWizard.Screens;
using Libraries;

namespace SetupWizard
{
    /// <summary>
    /// Shows the wizard's screens in order with Back, Next and Finish.
    /// </summary>
    public partial class dlgSetupWizard : Form
    {
        private Screenbase[] Screens;
        private int CurScreen = -1;

        public dlgSetupWizard()
        {
            InitializeComponent();
            Screens = new Screenbase[] { new scr0Welcome(), new scr1Region(), new scrFinish() };
            ShowScreen(0);
        }

        private void ShowScreen(int Index)
        {
            Screenbase Screen = Screens[Index];
            CurScreen = Index;
            pnlScreen.Controls.Clear();
            Screen.Dock = DockStyle.Fill;
            pnlScreen.Controls.Add(Screen);
            Screen.ScreenShown();

            lblScreenName.Text = Screen.ScreenName;
            float Progress = Screen.ScreenProgress;
            if (Progress == 0) Progress = (float)Index / (Screens.Length - 1);
            prgProgress.Value = (int)(Progress * prgProgress.Maximum);
            btnBack.Enabled = Index > 0;
            btnNext.Enabled = Index < Screens.Length - 1;

            ttHelp.ToolTipTitle = Screen.HelpDesc;
            ttHelp.SetToolTip(lblHelp, Screen.UserHelp);
            if (Screen.AutoShowTooltip && Visible)
                ttHelp.Show(Screen.UserHelp, lblHelp, (int)(Screen.ShowTooltipSecs * 1000));
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            ShowScreen(CurScreen - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (Screens[CurScreen].NextClicked())
                ShowScreen(CurScreen + 1);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            Screens[CurScreen].SaveSettings();
            SpectrumSettings.Settings["-1", "WizardRun"].Data = "Yes";
            SpectrumSettings.Settings["-1", "WizardRun"].Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dlgSetupWizard_Shown(object sender, EventArgs e)
        {
            Screenbase Screen = Screens[CurScreen];
            if (Screen.AutoShowTooltip)
                ttHelp.Show(Screen.UserHelp, lblHelp, (int)(Screen.ShowTooltipSecs * 1000));
        }
    }
}
