/*
 * Two menu forms for a scanner screen: dlgUFIDACheck offers five large-icon entries for asset
 * stock-taking, and dlgStockCheck offers three for inventory stock-taking. Each form scales its
 * icons by AssetData.m_nDisplayScale and shows a hint in lbTips when the selection moves.
 * Activating an entry dispatches on its index to a modal dialog or an action. dlgUFIDACheck's Load
 * handler prepares the scan and result files, picks header strings and field counts by
 * m_nU8Version, and loads the field configuration. State lives in static AssetData members rather
 * than on the forms.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BarcodeScan {
	//用友U8资产盘点界面主窗口
	public class dlgUFIDACheck : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.Label lbTips;

		//构造函数
		public dlgUFIDACheck() {
			InitializeComponent();
			AssetData.GetDisplayPara();		//获取界面显示参数
			// Icons are 32 pixels times the display scale, so scale 2 gives 64x64. This must
			// follow GetDisplayPara, which sets the scale.
			imgMain.ImageSize = new Size(AssetData.m_nDisplayScale * 32, AssetData.m_nDisplayScale * 32);//图标缩放
			// An empty MainMenu is assigned only at scale 2; at other scales the form keeps no
			// menu.
			if(AssetData.m_nDisplayScale == 2) {
				MainMenu m_Menu = new MainMenu();
				this.Menu = m_Menu;
			}
			lvMain.View = View.LargeIcon;
			lvMain.LargeImageList = imgMain;
			lvMain.Items.Clear();
			ListViewItem item;
			item = new ListViewItem("1-盘点");	lvMain.Items.Add(item);
			item = new ListViewItem("2-盘盈");	lvMain.Items.Add(item);
			item = new ListViewItem("3-浏览");	lvMain.Items.Add(item);
			item = new ListViewItem("4-清除");	lvMain.Items.Add(item);
			item = new ListViewItem("5-返回");	lvMain.Items.Add(item);
			// ImageIndex i pairs item i with the i-th icon added in InitializeComponent, so
			// reordering items or icons must keep both lists in step.
			lvMain.Items[0].ImageIndex = 0;		//图标顺序
			lvMain.Items[1].ImageIndex = 1;
			lvMain.Items[2].ImageIndex = 2;
			lvMain.Items[3].ImageIndex = 3;
			lvMain.Items[4].ImageIndex = 4;
			// Item order defines each entry's action, because lvMain_Click and
			// lvMain_SelectedIndexChanged switch on the index position.
			lvMain.Items[0].Selected = true;
			lvMain.Items[0].Focused = true;
		}
		
		//加载事件
		void dlgUFIDACheck_Load(object sender, EventArgs e) {
			AssetData.SetDisplay(this);							//设置窗口缩放显示

			// Both files are initialized from names held in AssetData before the header strings
			// and field counts below are set.
			AssetData.InitScanFile(AssetData.m_strUFIDAScanFileName);				//初始化扫描文件
			AssetData.InitUFIDAResultFile(AssetData.m_strUFIDAResultFileName);		//初始化盘点结果文件

			// Versions share layouts in pairs (0/1, 2/3, 5/6), and 4 and 7 stand alone. Each field
			// count is the number of header names plus 20: for example, version 4 has 23 names and
			// a count of 43. A version outside 0–7 leaves the header and count at whatever values
			// they already had.
			int nU8Version = AssetData.m_nU8Version;		//扫描文件
			switch(nU8Version) {
			case 0:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注";
				AssetData.m_nScanField = 39;
				break;
			case 1:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注";
				AssetData.m_nScanField = 39;
				break;
			case 2:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人";
				AssetData.m_nScanField = 40;
				break;
			case 3:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人";
				AssetData.m_nScanField = 40;
				break;
			case 4:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期";
				AssetData.m_nScanField = 43;
				break;
			case 5:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期|序列号|商品码";
				AssetData.m_nScanField = 45;
				break;
			case 6:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期|序列号|商品码";
				AssetData.m_nScanField = 45;
				break;
			case 7:
				AssetData.m_strScanHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期|序列号|商品码|其它";
				AssetData.m_nScanField = 46;
				break;
			}
			// The result header and count mirror the scan header for every version, so the two
			// files keep the same column layout.
			switch(nU8Version) {					//盘点结果文件
			case 0:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注";
				AssetData.m_nResultField = 39;
				break;
			case 1:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注";
				AssetData.m_nResultField = 39;
				break;
			case 2:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人";
				AssetData.m_nResultField = 40;
				break;
			case 3:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人";
				AssetData.m_nResultField = 40;
				break;
			case 4:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期";
				AssetData.m_nResultField = 43;
				break;
			case 5:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期|序列号|商品码";
				AssetData.m_nResultField = 45;
				break;
			case 6:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期|序列号|商品码";
				AssetData.m_nResultField = 45;
				break;
			case 7:
				AssetData.m_strResultHead = "盘点单号|分类代码|资产编号|资产名称|品牌|规格型号|存放地点|管理人编码|使用人编码|人民币单价|购置日期|是否处理|盘查状态|盘点时间|盘点人员编码|存放地点(新)|管理人编码(新)|使用人编码(新)|备注|保管人|供应商编码|供应商名称|采购日期|序列号|商品码|其它";
				AssetData.m_nResultField = 46;
				break;
			}

			// Previous configuration is reset and the type set to 6 before the configuration file
			// is read.
			AssetData.m_FieldInfo.Reset();					//加载栏位信息配置文件 
			AssetData.m_FieldInfo.m_nFieldInfoType = 6;
			AssetData.m_FieldInfo.LoadCfgFile(AssetData.m_strUFIDAScanConfigFileName);
		}

		void lvMain_Click(object sender, System.EventArgs e) {
			// Every item is checked, so if several were selected, each of their actions would run
			// in index order.
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	OnCheck();		break;
					case 1:	OnAdd();		break;
					case 2:	OnBrowse();		break;
					case 3:	OnClear();		break;
					case 4:	OnBack();		break;
					}
				}
			}
		}

		void lvMain_SelectedIndexChanged(object sender, System.EventArgs e) {
			// If no item is selected, lbTips keeps its previous text.
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	lbTips.Text = "盘点资产处理";			break;
					case 1:	lbTips.Text = "资产盘盈处理";			break;
					case 2:	lbTips.Text = "浏览资产信息";			break;
					case 3:	lbTips.Text = "清除资产盘点结果信息";	break;
					case 4:	lbTips.Text = "返回上一级窗口";			break;
					}
				}
			}
		}

		//盘点资产
		void OnCheck() {
			// The dialog is modal; focus returns to the menu only after it closes.
			dlgUFIDAScanData dlg = new dlgUFIDAScanData();
			dlg.ShowDialog();		
			lvMain.Focus();
		}

		//资产盘盈
		void OnAdd() {
			string strRecord;
			string strResult;
			string strField;
			int pos;

			// Mode 0 is used, and the dialog is seeded with the record from
			// MakeResultRecordInfo(-1). Cancel leaves the result file untouched.
			dlgUFIDAAddData dlg = new dlgUFIDAAddData();
			dlg.m_nMode = 0;
			strRecord = AssetData.MakeResultRecordInfo(-1);
			dlg.m_strInfo = strRecord;
			if(dlg.ShowDialog() == DialogResult.Cancel) {
				return;
			}
			strRecord = dlg.m_strInfo;
			strResult = String.Empty;
			pos = 0;
			// Fields are read in pairs: the first of each pair only tests for the end, and the
			// second is kept. For "A|1|B|2", the pair at 0–1 yields "1" (pos is then 2, so there
			// is no leading bar), 2–3 appends "|2", and reading at 4 is empty, which stops the
			// loop. An empty first field in any pair ends the loop early.
			while(true) {
				strField = AssetData.ExtractSubString(strRecord, pos++, '|');
				if(strField.Length == 0) {
					break;
				}

				strField = AssetData.ExtractSubString(strRecord, pos++, '|');
				if(pos == 1 || pos == 2) {
					strResult += strField;
				}
				else {
					strResult = strResult + '|' + strField;
				}
			}
			// The rebuilt record is appended and counted, then the result file is written under a
			// wait cursor that is restored afterwards.
			AssetData.m_txtResultFile.AddRecord(strResult);
			AssetData.m_nResultRecord++;

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			AssetData.WriteUFIDAResultTxtFile(AssetData.m_strUFIDAResultFileName);
			Cursor.Current = cursor;						//显示光标→默认

			MessageBox.Show("资产添加成功!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			lvMain.Focus();
		}

        //浏览资产
        void OnBrowse() {
			dlgUFIDABrowse dlg = new dlgUFIDABrowse();
			dlg.ShowDialog();
			lvMain.Focus();
        }

		//清除文件
		void OnClear() {
			if(MessageBox.Show("是否要清除盘查结果文件?", "清除文件", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				// In-memory records and both counters are cleared first, then the result file is
				// written from that emptied state.
				AssetData.m_txtResultFile.Reset();

				AssetData.m_nResultRecord = 0;			//盘点记录数
				AssetData.m_nResultModify = 0;			//修改状态

				Cursor cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				AssetData.WriteUFIDAResultTxtFile(AssetData.m_strUFIDAResultFileName);
				Cursor.Current = cursor;						//显示光标→默认

				MessageBox.Show("盘查结果文件清除完毕!","", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			// Focus returns to the menu whether or not the user confirmed.
			lvMain.Focus();
		}

		//返回按钮按下
		void OnBack() {
			this.Close();			
		}

		//将扫描文件设置为按照原始顺序由盘点文件生成
		int MakeResultFromCheck() {
			// Every scan record is appended to m_txtResultFile in its original order.
			// m_nResultRecord is then set to the number copied, and the method always returns 1.
			int nCount = (int)AssetData.m_txtScanFile.m_nRecordCount;
			for(int i=0; i<nCount; i++) {
				string strTmp;
				strTmp = AssetData.m_txtScanFile.GetRecord(i);
			     AssetData.m_txtResultFile.AddRecord(strTmp);
			}
			AssetData.m_nResultRecord = nCount;
			AssetData.WriteUFIDAResultTxtFile(AssetData.m_strUFIDAResultFileName);
			return 1;
		}

		/// <summary>
		/// The designer container is disposed only on an explicit dispose, before the base form
		/// releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Icons are added in order from resource to resource4, matching ImageIndex 0–4. With
		/// OneClick activation, a single click raises ItemActivate and so runs lvMain_Click. The
		/// 32-pixel icon size set here is replaced in the constructor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgUFIDACheck));
			this.picMain = new System.Windows.Forms.PictureBox();
			this.imgMain = new System.Windows.Forms.ImageList();
			this.lvMain = new System.Windows.Forms.ListView();
			this.lbTips = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// picMain
			// 
			this.picMain.Image = ((System.Drawing.Image)(resources.GetObject("picMain.Image")));
			this.picMain.Location = new System.Drawing.Point(0, 0);
			this.picMain.Name = "picMain";
			this.picMain.Size = new System.Drawing.Size(318, 45);
			this.picMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// imgMain
			// 
			this.imgMain.ImageSize = new System.Drawing.Size(32, 32);
			this.imgMain.Images.Clear();
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
			// 
			// lvMain
			// 
			this.lvMain.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvMain.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvMain.LargeImageList = this.imgMain;
			this.lvMain.Location = new System.Drawing.Point(0, 39);
			this.lvMain.Name = "lvMain";
			this.lvMain.Size = new System.Drawing.Size(318, 210);
			this.lvMain.TabIndex = 7;
			this.lvMain.ItemActivate += new System.EventHandler(this.lvMain_Click);
			this.lvMain.SelectedIndexChanged += new System.EventHandler(this.lvMain_SelectedIndexChanged);
			// 
			// lbTips
			// 
			this.lbTips.BackColor = System.Drawing.SystemColors.Info;
			this.lbTips.Location = new System.Drawing.Point(0, 249);
			this.lbTips.Name = "lbTips";
			this.lbTips.Size = new System.Drawing.Size(318, 19);
			this.lbTips.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// dlgUFIDACheck
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lbTips);
			this.Controls.Add(this.lvMain);
			this.Controls.Add(this.picMain);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgUFIDACheck";
			this.Text = "用友U8资产盘点";
			this.Load += new System.EventHandler(this.dlgUFIDACheck_Load);
			this.ResumeLayout(false);

		}
	}

	/// <summary>
	/// Same menu pattern with three entries: direct count, reference count and back.
	/// </summary>
	public class dlgStockCheck : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.Label lbTips;

		//构造函数
		public dlgStockCheck() {		
			InitializeComponent();
			AssetData.GetDisplayPara();		//获取界面显示参数
			// Scaling works as in dlgUFIDACheck: scale 2 gives 64-pixel icons and an empty menu.
			imgMain.ImageSize = new Size(AssetData.m_nDisplayScale * 32, AssetData.m_nDisplayScale * 32);//图标缩放
			if(AssetData.m_nDisplayScale == 2) {
				MainMenu m_Menu = new MainMenu();
				this.Menu = m_Menu;
			}
			lvMain.View = View.LargeIcon;
			lvMain.LargeImageList = imgMain;
			lvMain.Items.Clear();
			ListViewItem item;
			item = new ListViewItem("1-直接盘");	lvMain.Items.Add(item);
			item = new ListViewItem("2-参照盘");	lvMain.Items.Add(item);
			item = new ListViewItem("3-返回");		lvMain.Items.Add(item);
			// Icons 0–2 pair with the three items, in the order they are added in
			// InitializeComponent.
			lvMain.Items[0].ImageIndex = 0;
			lvMain.Items[1].ImageIndex = 1;
			lvMain.Items[2].ImageIndex = 2;
			lvMain.Items[0].Selected = true;
			lvMain.Items[0].Focused = true;
		}

		//加载事件
		void dlgStockCheck_Load(object sender, EventArgs e) {

			// This Load handler only applies display scaling; it opens no files.
			AssetData.SetDisplay(this);				//设置窗口缩放显示

		}

		/// <summary>
		/// Index 0 opens direct counting, 1 opens reference counting and 2 closes the form.
		/// </summary>
		void lvMain_Click(object sender, System.EventArgs e) {
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	OnDPDScan();	break;
					case 1:	OnCPDScan();	break;
					case 2:	OnBack();		break;
					}
				}
			}
		}

		/// <summary>
		/// An unselected state leaves the hint unchanged.
		/// </summary>
		void lvMain_SelectedIndexChanged(object sender, System.EventArgs e) {
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	lbTips.Text = "直接盘点处理";	break;
					case 1:	lbTips.Text = "参照盘点处理";	break;
					case 2:	lbTips.Text = "返回上一级窗口";	break;
					}
				}
			}
		}

		//直接盘点
		void OnDPDScan() {
			// The dialog is modal; focus returns to the menu after it closes.
			dlgDPDScan dlg = new dlgDPDScan();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		//参照盘点
		void OnCPDScan() {
			dlgCPDScan dlg = new dlgCPDScan();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		//返回按钮按下
		void OnBack() {
			// Closing returns control to whichever window opened this form.
			this.Close();			
		}

		/// <summary>
		/// Disposal follows the same pattern as dlgUFIDACheck.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Three icons are loaded, indexed 0–2 to match the three items.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgStockCheck));
			this.picMain = new System.Windows.Forms.PictureBox();
			this.imgMain = new System.Windows.Forms.ImageList();
			this.lvMain = new System.Windows.Forms.ListView();
			this.lbTips = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// picMain
			// 
			this.picMain.Image = ((System.Drawing.Image)(resources.GetObject("picMain.Image")));
			this.picMain.Location = new System.Drawing.Point(0, 0);
			this.picMain.Name = "picMain";
			this.picMain.Size = new System.Drawing.Size(318, 45);
			this.picMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// imgMain
			// 
			this.imgMain.ImageSize = new System.Drawing.Size(32, 32);
			this.imgMain.Images.Clear();
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			// 
			// lvMain
			// 
			this.lvMain.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvMain.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvMain.LargeImageList = this.imgMain;
			this.lvMain.Location = new System.Drawing.Point(0, 39);
			this.lvMain.Name = "lvMain";
			this.lvMain.Size = new System.Drawing.Size(318, 210);
			this.lvMain.TabIndex = 3;
			this.lvMain.ItemActivate += new System.EventHandler(this.lvMain_Click);
			this.lvMain.SelectedIndexChanged += new System.EventHandler(this.lvMain_SelectedIndexChanged);
			// 
			// lbTips
			// 
			this.lbTips.BackColor = System.Drawing.SystemColors.Info;
			this.lbTips.Location = new System.Drawing.Point(0, 249);
			this.lbTips.Name = "lbTips";
			this.lbTips.Size = new System.Drawing.Size(318, 19);
			this.lbTips.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// dlgStockCheck
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lbTips);
			this.Controls.Add(this.lvMain);
			this.Controls.Add(this.picMain);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgStockCheck";
			this.Text = "库存盘点";
			this.Load += new System.EventHandler(this.dlgStockCheck_Load);
			this.ResumeLayout(false);
		}
	}
}
