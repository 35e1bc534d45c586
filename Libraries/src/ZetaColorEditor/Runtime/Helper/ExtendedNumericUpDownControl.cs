/*
 * NumericUpDown that raises ValueChanged as soon as a top-row digit key goes down, before the
 * typed text is committed. Its designer-built timer has a 300 ms interval and is wired to a Tick
 * handler with an empty body.
 */
using System;
using System.Windows.Forms;


namespace ZetaColorEditor.Runtime.Helper
{
    public class ExtendedNumericUpDownControl : NumericUpDown
    {
        private System.Windows.Forms.Timer changeTimer;
        private System.ComponentModel.IContainer components = null;

        #region Public Constructors

        public ExtendedNumericUpDownControl()
        {
            InitializeComponent();
            if (!DesignMode)
            {
            }
        }

        #endregion Public Constructors

        #region Private Methods

        private void changeTimer_Tick(object sender, EventArgs e)
        {
        }

        private void extendedNumericUpDownControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only D0 to D9 pass this check; numeric keypad digits fall outside that key range and
            // raise nothing.
            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
            {
                OnValueChanged(EventArgs.Empty);
            }
        }

        #endregion Private Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // components owns changeTimer, so disposing it here also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.changeTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // changeTimer
            // 
            this.changeTimer.Interval = 300;
            this.changeTimer.Tick += new System.EventHandler(this.changeTimer_Tick);
            // 
            // extendedNumericUpDownControl
            // 
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.extendedNumericUpDownControl_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Private Methods
    }
}
