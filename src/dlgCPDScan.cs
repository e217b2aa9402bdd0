/*
 * Lets the user count stock against a downloaded list. On load it resets the shared field settings
 * to this screen's settings and opens its scan file. Each submitted barcode is matched against the
 * configured barcode field of every record, and the matching record's name and value pairs are
 * listed. The record's count field is then edited through dlgInputCount, and the rebuilt record
 * replaces it in memory. m_nScanModify marks unsaved changes, and leaving the screen writes the
 * whole file once if the flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Reference stock count: each scanned barcode is looked up in the downloaded count list and
	/// its counted quantity is entered. The list is written back when the screen is left.
	/// </summary>
	public class dlgCPDScan : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbBarcode;
		private System.Windows.Forms.ListView lvInfo;
		private System.Windows.Forms.Label lbStatus;
		private System.Windows.Forms.Button btnSubmit;
		private System.Windows.Forms.Button btnExit;

		/// <summary>
		/// Green marks a saved count and red marks an empty or unknown barcode in the status line.
		/// </summary>
		private Color COLOR_REAL = Color.Green;
		private Color COLOR_UNFOUND = Color.Red;

		public dlgCPDScan()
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
			this.tbBarcode = new System.Windows.Forms.TextBox();
			this.lvInfo = new System.Windows.Forms.ListView();
			this.lbStatus = new System.Windows.Forms.Label();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 20);
			this.label1.Text = "条码:";
			// 
			// tbBarcode
			// 
			this.tbBarcode.Location = new System.Drawing.Point(44, 4);
			this.tbBarcode.Name = "tbBarcode";
			this.tbBarcode.Size = new System.Drawing.Size(269, 23);
			this.tbBarcode.TabIndex = 1;
			// 
			// lvInfo
			// 
			this.lvInfo.Location = new System.Drawing.Point(5, 28);
			this.lvInfo.Name = "lvInfo";
			this.lvInfo.Size = new System.Drawing.Size(308, 180);
			this.lvInfo.TabIndex = 4;
			this.lvInfo.View = System.Windows.Forms.View.Details;
			// 
			// lbStatus
			// 
			this.lbStatus.Location = new System.Drawing.Point(5, 213);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(308, 19);
			this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnSubmit
			// 
			this.btnSubmit.Location = new System.Drawing.Point(57, 235);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new System.Drawing.Size(90, 30);
			this.btnSubmit.TabIndex = 2;
			this.btnSubmit.Text = "提交[ENT]";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(172, 235);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgCPDScan
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSubmit);
			this.Controls.Add(this.lbStatus);
			this.Controls.Add(this.lvInfo);
			this.Controls.Add(this.tbBarcode);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgCPDScan";
			this.Text = "库存参照盘点-扫描";
			this.Load += new System.EventHandler(this.dlgCPDScan_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgCPDScan_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgCPDScan_Load(object sender, System.EventArgs e)
		{
			if( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			AssetData.SetDisplay( this );

			AssetData.m_FieldInfo.Reset();
			AssetData.m_FieldInfo.m_nFieldInfoType = 2;
			AssetData.m_FieldInfo.LoadCfgFile( AssetData.m_strCPDScanConfigFileName );
			AssetData.InitScanFile( AssetData.m_strCPDScanFileName );

			ColumnHeader ch = new ColumnHeader();
			ch.Text = "项目名称";
			// The width is the design width times the screen ratio and the display scale; for
			// example 120 at ratio 1 and scale 2 gives 240, with any fraction dropped by the cast.
			ch.Width = (int)((decimal)(120) * AssetData.m_ratioWidth * AssetData.m_nDisplayScale);
			ch.TextAlign = HorizontalAlignment.Right;
			lvInfo.Columns.Add( ch );
			ch = new ColumnHeader();
			ch.Text = "项目内容";
			ch.Width = (int)((decimal)(160) * AssetData.m_ratioWidth * AssetData.m_nDisplayScale);
			lvInfo.Columns.Add( ch );

			lbStatus.Text = String.Empty;
			tbBarcode.Focus();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// The file is written only if some count changed, and the flag is cleared so that a
			// later exit does not write it again.
			if( AssetData.m_nScanModify == 1 )
			{
				AssetData.m_txtScanFile.WriteFile();
				AssetData.m_nScanModify = 0;
			}

			this.Close();
		}

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			// Trimming matters because FindScanCheck needs an exact string match.
			ProcessBarcode( tbBarcode.Text.Trim() );
			tbBarcode.Focus();
			tbBarcode.SelectAll();
		}

		/// <summary>
		/// An empty or unknown barcode returns before the demo limit is checked; the counter only
		/// goes up after a count is saved.
		/// </summary>
		private void ProcessBarcode( string strBarcode )
		{
			if( strBarcode.Length == 0 )
			{
				lbStatus.Text = "条码为空，无法处理!";
				lbStatus.ForeColor = COLOR_UNFOUND;
				return;
			}

			int nIndex = FindScanCheck( strBarcode );
			if( nIndex == -1 )
			{
				// An unknown barcode is still shown as a single row, so the user sees what was
				// scanned.
				DisplayList( "sAssetNum|" + strBarcode );
				lbStatus.Text = "在盘点单中未找到该记录!";
				lbStatus.ForeColor = COLOR_UNFOUND;
				return;
			}

			if( !AssetData.m_bRegKeyPD && AssetData.m_nRegKeyPD >= 5 )
			{
				MessageBox.Show( "该功能模块未购买授权，演示扫描次数超出，无法继续操作！", "信息提示",
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
				return;
			}

			DisplayList( AssetData.MakeScanRecordInfo( nIndex ) );

			// Config field numbers are one-based, hence the minus one. An empty count starts at 0,
			// and any other text must be a whole number for Convert.ToInt32.
			string strCount = AssetData.ExtractSubString( AssetData.m_txtScanFile.GetRecord( nIndex ), AssetData.m_FieldInfo.m_nCountField - 1, '|' );
			dlgInputCount dlg = new dlgInputCount();
			dlg.m_nCount = strCount.Length == 0 ? 0 : Convert.ToInt32( strCount );
			if( dlg.ShowDialog() == DialogResult.Cancel )
			{
				return;
			}

			int nNewCount = dlg.m_nCount;
			// The change is made only in memory here; the file is written on exit while
			// m_nScanModify is 1.
			string strRecord = AssetData.MakeScanRecord( nIndex, AssetData.m_FieldInfo.m_nCountField - 1, nNewCount.ToString() );
			AssetData.m_txtScanFile.SetRecord( nIndex, strRecord );

			lbStatus.Text = "该记录修改!";
			lbStatus.ForeColor = COLOR_REAL;
			DisplayList( AssetData.MakeScanRecordInfo( nIndex ) );
			AssetData.m_nScanModify = 1;

			AssetData.m_nRegKeyPD++;
		}

		/// <summary>
		/// Shows strInfo's name|value pairs as rows, up to the first empty name.
		/// </summary>
		private void DisplayList( string strInfo )
		{
			lvInfo.BeginUpdate();
			lvInfo.Items.Clear();
			// There is no upper bound, and the loop ends at the first empty name; for example
			// "sAssetNum|X01" gives one row and stops at i = 2.
			for( int i = 0; ; i += 2 )
			{
				string strName = AssetData.ExtractSubString( strInfo, i, '|' );
				if( strName.Length == 0 )
				{
					break;
				}
				// The stored field name is shown as its configured display text.
				ListViewItem item = new ListViewItem( AssetData.m_FieldInfo.GetFieldTextFromName( strName ) );
				item.SubItems.Add( AssetData.ExtractSubString( strInfo, i + 1, '|' ) );
				lvInfo.Items.Add( item );
			}
			lvInfo.EndUpdate();
		}

		private int FindScanCheck( string strBarcode )
		{
			// The config field is one-based, and the scan returns the first match, so with a
			// duplicate barcode only the earlier record can be counted.
			int nBarcodeField = AssetData.m_FieldInfo.m_nBarcodeField - 1;
			for( int i = 0; i < AssetData.m_txtScanFile.m_nRecordCount; i++ )
			{
				if( AssetData.ExtractSubString( AssetData.m_txtScanFile.GetRecord( i ), nBarcodeField, '|' ) == strBarcode )
				{
					return i;
				}
			}
			return -1;
		}

		private void dlgCPDScan_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
