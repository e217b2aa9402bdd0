/*
 * Collects serial numbers into the scan file shared through AssetData. Load resets the shared
 * field layout, loads the serial-number configuration and opens the scan file; each Enter or 提交
 * then passes the trimmed barcode box to ProcessBarcode. A barcode that is not empty and not
 * already in the file's barcode field becomes one '|'-separated record, laid out by the configured
 * field names, and is appended. m_nScanModify is then set, so leaving with Escape or 返回 writes the
 * file once. The demo counter m_nRegKeySN lives in AssetData, so it keeps counting across visits
 * to this screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Serial-number collection: each new serial number becomes one record of the scan file, with
	/// the user, the warehouse and the time. The file is written when the screen is left.
	/// </summary>
	public class dlgSNScan : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbStock;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbBarcode;
		private System.Windows.Forms.Label lbStatus;
		private System.Windows.Forms.Label lbStat;
		private System.Windows.Forms.Button btnSubmit;
		private System.Windows.Forms.Button btnExit;

		private Color COLOR_REAL = Color.Green;
		private Color COLOR_UNFOUND = Color.Red;

		public dlgSNScan()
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
			this.label3 = new System.Windows.Forms.Label();
			this.tbBarcode = new System.Windows.Forms.TextBox();
			this.lbStatus = new System.Windows.Forms.Label();
			this.lbStat = new System.Windows.Forms.Label();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 20);
			this.label1.Text = "用户:";
			// 
			// tbUser
			// 
			this.tbUser.Location = new System.Drawing.Point(60, 6);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(255, 23);
			this.tbUser.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(7, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 20);
			this.label2.Text = "仓库:";
			// 
			// tbStock
			// 
			this.tbStock.Location = new System.Drawing.Point(60, 38);
			this.tbStock.Name = "tbStock";
			this.tbStock.Size = new System.Drawing.Size(255, 23);
			this.tbStock.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(7, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 35);
			this.label3.Text = "条码：";
			// 
			// tbBarcode
			// 
			this.tbBarcode.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.tbBarcode.Location = new System.Drawing.Point(7, 112);
			this.tbBarcode.Name = "tbBarcode";
			this.tbBarcode.Size = new System.Drawing.Size(308, 35);
			this.tbBarcode.TabIndex = 3;
			// 
			// lbStatus
			// 
			this.lbStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lbStatus.Location = new System.Drawing.Point(7, 165);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(308, 22);
			this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbStat
			// 
			this.lbStat.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lbStat.Location = new System.Drawing.Point(7, 195);
			this.lbStat.Name = "lbStat";
			this.lbStat.Size = new System.Drawing.Size(308, 22);
			this.lbStat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnSubmit
			// 
			this.btnSubmit.Location = new System.Drawing.Point(49, 229);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new System.Drawing.Size(90, 30);
			this.btnSubmit.TabIndex = 4;
			this.btnSubmit.Text = "提交[ENT]";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(181, 229);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgSNScan
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSubmit);
			this.Controls.Add(this.lbStat);
			this.Controls.Add(this.lbStatus);
			this.Controls.Add(this.tbBarcode);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbStock);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgSNScan";
			this.Text = "序列号-扫描";
			this.Load += new System.EventHandler(this.dlgSNScan_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgSNScan_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgSNScan_Load(object sender, System.EventArgs e)
		{
			if( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			AssetData.SetDisplay( this );

			// Reset comes first because m_FieldInfo is shared by the scan screens and may still
			// hold another screen's layout. The layout must be loaded before any record is built
			// or searched here.
			AssetData.m_FieldInfo.Reset();
			AssetData.m_FieldInfo.m_nFieldInfoType = 0;
			AssetData.m_FieldInfo.LoadCfgFile( AssetData.m_strSNScanConfigFileName );
			AssetData.InitScanFile( AssetData.m_strSNScanFileName );

			lbStatus.Text = "扫描条码";
			DisplayStat();
			tbUser.Focus();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Writing only when the flag is 1 skips the save when nothing was added. Clearing the
			// flag keeps a later screen from writing the same data again.
			if( AssetData.m_nScanModify == 1 )
			{
				AssetData.m_txtScanFile.WriteFile();
				AssetData.m_nScanModify = 0;
			}

			this.Close();
		}

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			ProcessBarcode( tbBarcode.Text.Trim() );
			tbBarcode.Focus();
			tbBarcode.SelectAll();
		}

		/// <summary>
		/// Empty and repeated serial numbers are refused before the demo limit is checked, so
		/// they do not use up demo scans.
		/// </summary>
		private void ProcessBarcode( string strBarcode )
		{
			if( strBarcode.Length == 0 )
			{
				lbStatus.Text = "条码为空，无法处理!";
				lbStatus.ForeColor = COLOR_UNFOUND;
				return;
			}

			if( FindSNScanIndex( strBarcode ) != -1 )
			{
				lbStatus.Text = "该条码已扫描过!";
				lbStatus.ForeColor = COLOR_UNFOUND;
				return;
			}

			// Without a licence, each add is counted in m_nRegKeySN, and new serial numbers are
			// refused once five have been added.
			if( AssetData.m_bRegKeySN == false && AssetData.m_nRegKeySN >= 5 )
			{
				MessageBox.Show( "该功能模块未购买授权，演示扫描次数超出，无法继续操作！", "信息提示",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
				return;
			}

			string strRecord = MakeSNScanRecord( strBarcode, tbStock.Text.Trim(), tbUser.Text.Trim(), AssetData.GetCurrentDateTime() );
			AssetData.m_txtScanFile.AddRecord( strRecord );
			AssetData.m_nScanModify = 1;

			lbStatus.Text = "成功添加一条记录!";
			lbStatus.ForeColor = COLOR_REAL;
			DisplayStat();

			// The counter rises only after a record has really been added. It also rises when
			// licensed, where the check above ignores it.
			AssetData.m_nRegKeySN++;
		}

		private void DisplayStat()
		{
			lbStat.Text = "记录总数[" + AssetData.m_txtScanFile.m_nRecordCount.ToString() + "]";
		}

		private int FindSNScanIndex( string strBarcode )
		{
			// The configured field number is 1-based and is turned into the index passed to
			// ExtractSubString, so field 1 becomes index 0.
			int nBarcodeField = AssetData.m_FieldInfo.m_nBarcodeField - 1;
			// A linear search over every record, so each scan costs time in proportion to the file
			// size; the first match wins.
			for( int i = 0; i < AssetData.m_txtScanFile.m_nRecordCount; i++ )
			{
				if( AssetData.ExtractSubString( AssetData.m_txtScanFile.GetRecord( i ), nBarcodeField, '|' ) == strBarcode )
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Builds a record with its fields in the order of the field names, as
		/// dlgDPDBarcode.MakeDPDScanRecord does. A name other than the four known ones gives an
		/// empty slot.
		/// </summary>
		private string MakeSNScanRecord( string strBarcode, string strStock, string strUser, string strDate )
		{
			string strRecord = String.Empty;
			for( int i = 0; i < AssetData.m_FieldInfo.m_nFieldNumber; i++ )
			{
				string strName = AssetData.m_FieldInfo.GetFieldName( i );
				// A separator goes before every field except the first. Names Barcode, User, Time
				// give "SN1|U1|T", and an unknown middle name gives "SN1||T".
				if( i != 0 )
				{
					strRecord = strRecord + '|';
				}
				if( strName == "Barcode" )
				{
					strRecord = strRecord + strBarcode;
				}
				if( strName == "Stock" )
				{
					strRecord = strRecord + strStock;
				}
				if( strName == "User" )
				{
					strRecord = strRecord + strUser;
				}
				if( strName == "Time" )
				{
					strRecord = strRecord + strDate;
				}
			}
			return strRecord;
		}

		private void dlgSNScan_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch( e.KeyCode )
			{
				case Keys.Escape:
					e.Handled = true;
					btnExit_Click( null, null );
					break;
				case Keys.Enter:
					e.Handled = true;
					btnSubmit_Click( null, null );
					break;
			}
		}
	}
}
