/*
 * Hosts an anaglyph color editor in an options panel for the current user's light and dark green
 * and red colors. InitPanel builds the editor from the profile and flags edits, SaveChanges copies
 * its colors into GlobalCollection, and SaveSql writes the profile's colors back to that user's
 * row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZetaColorEditor;

namespace Spectrum.Controls.Options.Panels
{
	/// <summary>
	/// Summary description for AnaglyphCalibration.
	/// </summary>
	public class AnaglyphCalibration : OptionsPanel
	{
		/// <summary>
		/// Null until InitPanel creates it, so resizing and saving do nothing before then.
		/// </summary>
		private ZetaColorEditor.Runtime.InternalControls.CustomColorEditorUserControl ColorControl=null;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AnaglyphCalibration()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Each color is stored as its 32-bit ARGB integer from ToArgb, read from CurUserProfile
		/// rather than from the editor, and the WHERE clause limits the update to the current
		/// user's row.
		/// </summary>
		public override string SaveSql
		{
			get
			{
				string sql="UPDATE Users SET "+" LightGreen = "+GlobalCollection.CurUserProfile.LightGreen.ToArgb()+", LightRed = "+GlobalCollection.CurUserProfile.LightRed.ToArgb()+", DarkGreen = "+GlobalCollection.CurUserProfile.DarkGreen.ToArgb()+", DarkRed = "+GlobalCollection.CurUserProfile.DarkRed.ToArgb();
				sql +=" WHERE UserID = "+GlobalCollection.CurUserProfile.UserID;
				return sql;
			}
		}


		private void ColorControl_Load(object sender, System.EventArgs e)
		{
		
		}

		public override void SaveChanges()
		{
			if (ColorControl!=null)
			{
				GlobalCollection.LightGreen = ColorControl.LightGreen;
				GlobalCollection.LightRed = ColorControl.LightRed;
				GlobalCollection.DarkGreen = ColorControl.DarkGreen;
				GlobalCollection.DarkRed = ColorControl.DarkRed;
			}
		}

		/// <summary>
		/// Raised by the editor on each color edit, so any edit sets Changed.
		/// </summary>
		private void ColorControl_OnColorChanged()
		{
			Changed=true;
		}

		/// <summary>
		/// Keeps the editor 40 pixels narrower and 118 pixels shorter than the panel, so at the
		/// designer size of 1016 by 664 it becomes 976 by 546.
		/// </summary>
		private void AnaglyphCalibration_SizeChanged(object sender, System.EventArgs e)
		{
			if (ColorControl!=null)
			{
				ColorControl.Width=Width-40;
				ColorControl.Height=Height-118;
			}
		}

		private void AnaglyphCalibration_Load(object sender, System.EventArgs e)
		{
		
		}

		public void InitPanel()
		{
			// Clearing first lets InitPanel run again without stacking a second editor.
			Controls.Clear();
			ColorControl=new ZetaColorEditor.Runtime.InternalControls.CustomColorEditorUserControl();
			ColorControl.OnColorChanged+=new ZetaColorEditor.Runtime.InternalControls.CustomColorEditorUserControl.ColorChanged(ColorControl_OnColorChanged);
			ColorControl.LightGreen = GlobalCollection.CurUserProfile.LightGreen;
			ColorControl.LightRed = GlobalCollection.CurUserProfile.LightRed;
			ColorControl.DarkGreen = GlobalCollection.CurUserProfile.DarkGreen;
			ColorControl.DarkRed = GlobalCollection.CurUserProfile.DarkRed;
			// Placed 10 pixels in and 100 down, with the same size offsets as the resize handler.
			ColorControl.Location = new Point(10,100);
			ColorControl.Width = Width - 40;
			ColorControl.Height = Height-118;
			this.Controls.Add(ColorControl);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AnaglyphCalibration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScroll = true;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.HeaderMessage = "Anaglyph Calibration";
			this.MinimumSize = new System.Drawing.Size(60, 60);
			this.Name = "AnaglyphCalibration";
			this.Size = new System.Drawing.Size(1016, 664);
			this.SizeChanged += new EventHandler(AnaglyphCalibration_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
