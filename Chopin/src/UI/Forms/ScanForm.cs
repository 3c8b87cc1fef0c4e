using System;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Scans one page: choose the data source, resolution and pixel type, scan and see the page.
	/// OK returns the page in Image.
	/// </summary>
	public class ScanForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox ddlSources;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox ddlResolutions;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox ddlPixelTypes;
		private System.Windows.Forms.Button btnScan;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private TwainPro twain;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScanForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			twain = new TwainPro();
			twain.ProductName = Application.ProductName;
			twain.ShowUI = false;
			ddlSources.Items.AddRange(twain.DataSources);
			// With no data source the selection stays at -1, which the scan handler checks for.
			if (ddlSources.Items.Count > 0)
			{
				ddlSources.SelectedIndex = 0;
			}
			// This must match one of the resolution strings exactly to select it.
			ddlResolutions.SelectedItem = "200";
			// The pixel type items must stay in the order of PixelType's values, because the index
			// is cast to and from it.
			ddlPixelTypes.SelectedIndex = (int) PixelType.GrayScale;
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

		/// <summary>
		/// The scanned page; null until a page is scanned.
		/// </summary>
		public Image Image
		{
			get { return pictureBox1.Image; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ddlSources = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ddlResolutions = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ddlPixelTypes = new System.Windows.Forms.ComboBox();
			this.btnScan = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnScan);
			this.groupBox1.Controls.Add(this.ddlPixelTypes);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ddlResolutions);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.ddlSources);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(232, 176);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Scanner";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Source:";
			// 
			// ddlSources
			// 
			this.ddlSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlSources.Location = new System.Drawing.Point(16, 40);
			this.ddlSources.Name = "ddlSources";
			this.ddlSources.Size = new System.Drawing.Size(200, 21);
			this.ddlSources.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Resolution (dpi):";
			// 
			// ddlResolutions
			// 
			this.ddlResolutions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlResolutions.Items.AddRange(new object[] {
															   "75",
															   "100",
															   "150",
															   "200",
															   "300",
															   "600"});
			this.ddlResolutions.Location = new System.Drawing.Point(16, 88);
			this.ddlResolutions.Name = "ddlResolutions";
			this.ddlResolutions.Size = new System.Drawing.Size(96, 21);
			this.ddlResolutions.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(120, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Pixel type:";
			// 
			// ddlPixelTypes
			// 
			this.ddlPixelTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlPixelTypes.Items.AddRange(new object[] {
															  "Black & White",
															  "Gray Scale",
															  "Color"});
			this.ddlPixelTypes.Location = new System.Drawing.Point(120, 88);
			this.ddlPixelTypes.Name = "ddlPixelTypes";
			this.ddlPixelTypes.Size = new System.Drawing.Size(96, 21);
			this.ddlPixelTypes.TabIndex = 5;
			// 
			// btnScan
			// 
			this.btnScan.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnScan.Location = new System.Drawing.Point(16, 128);
			this.btnScan.Name = "btnScan";
			this.btnScan.Size = new System.Drawing.Size(75, 23);
			this.btnScan.TabIndex = 6;
			this.btnScan.Text = "Scan";
			this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(248, 14);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(248, 346);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(340, 372);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(421, 372);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// ScanForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(504, 405);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScanForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scan a Page";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnScan_Click(object sender, System.EventArgs e)
		{
			if (ddlSources.SelectedIndex == -1)
			{
				ErrorMessageBox.Show("No scanner was found!");
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			try
			{
				twain.Parent = this;
				twain.SelectedDataSourceIndex = ddlSources.SelectedIndex;
				twain.OpenSession();
				// Capabilities are set on the open source, just before the scan.
				twain.Resolution = Convert.ToInt32(ddlResolutions.SelectedItem);
				twain.PixelType = (PixelType) ddlPixelTypes.SelectedIndex;
				twain.Scan();
				// If the scan throws, these lines are skipped, so the earlier page and OK state
				// remain.
				pictureBox1.Image = twain.Image;
				// OK can only be used once a scan has returned a page.
				btnOK.Enabled = pictureBox1.Image != null;
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show(ex.Message, "Scan Error");
			}
			finally
			{
				// The session is closed even when opening or scanning failed, so the next scan
				// starts fresh.
				twain.CloseSession();
				this.Cursor = Cursors.Default;
			}
		}
	}
}
