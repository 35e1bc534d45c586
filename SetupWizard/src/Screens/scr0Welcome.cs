/*
 * Shows the wizard's welcome screen, setting its title on construction and, on each showing, a
 * 15-second tooltip and help text before calling the base ScreenShown.
 */
using System.Windows.Forms;

namespace SetupWizard.Screens
{
    public partial class scr0Welcome : Screenbase
    {
        public scr0Welcome()
        {
            InitializeComponent();
            ScreenName = "Welcome to the Spectrum Setup Wizard";
            
        }

        public override void ScreenShown()
        {
            this.ShowTooltipSecs = 15F;
            HelpDesc = "Help                                            ";
            UserHelp = "\nMove your mouse pointer over this icon at any time during the setup wizard for additional help.\n\nShould you wish Launch Spectrum at anytime, Click Finish.";
            
            base.ScreenShown();
        }
    }
}
