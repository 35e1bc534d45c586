using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SetupWizard
{
    /// <summary>
    /// Base of every wizard screen: its name, progress and help, and its own settings.
    /// </summary>
    public class Screenbase : UserControl
    {
        /// <summary>
        /// Title shown above the screen.
        /// </summary>
        public String ScreenName = "";
        /// <summary>
        /// How far through the wizard this screen is, 0 to 1; 0 lets the wizard use the screen's place.
        /// </summary>
        public float ScreenProgress = 0;
        /// <summary>
        /// Seconds the help tooltip stays up when shown on its own.
        /// </summary>
        public float ShowTooltipSecs = 5F;
        /// <summary>
        /// Title of the help tooltip.
        /// </summary>
        public String HelpDesc = "Help";
        /// <summary>
        /// Text of the help tooltip.
        /// </summary>
        public String UserHelp = "";
        /// <summary>
        /// Whether the help tooltip shows by itself when the screen is shown.
        /// </summary>
        public bool AutoShowTooltip = true;
        /// <summary>
        /// User whose settings the screen reads and saves, -1 = root setting.
        /// </summary>
        public String CurUserID = "-1";

        private List<Setting> Settings = new List<Setting>();

        /// <summary>
        /// The screen's setting of that name, created when first asked for.
        /// </summary>
        public Setting this[String Name]
        {
            get
            {
                foreach (Setting s in Settings)
                    if (s.Name == Name)
                        return s;
                Setting newSetting = new Setting(Name);
                Settings.Add(newSetting);
                return newSetting;
            }
        }

        /// <summary>
        /// Called each time the wizard shows the screen.
        /// </summary>
        public virtual void ScreenShown()
        {
        }

        /// <summary>
        /// Called when Next is clicked on the screen; false keeps the wizard on it.
        /// </summary>
        public virtual bool NextClicked()
        {
            return true;
        }

        /// <summary>
        /// Stores the screen's choices.
        /// </summary>
        public virtual void SaveSettings()
        {
        }
    }
}
