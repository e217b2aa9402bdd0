/*
 * A modal picker for the U8 version. Load selects the list entry at m_nVersion. OK or Enter copies
 * the selected index back into m_nVersion and closes with DialogResult.OK. Exit or Escape closes
 * with Cancel and leaves m_nVersion as it was. The index follows the list order 8.72, 8.90, 10.1,
 * 11.0, 11.1, 12.0, 12.1, 12.5.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Chooses the U8 version. m_nVersion is an index in the order of AssetData.U8_VER_872 to
	/// U8_VER_125; the caller sets it before ShowDialog and reads it after.
	/// </summary>
	public class dlgUFIDASetup : System.Windows.Forms.Form
	{
		public int m_nVersion;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lbVersion;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnExit;

		public dlgUFIDASetup()
		{
			InitializeComponent();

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
			this.label1 = new System.Windows.Forms.Label();
			this.lbVersion = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(308, 20);
			this.label1.Text = "用友U8版本:";
			// 
			// lbVersion
			// 
			this.lbVersion.Items.AddRange(new object[] { "8.72", "8.90", "10.1", "11.0", "11.1", "12.0", "12.1", "12.5" });
			this.lbVersion.Location = new System.Drawing.Point(7, 32);
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.Size = new System.Drawing.Size(308, 190);
			this.lbVersion.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(49, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 30);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "确定[ENT]";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(181, 229);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgUFIDASetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lbVersion);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgUFIDASetup";
			this.Text = "U8参数";
			this.Load += new System.EventHandler(this.dlgUFIDASetup_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgUFIDASetup_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgUFIDASetup_Load(object sender, System.EventArgs e)
		{
			// m_nVersion must be -1 (no selection) or 0 to 7, one per list entry; ListBox throws
			// ArgumentOutOfRangeException for any other value.
			lbVersion.SelectedIndex = m_nVersion;
			lbVersion.Focus();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// With nothing selected SelectedIndex is -1, and that value is stored as it is.
			m_nVersion = lbVersion.SelectedIndex;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// KeyPreview is true, so Enter and Escape reach this handler before the focused control.
		/// The click handlers ignore their arguments, which is why passing null is harmless.
		/// </summary>
		private void dlgUFIDASetup_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch( e.KeyCode )
			{
				case Keys.Escape:
					e.Handled = true;
					btnExit_Click( null, null );
					break;
				case Keys.Enter:
					e.Handled = true;
					btnOK_Click( null, null );
					break;
			}
		}
	}
}
