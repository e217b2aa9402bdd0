/*
 * A menu of three icons whose position decides the action: item 0 runs stock-in, item 1 runs
 * stock-out and item 2 closes the form. OnScan does the shared work for both scans. It resets the
 * shared field layout, loads the given configuration and scan file, opens dlgSTIBarcode modally
 * with the stock type, and saves the scan file once that dialog returns. lbTips follows the
 * selection with a hint for the chosen item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BarcodeScan {
	/// <summary>
	/// Stock in/out menu: stock-in, stock-out and return. Each entry loads its own scan file and
	/// counts in dlgSTIBarcode; the file is written here when that screen closes.
	/// </summary>
	public class dlgStockInOut : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.Label lbTips;

		//构造函数
		public dlgStockInOut() {
			InitializeComponent();
			AssetData.GetDisplayPara();		//获取界面显示参数
			// GetDisplayPara must run first so the scale is known; at scale 2 the icons become 64
			// by 64 pixels instead of 32.
			imgMain.ImageSize = new Size(AssetData.m_nDisplayScale * 32, AssetData.m_nDisplayScale * 32);//图标缩放
			if(AssetData.m_nDisplayScale == 2) {
				MainMenu m_Menu = new MainMenu();
				this.Menu = m_Menu;
			}
			lvMain.View = View.LargeIcon;
			lvMain.LargeImageList = imgMain;
			lvMain.Items.Clear();
			ListViewItem item;
			item = new ListViewItem("1-入库");	lvMain.Items.Add(item);
			item = new ListViewItem("2-出库");	lvMain.Items.Add(item);
			item = new ListViewItem("3-返回");	lvMain.Items.Add(item);
			// These image indexes match the order of the three icons added to imgMain in
			// InitializeComponent.
			lvMain.Items[0].ImageIndex = 0;
			lvMain.Items[1].ImageIndex = 1;
			lvMain.Items[2].ImageIndex = 2;
			lvMain.Items[0].Selected = true;
			lvMain.Items[0].Focused = true;
		}

		//加载事件
		void dlgStockInOut_Load(object sender, EventArgs e) {
			AssetData.SetDisplay(this);				//设置窗口缩放显示
		}

		void lvMain_Click(object sender, System.EventArgs e) {
			// The loop index, not the item text, picks the action, so reordering the items changes
			// what each one does.
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	OnStockIn();	break;
					case 1:	OnStockOut();	break;
					case 2:	OnBack();		break;
					}
				}
			}
		}

		void lvMain_SelectedIndexChanged(object sender, System.EventArgs e) {
			for(int i=0; i<lvMain.Items.Count; i++) {
				if(lvMain.Items[i].Selected) {
					switch(i) {
					case 0:	lbTips.Text = "入库扫描处理";	break;
					case 1:	lbTips.Text = "出库扫描处理";	break;
					case 2:	lbTips.Text = "返回上一级窗口";	break;
					}
				}
			}
		}

		//入库
		void OnStockIn() {
			// Field layout type 3 with stock type 0 selects stock-in; stock-out passes 4 and 1.
			OnScan(3, AssetData.m_strSTIScanConfigFileName, AssetData.m_strSTIScanFileName, 0);
		}

		//出库
		void OnStockOut() {
			OnScan(4, AssetData.m_strSTOScanConfigFileName, AssetData.m_strSTOScanFileName, 1);
		}

		void OnScan(int nFieldInfoType, string strConfigFileName, string strScanFileName, int nStockType) {
			// Order matters: the layout is reset and loaded before the scan file is opened and
			// before the dialog reads either.
			AssetData.m_FieldInfo.Reset();
			AssetData.m_FieldInfo.m_nFieldInfoType = nFieldInfoType;
			AssetData.m_FieldInfo.LoadCfgFile(strConfigFileName);
			AssetData.InitScanFile(strScanFileName);

			dlgSTIBarcode dlg = new dlgSTIBarcode();
			dlg.m_nStockType = nStockType;
			dlg.ShowDialog();

			// dlgSTIBarcode only marks the scan data as modified, so it is saved here.
			if(AssetData.m_nScanModify == 1) {
				AssetData.WriteScanTxtFile();
				AssetData.m_nScanModify = 0;
			}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgStockInOut));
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
			// dlgStockInOut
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
			this.Name = "dlgStockInOut";
			this.Text = "出库入库";
			this.Load += new System.EventHandler(this.dlgStockInOut_Load);
			this.ResumeLayout(false);
		}
	}
}
