/*
 * Calibrates the on-screen pixel size for the patient monitor and edits related display settings.
 * PaintBackground draws a bar whose pixel size is the millimetre values from numBarHeight and
 * numBarWidth divided by PixelSize, so the user can check it with a ruler. The user adjusts
 * numPixelSize by typing, with arrows, or with the mouse wheel through MouseScroll, and each
 * change goes through UpdatePixelSize, which writes the shared GlobalCollection.PixelSize and
 * repaints. MonitorSettings_Load fills the controls from the current profile and GlobalCollection.
 * SaveChanges pushes the values to GlobalCollection and per-user SpectrumSettings, and SaveSql
 * builds an UPDATE for the user's row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

using Libraries;

namespace Spectrum.Controls.Options.Panels
{
    public partial class MonitorSettings : OptionsPanel
    {
        public MonitorSettings()
        {
            InitializeComponent();
            // The resolution label shows the primary monitor's size as read at construction, not
            // when the panel is later shown.
            lblRes.Text = SystemInformation.PrimaryMonitorSize.Width + " x " + SystemInformation.PrimaryMonitorSize.Height;
            this.Dock = DockStyle.Fill;
            HeaderMessage = "Select the Size of the Monitor the Patient will be tested on,\n and compare Bar Height with a Ruler";
        }

        /// <summary>
        /// MonSize is filled from the profile in MonitorSettings_Load and read by CalculatePixSize
        /// and SaveSql; BarHeight and BarWidth are recomputed on every paint.
        /// </summary>
        string MonSize = "";
        float BarHeight = 10;
        float BarWidth = 10;

        public override void PaintBackground(Graphics gfx)
        {
            base.PaintBackground(gfx);

            // Converts millimetres to pixels: with an 80 mm bar and PixelSize 0.25, the bar is 320
            // px tall.
            BarHeight = ((float)numBarHeight.Value / (float)PixelSize);
            BarWidth = ((float)numBarWidth.Value / (float)PixelSize);

            gfx.FillRectangle(Brushes.Black, new Rectangle(40, 80, (int)BarWidth, (int)BarHeight));
            // The lines form a dimension marker right of the bar: a top tick, a vertical line with
            // a gap between y 165 and 296 for the label, and a bottom tick at the bar's lower
            // edge.
            gfx.DrawLine(Pens.Black, new PointF(40 + BarWidth, 80), new PointF(66 + BarWidth, 80));
            gfx.DrawLine(Pens.Black, new PointF(50 + BarWidth, 80), new PointF(50 + BarWidth, 165));
            gfx.DrawLine(Pens.Black, new PointF(50 + BarWidth, 296), new PointF(50 + BarWidth, 79 + BarHeight));
            gfx.DrawLine(Pens.Black, new PointF(40 + BarWidth, 79 + BarHeight), new PointF(60 + BarWidth, 79 + BarHeight));
            // After a 90 degree rotation, drawing point (x, y) lands on screen at (-y, x), so the
            // label at (170, -58 - BarWidth) appears at screen x 58 + BarWidth, y 170, running
            // downward inside the gap in the vertical line.
            gfx.RotateTransform(90);
            gfx.DrawString("Measure Height:   " + numBarHeight.Value + "mm", new Font("Calibri", 8.4f), Brushes.Black, 170, -58 - BarWidth);
        }

        /// <summary>
        /// Takes the square root of physical area over pixel count, giving millimetres per pixel
        /// for square pixels: a 17" entry is 335 × 267 = 89445 mm², and at 1280 × 1024 = 1310720 px
        /// that gives about 0.2612. Setting numPixelSize then raises ValueChanged, which runs
        /// UpdatePixelSize.
        /// </summary>
        public void CalculatePixSize()
        {
            float Total = SystemInformation.PrimaryMonitorSize.Height * SystemInformation.PrimaryMonitorSize.Width;
            float TotalMilimeters = GetPhysicalMillimeterCount(MonSize);
            PixelSize = (float)(Math.Sqrt(TotalMilimeters) / Math.Sqrt(Total)); ;
            numPixelSize.Value = (decimal)PixelSize;
        }

        /// <summary>
        /// Returns physical area in mm² for a size label; keys must match exactly, including the
        /// trailing inch quote and the comma in "20,1\"". Any other string, including empty, gets
        /// the default 358.5 × 296.5.
        /// </summary>
        private float GetPhysicalMillimeterCount(string MonitorInches)
        {
            SizeF PhysicalSize = new SizeF();
            switch (MonitorInches)
            {
                case "15\"":
                    PhysicalSize.Width = 304;
                    PhysicalSize.Height = 228;
                    break;
                case "17\"":
                    PhysicalSize.Width = 335;
                    PhysicalSize.Height = 267;
                    break;
                case "19\"":
                    PhysicalSize.Width = 409;
                    PhysicalSize.Height = 254;
                    break;
                case "20\"":
                    PhysicalSize.Width = 408;
                    PhysicalSize.Height = 306;
                    break;
                case "20,1\"":
                    PhysicalSize.Width = 433;
                    PhysicalSize.Height = 271;
                    break;
                case "22\"":
                    PhysicalSize.Width = 474;
                    PhysicalSize.Height = 296;
                    break;
                case "24\"":
                    PhysicalSize.Width = 518;
                    PhysicalSize.Height = 325;
                    break;
                case "26\"":
                    PhysicalSize.Width = 582;
                    PhysicalSize.Height = 376;
                    break;
                case "28\"":
                    PhysicalSize.Width = 594;
                    PhysicalSize.Height = 371;
                    break;
                case "30\"":
                    PhysicalSize.Width = 642;
                    PhysicalSize.Height = 401;
                    break;
                default:
                    PhysicalSize.Width = 358.5f;
                    PhysicalSize.Height = 296.5f;
                    break;
            }
            return (float)(PhysicalSize.Width * PhysicalSize.Height);
        }

        private void cmbMonSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalculatePixSize();
            this.Invalidate();
        }

        public override void MouseScroll(MouseEventArgs e)
        {
            // Each wheel notch moves calibration by 0.0005 mm. Only a value within numPixelSize's
            // Minimum and Maximum is written; its ValueChanged then range-checks it, sets
            // PixelSize and marks the panel changed.
            float PS = PixelSize;
            // A Delta of zero is treated like a downward notch.
            if (e.Delta > 0)
            {
                PS += .0005f;
            }
            else
            {
                PS -= .0005f;
            }
            if ((decimal)PS >= numPixelSize.Minimum && (decimal)PS <= numPixelSize.Maximum)
                numPixelSize.Value = (decimal)PS;
            this.Invalidate();
        }
        
        private void numPixelSize_ValueChanged(object sender, EventArgs e)
        {
            UpdatePixelSize();
        }

        /// <summary>
        /// Shared by ValueChanged and KeyUp. A value at or below 0.0001 keeps the previous
        /// PixelSize, leaves Changed as it was and only shows the error.
        /// </summary>
        private void UpdatePixelSize()
        {
            float PS = 0;
            PS = (float)numPixelSize.Value;
            if(PS > .0001)
            {
                lblErrorVal.Text = "";
                PixelSize = PS;
                this.Invalidate();
                Changed = true;
            }
            else
            {
                lblErrorVal.Text = "Invalid Value Entered";
            }
        }

        /// <summary>
        /// Both bar spin boxes use this handler, so the instruction text always quotes the current
        /// bar height.
        /// </summary>
        private void numLetterHeight_ValueChanged(object sender, EventArgs e)
        {
            lblMeasure.Text = "Measure the Bar Height with a Ruler, and if the Height is not exactly "
                + numBarHeight.Value + "mm, then click in the field below and use the Mouse Wheel or Arrows to fine tune the pixel size until the bar is exactly " + numBarHeight.Value + "mm";
            this.Invalidate();
        }

        private void txtDist_TextChanged(object sender, EventArgs e)
        {
            int x;

            // Text that does not parse, including an empty box, shows the error and leaves Changed
            // as it was.
            if (int.TryParse(((TextBox)sender).Text, out x))
            {
                // Both distance boxes share this handler, so both accept only whole millimetres
                // from 1000 to 8000. An out-of-range entry only shows the error and does not block
                // saving.
                if (x > 8000 || x < 1000)
                    lblErrorVal.Text = "Monitor Distance must be\n between 1000mm - 8000mm";
                else
                {
                    lblErrorVal.Text = "";
                    Changed = true;
                }
            }
            else
            {
                lblErrorVal.Text = "Invalid Value Entered";
            }
        }
        
        #region "Event Handling"
        private void MonitorSettings_Load(object sender, EventArgs e)
        {
            // Setting the bar height first raises numLetterHeight_ValueChanged, which rewrites the
            // instructions for 80 mm.
            numBarHeight.Value = 80;
            // PixelSize is read before any control is set, and is written back into numPixelSize
            // last.
            float LH = PixelSize;
            chkMirror.Checked = GlobalCollection.CurUserProfile.MirrorLetters;
            chkMirrorPatient.Checked = GlobalCollection.CurUserProfile.MirrorPatientScreen;
            MonSize = GlobalCollection.CurUserProfile.MonitorSize;
            // Setting these texts raises txtDist_TextChanged, which sets Changed when a distance
            // lies from 1000 to 8000.
            txtMonitorDistance.Text = GlobalCollection.MonitorDistance.ToString();
            txtWheelChairDistance.Text = GlobalCollection.WheelChairDistance.ToString();
            numPixelSize.Value = (decimal)LH;
        }

        /// <summary>
        /// If either distance box fails to parse, the method returns before anything is written.
        /// </summary>
        public override void SaveChanges()
        {
            int monitorDistance, wheelChairDistance;
            if (!int.TryParse(txtMonitorDistance.Text, out monitorDistance) || !int.TryParse(txtWheelChairDistance.Text, out wheelChairDistance))
            {
                lblErrorVal.Text = "Invalid Value Entered";
                return;
            }
            GlobalCollection.SetMirrorLetters(chkMirror.Checked);
            GlobalCollection.SetMirrorPatientScreen(chkMirrorPatient.Checked);
            // Both distance boxes are parsed before any global setter runs.
            GlobalCollection.SetMonitorDistance(monitorDistance);
            GlobalCollection.SetWheelChairDistance(wheelChairDistance);
            GlobalCollection.SetPixelSize((float)numPixelSize.Value);
            
            // PixelHeight and PixelWidth both receive the same numPixelSize value.
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PixelHeight"].Data = StaticMethods.FloatToString((float)numPixelSize.Value);
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PixelHeight"].SaveAsUser(GlobalCollection.CurUserProfile.UserID.ToString());

            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PixelWidth"].Data = StaticMethods.FloatToString((float)numPixelSize.Value);
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "PixelWidth"].SaveAsUser(GlobalCollection.CurUserProfile.UserID.ToString());

            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RoomDistance"].Data = monitorDistance;
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "RoomDistance"].SaveAsUser(GlobalCollection.CurUserProfile.UserID.ToString());

            // Mirror flags are stored in SpectrumSettings as "Yes" or "No", but in SaveSql as
            // 'True' or 'False'.
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MirrorLetters"].Data = chkMirror.Checked ? "Yes" : "No";
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MirrorLetters"].SaveAsUser(GlobalCollection.CurUserProfile.UserID.ToString());

            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MirrorPatientScreen"].Data = chkMirrorPatient.Checked ? "Yes" : "No";
            SpectrumSettings.Settings[GlobalCollection.CurUserProfile.UserID.ToString(), "MirrorPatientScreen"].SaveAsUser(GlobalCollection.CurUserProfile.UserID.ToString());
        }

        /// <summary>
        /// Apart from MonSize, every value is read from CurUserProfile, not from the controls. In
        /// MonSize, double quotes become "inch" before apostrophes are doubled, so 17" is written
        /// as '17inch'.
        /// </summary>
        public override string SaveSql
        {
            get
            {
                string ret = "UPDATE Users SET ";

                ret += " MonitorDistance = " + GlobalCollection.CurUserProfile.MonitorDistance;
                ret += ", MonSize = '" + MonSize.Replace("\"", "inch").Replace("'", "''") + "'";
                ret += ", MirrorLetters = " + (GlobalCollection.CurUserProfile.MirrorLetters ? "'True'" : "'False'");
                ret += ", MirrorPatientScreen = " + (GlobalCollection.CurUserProfile.MirrorPatientScreen ? "'True'" : "'False'");
                ret += ", PixelSize = " + StaticMethods.FloatToString(GlobalCollection.CurUserProfile.PixelSize);
                ret += ", WheelChairDistance = " + GlobalCollection.CurUserProfile.WheelChairDistance;
                ret += " WHERE UserID = " + GlobalCollection.CurUserProfile.UserID; ;
                return ret;
            }
        }

        /// <summary>
        /// Wraps the shared GlobalCollection.PixelSize, so every write here takes effect in that
        /// shared value at once.
        /// </summary>
        private float PixelSize
        {
            get
            {
                return GlobalCollection.PixelSize;
            }
            set
            {
                GlobalCollection.PixelSize = value;
            }

        }

        private void numPixelSize_KeyUp(object sender, KeyEventArgs e)
        {
            UpdatePixelSize();
        }

        #endregion


    }
}
