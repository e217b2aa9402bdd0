/*
 * Menu screen for the general asset count. It shows seven icon items, and activating one opens the
 * count, add or browse dialogs or closes the screen. On load it resets the shared
 * AssetData.m_FieldInfo, loads this screen's field settings and opens the asset scan file. This is
 * needed because the stock count screens load their own settings into the same object. OnAdd takes
 * a new record from dlgAssetAddData, appends it to the shared scan file and writes the file at
 * once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BarcodeScan {
	//通用资产盘点界面主窗口
	public class dlgAssetCheck : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.Label lbTips;

		//构造函数
		public dlgAssetCheck() {
			InitializeComponent();
			// Display parameters must be read before the next line, because the icon size depends
			// on m_nDisplayScale; at scale 2 the icons become 64 by 64.
			AssetData.GetDisplayPara();		//获取界面显示参数
			imgMain.ImageSize = new Size(AssetData.m_nDisplayScale * 32, AssetData.m_nDisplayScale * 32);//图标缩放
			if(AssetData.m_nDisplayScale == 2) {
				MainMenu m_Menu = new MainMenu();
				this.Menu = m_Menu;
			}
			lvMain.View = View.LargeIcon;
			lvMain.LargeImageList = imgMain;
			lvMain.Items.Clear();
			ListViewItem item;
			item = new ListViewItem("1-盘点");		lvMain.Items.Add(item);
			item = new ListViewItem("2-盘盈");		lvMain.Items.Add(item);
			item = new ListViewItem("3-浏览所有");	lvMain.Items.Add(item);
			item = new ListViewItem("4-浏览盘亏");	lvMain.Items.Add(item);
			item = new ListViewItem("5-浏览盘实");	lvMain.Items.Add(item);
			item = new ListViewItem("6-浏览盘盈");	lvMain.Items.Add(item);
			item = new ListViewItem("7-返回");		lvMain.Items.Add(item);
			for(int i=0; i<lvMain.Items.Count; i++) {
				// Item i uses the i-th icon added in InitializeComponent, so the item list and the
				// icon list must keep the same order.
				lvMain.Items[i].ImageIndex = i;		//图标顺序
			}
			lvMain.Items[0].Selected = true;
			lvMain.Items[0].Focused = true;
		}

		//加载事件
		void dlgAssetCheck_Load(object sender, EventArgs e) {
			AssetData.SetDisplay(this);							//设置窗口缩放显示

			// Reset comes first so that settings left by another screen sharing m_FieldInfo do not
			// mix with this screen's settings.
			AssetData.m_FieldInfo.Reset();					//加载栏位信息配置文件
			AssetData.m_FieldInfo.m_nFieldInfoType = 5;
			AssetData.m_FieldInfo.LoadCfgFile(AssetData.m_strAssetScanConfigFileName);
			// The scan file is opened only after the field settings are loaded.
			AssetData.InitScanFile(AssetData.m_strAssetScanFileName);				//初始化扫描文件
		}

		/// <summary>
		/// Wired to ItemActivate, which fires on one click. Each case index is the item's position
		/// in the constructor's list, so reordering items means changing this switch and the tips
		/// switch.
		/// </summary>
		void lvMain_Click(object sender, System.EventArgs e) {
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	OnCheck();		break;
					case 1:	OnAdd();		break;
					case 2:	OnBrowse(0);	break;
					case 3:	OnBrowse(1);	break;
					case 4:	OnBrowse(2);	break;
					case 5:	OnBrowse(3);	break;
					case 6:	OnBack();		break;
					}
				}
			}
		}

		void lvMain_SelectedIndexChanged(object sender, System.EventArgs e) {
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	lbTips.Text = "盘点资产处理";		break;
					case 1:	lbTips.Text = "资产盘盈处理";		break;
					case 2:	lbTips.Text = "浏览所有资产";		break;
					case 3:	lbTips.Text = "浏览盘亏资产";		break;
					case 4:	lbTips.Text = "浏览盘实资产";		break;
					case 5:	lbTips.Text = "浏览盘盈资产";		break;
					case 6:	lbTips.Text = "返回上一级窗口";		break;
					}
				}
			}
		}

		//盘点资产
		void OnCheck() {
			dlgAssetScanData dlg = new dlgAssetScanData();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		//资产盘盈
		void OnAdd() {
			dlgAssetAddData dlg = new dlgAssetAddData();
			dlg.m_nMode = 0;
			// The dialog starts from the info string for index -1 rather than from an existing
			// record's index.
			dlg.m_strInfo = AssetData.MakeScanRecordInfo(-1);
			if(dlg.ShowDialog() == DialogResult.Cancel) {
				return;
			}
			// The values of the returned name|value pairs, then the status, make the new record,
			// as dlgAssetScanData.btnModify_Click rebuilds a record.
			string strRecord = dlg.m_strInfo;
			string strResult = String.Empty;
			// Example: info "sAssetNum|A01|sName|Desk" gives A01 at pos 1 and Desk at pos 3, then
			// stops at the empty name at pos 4, so the record becomes "A01|Desk|" plus the status.
			for(int pos=0; AssetData.ExtractSubString(strRecord, pos, '|').Length != 0; pos+=2) {
				strResult += AssetData.ExtractSubString(strRecord, pos+1, '|') + '|';
			}
			strResult += "盘盈";
			AssetData.m_txtScanFile.AddRecord(strResult);
			// m_nScanRecord is kept separately from the file's own record count, so it is raised
			// here by hand.
			AssetData.m_nScanRecord++;

			// The previous cursor is saved so that it can be put back after the wait cursor is
			// shown during the write.
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			AssetData.WriteScanTxtFile();
			Cursor.Current = cursor;						//显示光标→默认

			MessageBox.Show("资产添加成功!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			lvMain.Focus();
		}

		//浏览资产
		void OnBrowse(int nBrowseDataType) {
			dlgAssetBrowseData dlg = new dlgAssetBrowseData();
			// Browse types 0 to 3 match menu items 3 to 6: all, loss, real and surplus assets.
			dlg.m_nBrowseDataType = nBrowseDataType;
			dlg.ShowDialog();
			// Focus goes back to the list so the next choice can be made from the keypad.
			lvMain.Focus();
		}

		//返回按钮按下
		void OnBack() {
			this.Close();
		}

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgAssetCheck));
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
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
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
			// dlgAssetCheck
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
			this.Name = "dlgAssetCheck";
			this.Text = "通用资产盘点";
			this.Load += new System.EventHandler(this.dlgAssetCheck_Load);
			this.ResumeLayout(false);
		}
	}
}
