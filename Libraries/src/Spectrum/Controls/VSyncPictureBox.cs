/*
 * A double-buffered PictureBox that reports the on-screen size of its image in Zoom mode.
 * CalculateRealImageSize scales the image by the smaller of the box-to-image height and width
 * ratios, matching how Zoom fits the whole image while keeping its aspect ratio, and caches the
 * result in realImageWidth and realImageHeight. The SizeChanged handler wired in
 * InitializeComponent and both getters refresh the cache whenever an image is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Spectrum.Controls
{
    public class VSyncPictureBox : PictureBox
    {
        private IContainer components = null;
        /// <summary>
        /// -1 means not yet computed; the getters recompute on each read while an image is set.
        /// </summary>
        internal float realImageWidth = -1f;
        internal float realImageHeight = -1f;

        public float RealImageWidth
        {
            get
            {
                // Recomputes on every read while an image is set, so the value follows the current
                // box size.
                if (realImageWidth == -1f || Image != null)
                    CalculateRealImageSize();
                return realImageWidth;
            }
        }

        public float RealImageHeight
        {
            get
            {
                if (realImageHeight == -1f || Image != null)
                    CalculateRealImageSize();
                return realImageHeight;
            }
        }

        public VSyncPictureBox()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        private void VSyncPictureBox_SizeChanged(object sender, EventArgs e)
        {
            if (Image != null)
            {
                CalculateRealImageSize();
            }
        }

        /// <summary>
        /// Only Zoom mode updates the cached values; in other modes they keep whatever was last
        /// computed. For example, a 200x100 box showing a 400x400 image gives a height ratio of
        /// 0.25 and a width ratio of 0.5, so the smaller ratio wins and the image occupies 100x100.
        /// </summary>
        public void CalculateRealImageSize()
        {
            if (this.SizeMode == PictureBoxSizeMode.Zoom)
            {
                float heightScaleRatio = (float)this.Height / (float)Image.Height;
                float widthScaleRatio = (float)this.Width / (float)Image.Width;

                if (heightScaleRatio < widthScaleRatio)
                {
                    realImageWidth = (float)Image.Width * heightScaleRatio;
                    realImageHeight = (float)Image.Height * heightScaleRatio;
                }
                else
                {
                    realImageWidth = (float)Image.Width * widthScaleRatio;
                    realImageHeight = (float)Image.Height * widthScaleRatio;
                }
            }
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
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.SizeChanged += new System.EventHandler(this.VSyncPictureBox_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
