/*
 * Edits one integer. The caller's m_nCount is shown preselected and the user types over it. OK or
 * Enter stores the parsed value back and closes with DialogResult.OK, while Escape or 返回 closes
 * with Cancel and leaves m_nCount as it was. Text that does not parse keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Asks for a count in the bottom third of the screen. The caller sets m_nCount before
	/// ShowDialog and reads it after OK.
	/// </summary>
	public class dlgInputCount : System.Windows.Forms.Form
	{
		public int m_nCount;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbCount;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnExit;

		public dlgInputCount()
		{
			InitializeComponent();
			AssetData.SetDisplay3( this );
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
			this.tbCount = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(7, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 25);
			this.label1.Text = "数量:";
			// 
			// tbCount
			// 
			this.tbCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.tbCount.Location = new System.Drawing.Point(90, 9);
			this.tbCount.Name = "tbCount";
			this.tbCount.Size = new System.Drawing.Size(220, 25);
			this.tbCount.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(49, 50);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 30);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "确定[ENT]";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(181, 50);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgInputCount
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 89);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbCount);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgInputCount";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "输入数量";
			this.Load += new System.EventHandler(this.dlgInputCount_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgInputCount_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgInputCount_Load(object sender, System.EventArgs e)
		{
			// Selecting all of the preloaded value lets the first keystroke replace it instead of
			// appending to it.
			tbCount.Text = m_nCount.ToString();
			tbCount.Focus();
			tbCount.SelectAll();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int nCount;
			// Surrounding spaces are trimmed and a sign is accepted, so " -3 " gives -3. Text such
			// as "abc", an empty box or a value beyond Int32 range such as "3000000000" fails, and
			// m_nCount is left unchanged.
			if( !Int32.TryParse( tbCount.Text.Trim(), out nCount ) )
			{
				MessageBox.Show( "请输入整数数量!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
				tbCount.Focus();
				tbCount.SelectAll();
				return;
			}
			m_nCount = nCount;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void dlgInputCount_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set, so the form sees Enter and Escape before the text box does, and
			// Handled stops the key going further.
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
