/*
 * A FlowLayoutPanel subclass whose constructor turns on user painting, repainting on resize, and
 * double-buffered painting done entirely in WM_PAINT; it adds no layout behaviour of its own.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Libraries.Controls
{
    //A VERY simple derivative of a flow layout panel which has double buffering.
    public class VSyncFlowPanel : System.Windows.Forms.FlowLayoutPanel
    {
        private System.ComponentModel.IContainer components = null;

        public VSyncFlowPanel()
        {
            InitializeComponent();
            // AllPaintingInWmPaint skips the separate background-erase step, which together with
            // DoubleBuffer avoids flicker while child controls are laid out.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
