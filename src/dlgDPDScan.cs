/*
 * Starts a direct stock count. On load it resets the shared field settings, loads this screen's
 * settings and opens its scan file, all before any counting begins. Enter checks that a warehouse
 * was typed, then opens dlgDPDBarcode modally with the trimmed user and warehouse. Esc closes the
 * screen without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Direct stock count: asks for the user and the warehouse, then counts in dlgDPDBarcode,
	/// which writes the scan file when it closes.
	/// </summary>
	public class dlgDPDScan : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbStock;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnExit;

		public dlgDPDScan()
		{
			InitializeComponent();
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
			this.tbUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbStock = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(7, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 30);
			this.label1.Text = "用户:";
			// 
			// tbUser
			// 
			this.tbUser.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.tbUser.Location = new System.Drawing.Point(80, 47);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(235, 30);
			this.tbUser.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(7, 110);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 30);
			this.label2.Text = "仓库:";
			// 
			// tbStock
			// 
			this.tbStock.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.tbStock.Location = new System.Drawing.Point(80, 107);
			this.tbStock.Name = "tbStock";
			this.tbStock.Size = new System.Drawing.Size(235, 30);
			this.tbStock.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(49, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 30);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "开始[ENT]";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(181, 229);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 4;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgDPDScan
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbStock);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgDPDScan";
			this.Text = "库存直接盘点";
			this.Load += new System.EventHandler(this.dlgDPDScan_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgDPDScan_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgDPDScan_Load(object sender, System.EventArgs e)
		{
			if( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			AssetData.SetDisplay( this );

			AssetData.m_FieldInfo.Reset();
			AssetData.m_FieldInfo.m_nFieldInfoType = 1;
			AssetData.m_FieldInfo.LoadCfgFile( AssetData.m_strDPDScanConfigFileName );
			AssetData.InitScanFile( AssetData.m_strDPDScanFileName );

			tbUser.Focus();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Only the warehouse is required, so the user name may be passed on empty.
			if( tbStock.Text.Trim().Length == 0 )
			{
				MessageBox.Show( "仓库为空，请输入仓库!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
				tbStock.Focus();
				return;
			}

			dlgDPDBarcode dlg = new dlgDPDBarcode();
			dlg.m_strUser = tbUser.Text.Trim();
			dlg.m_strStock = tbStock.Text.Trim();
			// ShowDialog blocks until counting ends, and focus then returns to the user box so
			// another session can start.
			dlg.ShowDialog();
			tbUser.Focus();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved here, because saving is left to dlgDPDBarcode.
			this.Close();
		}

		private void dlgDPDScan_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
