/*
 * Implements a stocktake scan screen: scanned barcodes and their counts are recorded, per user and
 * stock location, into the shared scan file held in AssetData.m_txtScanFile. Records are
 * '|'-separated strings, and AssetData.m_FieldInfo gives 1-based field positions, where 0 means
 * the field is absent. On load the form totals the existing records. Enter and Esc are routed to
 * btnOK_Click and btnExit_Click, and m_nFocusID decides whether Enter is read as a barcode or as a
 * quantity. OnSubmit either appends a record or adds to the count of the record with the same
 * barcode and stock, then sets AssetData.m_nScanModify. Exiting writes the file only when that
 * flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	public class dlgDPDBarcode : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbStat;
		private System.Windows.Forms.Label lbStock;
		private System.Windows.Forms.Label lbStatus;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox tbBarcode;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbCount;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lbQty;

		/// <summary>
		/// Only COLOR_REAL (success), COLOR_UNFOUND (errors) and COLOR_INFO (prompt) are applied to
		/// lbStatus by the code below.
		/// </summary>
		private Color COLOR_REAL = Color.Green;
		private Color COLOR_EXTRA = Color.Red;
		private Color COLOR_MODIFY = Color.Blue;
		private Color COLOR_UNFOUND = Color.Red;
		private Color COLOR_INFO = Color.Black;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The caller must set these before the form loads: Load shows them in the header, OnSubmit
		/// writes them into records, and m_strStock restricts record lookups.
		/// </summary>
		public string m_strUser;
		public string m_strStock;

		private string m_strBarcode;
		private int m_nCount;
		/// <summary>
		/// Barcode accepted most recently; scanning the same barcode again submits a count of 1
		/// without asking for a quantity.
		/// </summary>
		private string m_strBarcodeLast;

		/// <summary>
		/// m_nCountTotal counts every record in the scan file and m_nStockTotal those whose stock
		/// equals m_strStock; OnSubmit increments both when it appends.
		/// </summary>
		private int m_nCountTotal;
		private int m_nStockTotal;

		/// <summary>
		/// 0 means the barcode box is active and 1 the count box; the GotFocus handlers and the
		/// Up/Down keys keep it current, and it selects the branch in btnOK_Click.
		/// </summary>
		private int m_nFocusID;

		public dlgDPDBarcode()
		{
			InitializeComponent();

			if( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			AssetData.SetDisplay( this );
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbStat = new System.Windows.Forms.Label();
			this.lbStock = new System.Windows.Forms.Label();
			this.lbStatus = new System.Windows.Forms.Label();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.tbBarcode = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbCount = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lbQty = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbStat
			// 
			this.lbStat.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lbStat.Location = new System.Drawing.Point(3, 171);
			this.lbStat.Name = "lbStat";
			this.lbStat.Size = new System.Drawing.Size(312, 22);
			this.lbStat.Text = "总数[1]  本仓库总数[1]";
			this.lbStat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbStock
			// 
			this.lbStock.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.lbStock.Location = new System.Drawing.Point(3, 10);
			this.lbStock.Name = "lbStock";
			this.lbStock.Size = new System.Drawing.Size(312, 31);
			this.lbStock.Text = "用户[]  仓库[]";
			this.lbStock.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbStatus
			// 
			this.lbStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lbStatus.Location = new System.Drawing.Point(3, 201);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(312, 22);
			this.lbStatus.Text = "扫描条码";
			this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(181, 229);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 10;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(49, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 30);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "提交[ENT]";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// tbBarcode
			// 
			this.tbBarcode.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.tbBarcode.Location = new System.Drawing.Point(3, 76);
			this.tbBarcode.Name = "tbBarcode";
			this.tbBarcode.Size = new System.Drawing.Size(312, 35);
			this.tbBarcode.TabIndex = 6;
			this.tbBarcode.GotFocus += new System.EventHandler(this.tbBarcode_GotFocus);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(3, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 35);
			this.label1.Text = "条码：";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(3, 125);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 35);
			this.label2.Text = "数量:";
			// 
			// tbCount
			// 
			this.tbCount.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.tbCount.Location = new System.Drawing.Point(84, 123);
			this.tbCount.Name = "tbCount";
			this.tbCount.Size = new System.Drawing.Size(61, 35);
			this.tbCount.TabIndex = 14;
			this.tbCount.GotFocus += new System.EventHandler(this.tbCount_GotFocus);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(154, 125);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 35);
			this.label3.Text = "已有:";
			// 
			// lbQty
			// 
			this.lbQty.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.lbQty.Location = new System.Drawing.Point(228, 125);
			this.lbQty.Name = "lbQty";
			this.lbQty.Size = new System.Drawing.Size(82, 34);
			this.lbQty.Text = "0";
			// 
			// dlgDPDBarcode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lbQty);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbCount);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbStat);
			this.Controls.Add(this.lbStock);
			this.Controls.Add(this.lbStatus);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbBarcode);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgDPDBarcode";
			this.Text = "库存直接盘点-扫描";
			this.Load += new System.EventHandler(this.dlgDPDBarcode_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgDPDBarcode_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// StatDPDScanFile must run before DisplayStat so the labels show the computed totals.
		/// </summary>
		private void dlgDPDBarcode_Load(object sender, System.EventArgs e)
		{
			m_strBarcode = String.Empty;
			m_nCount = 1;	
			m_strBarcodeLast = String.Empty;

			tbBarcode.Text = m_strBarcode;
			tbCount.Text = m_nCount.ToString();

			lbStock.Text = "用户[" + m_strUser + "]  仓库[" + m_strStock + "]";

			StatDPDScanFile();
			DisplayStat();

			AssetData.m_nScanModify = 0;
			lbStatus.Text = "扫描条码";
			lbStatus.ForeColor = COLOR_INFO;

			m_nFocusID = 0;
			tbBarcode.Focus();
			tbBarcode.SelectAll();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// The file is written back only after OnSubmit has changed it, then the flag is
			// cleared.
			if( AssetData.m_nScanModify == 1 )
			{
				AssetData.m_txtScanFile.WriteFile();
				AssetData.m_nScanModify = 0;
			}

			this.Close( );
		}

		/// <summary>
		/// With the barcode box active, Enter looks up the existing quantity and either submits a
		/// repeat barcode or moves on to the count box; with the count box active, the text is
		/// either a barcode scanned into it or a quantity to submit.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if( m_nFocusID == 0 )
			{
				m_strBarcode = tbBarcode.Text;

				int nRecord;
				// Shows the quantity already recorded for this barcode at this stock, or 0 when no
				// record matches.
				nRecord = FindDPDScanIndex( m_strBarcode, m_strStock );
				if( nRecord == -1 )
				{
					lbQty.Text = "0";
				}
				else
				{
					string strRecord;
					strRecord = AssetData.m_txtScanFile.GetRecord( nRecord );
					string strCount;
					strCount = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nCountField - 1, '|' );
					lbQty.Text = strCount;
				}

				m_nCount = 1;
				tbCount.Text = m_nCount.ToString();
				
				// Example: scanning "ABC123" moves focus to the count box with last = "ABC123";
				// scanning "ABC123" again lands in the count box, takes the length > 4 branch,
				// matches last and is submitted with count 1.
				if( m_strBarcode == m_strBarcodeLast )
				{
					OnSubmit( m_strBarcode, m_nCount );

					m_nFocusID = 0;
					tbBarcode.Focus();
					tbBarcode.SelectAll();
				}
				else
				{
					m_nFocusID = 1;
					tbCount.Focus();
					tbCount.SelectAll();

					m_strBarcodeLast = m_strBarcode;
				}
			}
			else
			{
				string strBarcode;
				strBarcode = tbCount.Text;
				// Text of more than four characters is taken as a barcode, so quantities such as
				// "9999" or "-999" still count as numbers; a different barcode only replaces the
				// barcode text and returns focus, submitting nothing.
				if( strBarcode.Length > 4 )
				{
					tbBarcode.Text = strBarcode;
					m_strBarcode = strBarcode;
				
					m_nCount = 1;
					tbCount.Text = m_nCount.ToString();
				
					if( m_strBarcode == m_strBarcodeLast )
					{
						OnSubmit( m_strBarcode, m_nCount );

						m_nFocusID = 0;
						tbBarcode.Focus();
						tbBarcode.SelectAll();
					}
					else
					{
						m_nFocusID = 0;
						tbBarcode.Focus();
						tbBarcode.SelectAll();
					}
				}
				else
				{

					// An empty count box counts as 1. Text that is not a number, or a value outside
					// -32768..32767, is refused and nothing is submitted.
					if( tbCount.Text.Length == 0 )
					{
						m_nCount = 1;
					}
					else if( !Int16.TryParse( tbCount.Text, out short nCount ) )
					{
						lbStatus.Text = "请输入整数数量!";
						lbStatus.ForeColor = COLOR_UNFOUND;
						tbCount.SelectAll();
						return;
					}
					else
					{
						m_nCount = nCount;
					}
					OnSubmit( m_strBarcode, m_nCount );

					// Remembering the barcode lets an immediate rescan of it add 1 directly.
					m_strBarcodeLast = m_strBarcode;
				}
			}
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form before the focused text box; Enter and
		/// Esc are marked handled.
		/// </summary>
		private void dlgDPDBarcode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
				case Keys.Up:
					m_nFocusID = 0;
					tbBarcode.Focus();
					tbBarcode.SelectAll();
					break;
				case Keys.Down:
					m_nFocusID = 1;
					tbCount.Focus();
					tbCount.SelectAll();
					break;
			}
		}

		private void DisplayStatus()
		{
			lbStatus.Text = String.Empty; 
		}

		private void DisplayStat()
		{
			lbStat.Text = "记录总数[" + m_nCountTotal.ToString() + "]  本仓库总数[" + m_nStockTotal.ToString() + "]";
		}

		/// <summary>
		/// Counts all records and, when a stock field is configured, those belonging to m_strStock.
		/// </summary>
		private void StatDPDScanFile()
		{
			m_nCountTotal = (int)AssetData.m_txtScanFile.m_nRecordCount;

			if( AssetData.m_FieldInfo.m_nStockField == 0 )
			{
				return;
			}
			for( int i = 0; i < m_nCountTotal; i++ )
			{
				string strRecord;
				string strStock;
				strRecord = AssetData.m_txtScanFile.GetRecord( i );
				strStock = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nStockField - 1, '|' );
				if( strStock == m_strStock )
				{
					m_nStockTotal++;
				}
			}
		}

		/// <summary>
		/// Linear search for the first record whose barcode and stock both match; returns its
		/// index, or -1 if none matches, the barcode is empty, or either field is not configured.
		/// </summary>
		private int FindDPDScanIndex( string strBarcode, string strStock )
		{
			// 找到指定记录
			if( strBarcode.Length == 0 )
			{
				return -1;
			}
			if( AssetData.m_FieldInfo.m_nBarcodeField == 0 )
			{
				return -1;
			}
			if( AssetData.m_FieldInfo.m_nStockField == 0 )
			{
				return -1;
			}

			int nBarcodeField;
			int nStockField;
			int nCount;

			nBarcodeField = AssetData.m_FieldInfo.m_nBarcodeField - 1;
			nStockField = AssetData.m_FieldInfo.m_nStockField - 1;

			nCount = (int)AssetData.m_txtScanFile.m_nRecordCount;
			for( int i = 0; i < nCount; i++ )
			{
				string strRecord;
				string strBarcode_1;
				string strStock_1;
				strRecord = AssetData.m_txtScanFile.GetRecord( i );
				strBarcode_1 = AssetData.ExtractSubString( strRecord, nBarcodeField, '|' );
				strStock_1 = AssetData.ExtractSubString( strRecord, nStockField, '|' );
				if( strBarcode == strBarcode_1 && strStock == strStock_1 )
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// An empty barcode only shows an error; otherwise the count is merged into the matching
		/// record or a new record is appended, then the totals are redrawn and focus returns to the
		/// barcode box.
		/// </summary>
		private void OnSubmit( string strBarcode, int nCount )
		{
			string strInfo;
			int nBarcodeLen;
			nBarcodeLen = strBarcode.Length;
			if( nBarcodeLen == 0 )
			{
				strInfo = "条码为空，无法处理!";
				lbStatus.Text = strInfo;
				lbStatus.ForeColor = COLOR_UNFOUND;
			
				tbBarcode.Focus();
				tbBarcode.SelectAll();
				return;
			}

			// 添加新条码
			int nRecord;
			string strRecord;
			string strDate;
			strDate = AssetData.GetCurrentDateTime();
			nRecord = FindDPDScanIndex( strBarcode, m_strStock );
			if( nRecord == -1 )
			{
				#region 演示程序文件的控制
				// While m_bRegKeyPD is false and m_nRegKeyPD has reached 5, no new record is
				// appended; each append below increments m_nRegKeyPD.
				if( AssetData.m_bRegKeyPD == false && AssetData.m_nRegKeyPD >= 5 )
				{
					// 演示扫描次数超出，不再对盘点文件添加记录
					MessageBox.Show( "该功能模块未购买授权，演示扫描次数超出，无法继续操作！", "信息提示",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
					
					return;
				}
				#endregion

				// The new record carries the current user and the time taken before the lookup.
				strRecord = MakeDPDScanRecord( m_strBarcode, nCount, m_strStock, m_strUser, strDate );
				AssetData.m_txtScanFile.AddRecord( strRecord );

				AssetData.m_nScanModify = 1;

				m_nCountTotal++;
				m_nStockTotal++;

				strInfo = "成功添加一条记录!";
				lbStatus.Text = strInfo;
				lbStatus.ForeColor = COLOR_REAL;

				lbQty.Text = nCount.ToString();

				#region 演示程序文件的控制
				AssetData.m_nRegKeyPD++;
				#endregion
			}
			else
			{
				// 修改已有条码
				strRecord = AssetData.m_txtScanFile.GetRecord( nRecord );

				string strBarcode_1;
				string strCount;
				string strStock;
				string strUser;
				string strDate_1;
				strBarcode_1 = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nBarcodeField - 1, '|' );
				strCount = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nCountField - 1, '|' );
				if( AssetData.m_FieldInfo.m_nStockField != 0 )
				{
					strStock = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nStockField - 1, '|' );
				}
				else
				{
					strStock = String.Empty;
				}
				if( AssetData.m_FieldInfo.m_nUserField != 0 )
				{
					strUser = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nUserField - 1, '|' );
				}
				else
				{
					strUser = String.Empty;
				}
				if( AssetData.m_FieldInfo.m_nTimeField != 0 )
				{
					strDate_1 = AssetData.ExtractSubString( strRecord, AssetData.m_FieldInfo.m_nTimeField - 1, '|' );
				}
				else
				{
					strDate_1 = String.Empty;
				}
				
				// An empty stored count counts as 0; for example, a stored "3" plus nCount 2 gives
				// 5, and a negative nCount lowers the total.
				int nCountSum;
				if( strCount.Length == 0 )
				{
					nCountSum = 0;
				}
				else
				{
					nCountSum = Convert.ToInt32( strCount );
				}
				nCountSum = nCountSum + nCount;

				// The rewritten record keeps its barcode and stock but takes the current user and
				// time, so strUser and strDate_1 read above are not written back.
				strRecord = MakeDPDScanRecord( strBarcode_1, nCountSum, strStock, m_strUser, strDate );
				AssetData.m_txtScanFile.SetRecord( nRecord, strRecord );

				AssetData.m_nScanModify = 1;

				strInfo = "成功修改一条记录!";
				lbStatus.Text = strInfo;
				lbStatus.ForeColor = COLOR_REAL;
				
				lbQty.Text = nCountSum.ToString();
			}

			DisplayStat();

			m_nFocusID = 0;
			tbBarcode.Focus();
			tbBarcode.SelectAll();
		}

		private void tbBarcode_GotFocus(object sender, System.EventArgs e)
		{
			m_nFocusID = 0;
		}

		private void tbCount_GotFocus(object sender, System.EventArgs e)
		{
			m_nFocusID = 1;
		}

		/// <summary>
		/// Walks the '|'-separated names in m_strFieldName up to m_nFieldNumber and stops at the
		/// first empty name; unknown names leave an empty field. For example, names
		/// "Barcode|Count|Stock" with ("A", 2, "S1") give "A|2|S1".
		/// </summary>
		private string MakeDPDScanRecord( string strBarcode, int nCount, string strStock, string strUser, string strDate )
		{
			string strRecord;
			strRecord = String.Empty;
			string strBuff;
			for( int i = 0; i < AssetData.m_FieldInfo.m_nFieldNumber; i++ )
			{
				strBuff = AssetData.ExtractSubString( AssetData.m_FieldInfo.m_strFieldName, i, '|' );
				if( strBuff.Length == 0 )
				{
					// No more field data
					break;
				}
				else
				{
					// Has more field data
					if( i != 0 )
					{
						strRecord = strRecord + '|';
					}
					if( strBuff == "Barcode" )
					{
						strRecord = strRecord + strBarcode;
					}
					if( strBuff == "Count" )
					{
						strRecord = strRecord + nCount.ToString();
					}
					if( strBuff == "Stock" )
					{
						strRecord = strRecord + strStock;
					}
					if( strBuff == "User" )
					{
						strRecord = strRecord + strUser;
					}
					if( strBuff == "Time" )
					{
						strRecord = strRecord + strDate;
					}
				}
			}
			return strRecord;
		}
	}
}
