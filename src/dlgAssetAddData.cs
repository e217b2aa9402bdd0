/*
 * Edits an asset's field list, which m_strInfo holds as alternating name and value segments
 * separated by '|'. On load the string is parsed into list rows: the hidden second column keeps
 * the field name, the third a display title and the fourth the value. Selecting a row copies its
 * title and value into the label and text box, and typing writes the text back into that row and
 * enables the add/change button. That button, F1, or a confirmed Enter rebuilds m_strInfo from the
 * rows and closes with OK. Esc closes with Cancel and leaves m_strInfo unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	public class dlgAssetAddData : System.Windows.Forms.Form
	{
		// 进行字段修改标志
		public int m_nModify;
		/// <summary>
		/// Row currently being edited, or -1 while no row is active; text changes are ignored while
		/// it is -1.
		/// </summary>
		public int m_nIndex;
		/// <summary>
		/// Number of rows loaded by DisplayField; the Down key stops at the last of them.
		/// </summary>
		public int m_nCount;
		/// <summary>
		/// Set to 1 after any edit; Enter then asks for confirmation before saving instead of
		/// closing straight away.
		/// </summary>
		public int m_nAddEnable;
		/// <summary>
		/// Set by the caller before showing: 0 selects the add wording, any other value the change
		/// wording.
		/// </summary>
		public int m_nMode;
		public string m_strInfo;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbFieldName;
		private System.Windows.Forms.TextBox tbFieldValue;
		private System.Windows.Forms.ListView lvInfo;
		private System.Windows.Forms.Button btnAddDevice;
		private System.Windows.Forms.Button btnExit;
		private System.ComponentModel.IContainer components;

		public dlgAssetAddData()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		//*****************************************************************
		// [显示外理]
		//*****************************************************************
		private void dlgAssetAddData_Load(object sender, System.EventArgs e)
		{
			lvInfo.BeginUpdate();

			// 检查屏幕分辨率缩放标志,
			// 如果为real scr. size,则使用菜单条
			if ( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menuMain = new MainMenu();
				this.Menu = menuMain;
			}

			// 显示窗口调整
			AssetData.SetDisplay( this );

			// 离线资产信息画面中添加Coulms
			ColumnHeader hdrColoum;
			hdrColoum = new System.Windows.Forms.ColumnHeader();
			hdrColoum.Text = "";
			hdrColoum.Width = 20;
			lvInfo.Columns.Add( hdrColoum );

			hdrColoum = new System.Windows.Forms.ColumnHeader();
			hdrColoum.Text = "字段编号";
			// Zero width hides the field name column, but the name stays readable through
			// SubItems[1] when m_strInfo is rebuilt.
			hdrColoum.Width = 0;
			hdrColoum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lvInfo.Columns.Add( hdrColoum );

			hdrColoum = new System.Windows.Forms.ColumnHeader();
			hdrColoum.Text = "字段名称";
			// Widths scale with the display settings; for example, a ratio of 1.0 and a scale of 2
			// give 180 pixels here.
			hdrColoum.Width = (int)( 90*AssetData.m_ratioWidth*AssetData.m_nDisplayScale );
			hdrColoum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			lvInfo.Columns.Add( hdrColoum );

			hdrColoum = new System.Windows.Forms.ColumnHeader();
			hdrColoum.Text = "字段内容";
			hdrColoum.Width = (int)( 120*AssetData.m_ratioWidth*AssetData.m_nDisplayScale );
			lvInfo.Columns.Add( hdrColoum );

			// 清空资产信息画面
			lvInfo.Items.Clear();
			lvInfo.EndUpdate();

			// 当前模式是否是"添加资产"
			if  ( m_nMode == 0) {
                lbTitle.Text = "添加资产";
                btnAddDevice.Text = "添加[F1]";
			} else {
                lbTitle.Text = "变更资产";
                btnAddDevice.Text = "变更[F1]";
			}
			// 进行资产初始设置
			m_nModify = 0;
			m_nIndex = -1;
			m_nCount = 0;
			m_nAddEnable = 0;

			// 显示资产字段
			DisplayField();
		    
			// 设置添加资产不可使用
			btnAddDevice.Enabled = false;
		}

		//*****************************************************************
		// [退出处理]
		//*****************************************************************
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		// 显示资产字段
		private void DisplayField()
		{
			// Rebuilds the rows from m_strInfo, reading a name at each even segment index and its
			// value at the following odd one. "A|1|B|2|" reads names from segments 0 and 2 and
			// values from 1 and 3. The loop stops at the first pair whose name segment is empty.
			string strFieldName;
			string strFieldValue;
			lvInfo.BeginUpdate();
			ListViewItem liItem;
			ListViewItem.ListViewSubItem lvsliField;

			string strBufName;
			string strBufValue;
			int i,nIndex;

			Cursor cr = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// 清空资产信息画面
			lvInfo.Items.Clear();
			nIndex = lvInfo.Items.Count;

			// 取得被显示资产字段字符串
            
			i = 0;
			while ( true ) {
				strFieldName = AssetData.ExtractSubString( m_strInfo, i++, '|' );
				strFieldValue = AssetData.ExtractSubString( m_strInfo, i++, '|' );

                strBufName = AssetData.m_FieldInfo.GetFieldTextFromName(strFieldName);
				if ( strFieldName.Length == 0 )
					break;

				liItem = new ListViewItem();
				liItem.Text = "";
				liItem.ImageIndex = nIndex;

				strBufValue = strFieldName;
				lvsliField = new ListViewItem.ListViewSubItem();
				lvsliField.Text = strBufValue;
				liItem.SubItems.Add( lvsliField );

				strBufValue = strBufName;
				lvsliField = new ListViewItem.ListViewSubItem();
				lvsliField.Text = strBufValue;
				liItem.SubItems.Add( lvsliField );

				strBufValue = strFieldValue;
				lvsliField = new ListViewItem.ListViewSubItem();
				lvsliField.Text = strBufValue;
				liItem.SubItems.Add( lvsliField );

				lvInfo.Items.Add( liItem );
				nIndex++;
			}
			m_nIndex = 0;
			// The count equals the rows added, for example 2 for two pairs.
			m_nCount = nIndex;

			// Selecting row 0 raises SelectedIndexChanged, which runs lvInfo_ItemActivate and
			// fills the label and text box from that row.
			lvInfo.Items[m_nIndex].Selected = true;

			Cursor.Current = cr;
			lvInfo.EndUpdate();
		}

		//******************************************************
		// [条形码框改变]
		//******************************************************
		private void tbFieldValue_TextChanged(object sender, System.EventArgs e)
		{
			if ( m_nIndex == -1 )
				return;

			// m_nModify is 1 while lvInfo_ItemActivate loads a row's value into the box, so that
			// programmatic change neither overwrites the row nor enables the button.
			if ( m_nModify == 0 ) {
		        string strValue = this.tbFieldValue.Text;
				// '|' separates segments in m_strInfo, so a typed '|' becomes a space: "a|b" is
				// stored as "a b".
				strValue = strValue.Replace('|', ' ');
				lvInfo.Items[m_nIndex].SubItems[3].Text = strValue;

				btnAddDevice.Enabled = true;
				m_nAddEnable = 1;
			}
		}

		//********************************************************
		// [添加设备]
		//********************************************************
		private void btnAddDevice_Click(object sender, System.EventArgs e)
		{
			int i, nNum, nDisplay;
			string strFieldName;
			string strFieldValue;
			string strInfo = string.Empty;

			// Walks the configured fields in order and skips those whose display flag is 0, so
			// nDisplay counts only shown fields and picks the matching row. With four fields where
			// field 1 is hidden, rows 0, 1 and 2 pair with fields 0, 2 and 3. This depends on the
			// rows being in that same order.
			nNum = AssetData.m_FieldInfo.m_nFieldNumber;
			nDisplay = 0;

			// 根据资产配置文件，对资产信息附加数据进行追加
			for ( i=0; i<nNum; i++ ) {

				// 当前字段是否有显示字段
				if ( AssetData.m_FieldInfo.GetFieldDisplay(i) == 0 )
					continue;

				strFieldName = lvInfo.Items[nDisplay].SubItems[1].Text;
				strFieldValue = lvInfo.Items[nDisplay].SubItems[3].Text;

                // Each row adds "name|value|", so two rows give "A|1|B|2|", the same layout
                // DisplayField parses.
                strInfo += strFieldName;
                strInfo += '|';
                strInfo += strFieldValue;
                strInfo += '|';

				nDisplay++;
			}
            m_strInfo = strInfo;

			// 进行资产初始设置
			m_nModify = 0;
			m_nIndex = -1;
			m_nAddEnable = 0;

			// 显示资产字段
			DisplayField();
			btnAddDevice.Enabled = false;

			lbFieldName.Text = "字段名称:";
            tbFieldValue.Text = "";

			// Once OK is returned, the caller can read the rebuilt m_strInfo.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		/// <summary>
		/// Handles Enter. With edits pending it asks Yes/No in the add or change wording and, on
		/// Yes, saves through btnAddDevice_Click; answering No keeps the dialog open. With no edits
		/// it closes with OK at once.
		/// </summary>
		private void OnOK()
		{
			if ( m_nAddEnable == 1) {
				if ( m_nMode == 0 ) {
					if ( MessageBox.Show("资产内容是否要添加?\n"+
						            "选择'是'，添加资产并退出；\n"+
                                    "选择'否'，则取消。",
						"信息提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) != DialogResult.Yes )
						return;
				} else {
					if ( MessageBox.Show("资产内容是否要修改?\n"+
						"选择'是'，修改资产并退出；\n"+
						"选择'否'，则取消。",
						"信息提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) != DialogResult.Yes )
						return;
				}
				// Yes takes the edits as F1 does, which also closes with OK.
				btnAddDevice_Click(null, null);
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		// *******************************************
		// [资产信息画面选中项目变更处理]
		// *******************************************
		private void lvInfo_ItemActivate(object sender, System.EventArgs e)
		{
			string strFieldName;
			string strTitle;
			string strFieldValue;
			int i,n;

			// Clears the ">" marker of the previously active row before the newly selected row
			// takes it.
			if ( m_nIndex != -1 )
				lvInfo.Items[m_nIndex].SubItems[0].Text= "";

			n = lvInfo.Items.Count;
			for ( i=0; i<n; i++ ) {
				if ( lvInfo.Items[i].Selected == true ) {
					strFieldName = lvInfo.Items[i].SubItems[1].Text;
					strTitle = lvInfo.Items[i].SubItems[2].Text;
					strFieldValue = lvInfo.Items[i].SubItems[3].Text;

					m_nIndex = i;
					m_nModify = 1;

					lbFieldName.Text = strTitle;
					tbFieldValue.Text = strFieldValue;

					m_nModify = 0;

					// 判断"盘点单位"不可变更
					if ( strFieldName == "Field1" ) {
						tbFieldValue.Enabled = false;
					} else {
						tbFieldValue.Enabled = true;
					}

					lvInfo.Items[i].SubItems[0].Text = ">";
					tbFieldValue.Focus();
					break;
				}
			}
		}

		/// <summary>
		/// Routes selection changes through the same handler, so clicking a row and arrow
		/// navigation load it the same way.
		/// </summary>
		private void lvInfo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvInfo_ItemActivate(sender, e);
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form before the focused control, and setting
		/// Handled stops further processing.
		/// </summary>
		private void dlgAssetAddData_KeyDown(object sender, KeyEventArgs e)
		{
			// 是否Esc健
			if ( e.KeyCode == Keys.Escape ) {
				btnExit_Click(null, null);
				e.Handled = true;
				return;
			}

			// 是否Enter键
			if ( e.KeyCode == Keys.Enter ) {
				OnOK();
				e.Handled = true;
				return;
			}

			// 是否F1键
			if ( e.KeyCode == Keys.F1 ) {
				btnAddDevice_Click(null, null);
				e.Handled = true;
				return;
			}

			if ( e.KeyCode == Keys.Up ) {
				lvInfo.Focus();
				// Up and Down keep the active row within 0 to m_nCount-1, moving the marker,
				// reloading the editor and scrolling the row into view. At either end the key only
				// moves focus to the list.
				if ( m_nIndex > 0 ) {
					lvInfo.Items[m_nIndex].SubItems[0].Text = "";
					m_nIndex--;
					lvInfo.Items[m_nIndex].Selected = true;
					lvInfo_ItemActivate(sender, e);
					lvInfo.EnsureVisible( m_nIndex );
				}
				e.Handled = true;
				return;
			}

			if ( e.KeyCode == Keys.Down ) {
				lvInfo.Focus();
				if ( m_nIndex < m_nCount-1 ) {
					lvInfo.Items[m_nIndex].SubItems[0].Text = "";
					m_nIndex++;
					lvInfo.Items[m_nIndex].Selected = true;
					lvInfo_ItemActivate(sender, e);
					lvInfo.EnsureVisible( m_nIndex );
				}
				e.Handled = true;
				return;
			}
		}
		//*****************************************************************
		// [释放资源]
		//*****************************************************************
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the controls added to the form are
			// released by the base class.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbFieldName = new System.Windows.Forms.Label();
			this.tbFieldValue = new System.Windows.Forms.TextBox();
			this.lvInfo = new System.Windows.Forms.ListView();
			this.btnAddDevice = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbTitle
			// 
			this.lbTitle.Location = new System.Drawing.Point(3, 2);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(315, 19);
			this.lbTitle.Text = "label1";
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lbFieldName
			// 
			this.lbFieldName.Location = new System.Drawing.Point(3, 22);
			this.lbFieldName.Name = "lbFieldName";
			this.lbFieldName.Size = new System.Drawing.Size(315, 19);
			this.lbFieldName.Text = "字段名称:";
			// 
			// tbFieldValue
			// 
			this.tbFieldValue.Location = new System.Drawing.Point(3, 38);
			this.tbFieldValue.Name = "tbFieldValue";
			this.tbFieldValue.Size = new System.Drawing.Size(312, 23);
			this.tbFieldValue.TabIndex = 2;
			this.tbFieldValue.TextChanged += new System.EventHandler(this.tbFieldValue_TextChanged);
			// 
			// lvInfo
			// 
			this.lvInfo.FullRowSelect = true;
			this.lvInfo.Location = new System.Drawing.Point(3, 63);
			this.lvInfo.Name = "lvInfo";
			this.lvInfo.Size = new System.Drawing.Size(312, 170);
			this.lvInfo.TabIndex = 3;
			this.lvInfo.View = System.Windows.Forms.View.Details;
			this.lvInfo.ItemActivate += new System.EventHandler(this.lvInfo_ItemActivate);
			this.lvInfo.SelectedIndexChanged += new System.EventHandler(this.lvInfo_SelectedIndexChanged);
			// 
			// btnAddDevice
			// 
			this.btnAddDevice.Location = new System.Drawing.Point(46, 237);
			this.btnAddDevice.Name = "btnAddDevice";
			this.btnAddDevice.Size = new System.Drawing.Size(90, 30);
			this.btnAddDevice.TabIndex = 4;
			this.btnAddDevice.Text = "添加[F1]";
			this.btnAddDevice.Click += new System.EventHandler(this.btnAddDevice_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(187, 237);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgAssetAddData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnAddDevice);
			this.Controls.Add(this.lvInfo);
			this.Controls.Add(this.tbFieldValue);
			this.Controls.Add(this.lbFieldName);
			this.Controls.Add(this.lbTitle);
			this.KeyPreview = true;
			this.Name = "dlgAssetAddData";
			this.Text = "通用资产盘点-盘盈资产";
			this.Load += new System.EventHandler(this.dlgAssetAddData_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgAssetAddData_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
