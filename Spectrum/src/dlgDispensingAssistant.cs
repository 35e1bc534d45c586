/*
 * Wraps the lens recommendation screen in a dialog and relays its exit and print-image requests to
 * the dialog's own events, so a caller subscribes to the dialog instead of the inner control.
 * SetSettings copies a semicolon-separated settings string onto the screen's design, coating,
 * transitions and environment properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Spectrum
{
	/// <summary>
	/// Summary description for dlgDispensingAssistant.
	/// </summary>
	public class dlgDispensingAssistant : System.Windows.Forms.Form
	{
		public Clarity.scrLensRecommendation scrLensRecommendation1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public dlgDispensingAssistant()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// LoadData must follow InitializeComponent, which is where the screen is created.
			scrLensRecommendation1.LoadData();
			scrLensRecommendation1.PrintImageRequested += new Clarity.scrLensRecommendation.PrintImageRequestDelegate(scrLensRecommendation1_PrintImageRequested);
			scrLensRecommendation1.Exiting += new Clarity.scrLensRecommendation.VoidDelegate(scrLensRecommendation1_Exiting);
		}
		private void scrLensRecommendation1_Exiting() 
		{
			if (Exiting!=null) Exiting();
		}
		/// <summary>
		/// Returns null when nothing subscribes to PrintImageRequested.
		/// </summary>
		private Image scrLensRecommendation1_PrintImageRequested(string ImageName) 
		{
			if (PrintImageRequested!=null) return PrintImageRequested(ImageName);
			return null;
		}
		public void SetSettings(string SettingValue) 
		{
			string theSettings=SettingValue;
			// For "Progressive;ARC:1;Transitions:0;Environment:Indoor" the design is
			// "Progressive", ARC true, Transitions false and the environment "Indoor"; fewer than
			// four fields, or a later field without a colon, throws IndexOutOfRangeException.
			string[] temp=theSettings.Split(';');
			// Same fields as the screen's DispensingSettings.ini: design;ARC:1;Transitions:1;Environment:Indoor
			scrLensRecommendation1.LensDesign=temp[0];
			// Only the exact text "1" after the colon counts as true.
			scrLensRecommendation1.ARC=temp[1].Split(':')[1]=="1";
			scrLensRecommendation1.Transitions=temp[2].Split(':')[1]=="1";
			scrLensRecommendation1.PreviewEnvironment=temp[3].Split(':')[1];
		}
		public delegate void VoidDelegate();
		public event VoidDelegate Exiting;

		public delegate Image PrintImageRequestDelegate(string ImageName);
		public event PrintImageRequestDelegate PrintImageRequested;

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

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgDispensingAssistant));
			this.scrLensRecommendation1 = new Clarity.scrLensRecommendation();
			this.SuspendLayout();
			// 
			// scrLensRecommendation1
			// 
			this.scrLensRecommendation1.ARC = true;
			this.scrLensRecommendation1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scrLensRecommendation1.BackgroundImage")));
			this.scrLensRecommendation1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.scrLensRecommendation1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrLensRecommendation1.LensDesign = "";
			this.scrLensRecommendation1.Location = new System.Drawing.Point(0, 0);
			this.scrLensRecommendation1.Name = "scrLensRecommendation1";
			this.scrLensRecommendation1.PreviewEnvironment = "";
			this.scrLensRecommendation1.Size = new System.Drawing.Size(1114, 690);
			this.scrLensRecommendation1.TabIndex = 0;
			this.scrLensRecommendation1.Transitions = true;
			// 
			// dlgDispensingAssistant
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1114, 690);
			this.Controls.Add(this.scrLensRecommendation1);
			this.Name = "dlgDispensingAssistant";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Clarity";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
