/*
 * Shows the final wizard screen: the constructor turns off the automatic tooltip and sets the
 * title and a ScreenProgress of 1, and each showing sets the help text before calling the base
 * ScreenShown.
 */
using System.Windows.Forms;

namespace SetupWizard.Screens
{
    public partial class scrFinish : Screenbase
    {
        public scrFinish()
        {
            AutoShowTooltip = false;
            InitializeComponent();
            ScreenName = "Complete Setup Wizard";
            ScreenProgress = 1;
        }

        public override void ScreenShown()
        {
            UserHelp = "\nYour setup wizard is now complete.\n\nThe wizard can be rerun at any time by clicking Options on the Top toolbar within Spectrum";
            base.ScreenShown();
        }
    }
}
