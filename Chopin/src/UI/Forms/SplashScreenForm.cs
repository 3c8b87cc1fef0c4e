using System;
using System.Drawing;
using System.Windows.Forms;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Shown by MainForm_Load while the pages and the library load.
	/// </summary>
	public class SplashScreenForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SplashScreenForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SplashScreenForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.MidnightBlue;
			this.ClientSize = new System.Drawing.Size(400, 208);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashScreenForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Chopin Express";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The text is drawn here rather than by child labels: MainForm_Load's Refresh paints
		/// the form itself before the slow setup, but under Mono not its children.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Centred across the form, at the heights of its 208-pixel design, scaled as the form is.
			float scale = ClientSize.Height / 208F;
			using (StringFormat format = new StringFormat())
			using (Font productFont = new Font("Tahoma", 24F, FontStyle.Bold))
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString("Chopin Express", productFont, Brushes.White, new RectangleF(0, 48 * scale, ClientSize.Width, 48 * scale), format);
				e.Graphics.DrawString("Your music sheets library", this.Font, Brushes.White, new RectangleF(0, 104 * scale, ClientSize.Width, 16 * scale), format);
				e.Graphics.DrawString("Loading...", this.Font, Brushes.LightSteelBlue, new RectangleF(0, 168 * scale, ClientSize.Width, 16 * scale), format);
			}
		}
	}
}
