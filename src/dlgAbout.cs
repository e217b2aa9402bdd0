/*
 * Shows the system title and company held in AssetData, plus the running assembly's version, when
 * the form loads. The only action is closing it, either with the button or with Esc or Enter,
 * which KeyDown routes to the same click handler. The form is scaled through AssetData.SetDisplay
 * in the constructor, after its controls exist.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// About box: system title, company and the program's version. Esc or Enter closes it.
	/// </summary>
	public class dlgAbout : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbVersion;
		private System.Windows.Forms.Label lbCompany;
		private System.Windows.Forms.Button btnExit;

		public dlgAbout()
		{
			InitializeComponent();

			// An empty menu bar is attached only at display scale 2, and it is in place before
			// SetDisplay is given the form.
			if( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			AssetData.SetDisplay( this );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbVersion = new System.Windows.Forms.Label();
			this.lbCompany = new System.Windows.Forms.Label();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbTitle
			// 
			this.lbTitle.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.lbTitle.Location = new System.Drawing.Point(3, 40);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(312, 35);
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbVersion
			// 
			this.lbVersion.Location = new System.Drawing.Point(3, 100);
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.Size = new System.Drawing.Size(312, 22);
			this.lbVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbCompany
			// 
			this.lbCompany.Location = new System.Drawing.Point(3, 150);
			this.lbCompany.Name = "lbCompany";
			this.lbCompany.Size = new System.Drawing.Size(312, 22);
			this.lbCompany.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(114, 229);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 1;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.lbCompany);
			this.Controls.Add(this.lbVersion);
			this.Controls.Add(this.lbTitle);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgAbout";
			this.Text = "关于";
			this.Load += new System.EventHandler(this.dlgAbout_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgAbout_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgAbout_Load(object sender, System.EventArgs e)
		{
			lbTitle.Text = AssetData.m_strSystem_Title;
			// The version comes from the executing assembly, so it changes with each build without
			// edits here, and ToString gives all four parts.
			lbVersion.Text = "版本 " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			lbCompany.Text = AssetData.m_strSystem_Company;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void dlgAbout_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys before the focused button does, and Handled
			// stops them going further.
			if( e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter )
			{
				e.Handled = true;
				btnExit_Click( null, null );
			}
		}
	}
}
