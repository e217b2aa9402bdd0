/*
 * Main menu form of a barcode scanning program. The constructor sizes icons by the display scale,
 * fills an eight-item icon list and creates the shared AssetData objects: the INI profile, 50
 * dictionary slots, the system config, and the scan, result and license files. On load it shows a
 * splash dialog and starts a 500 ms timer. That timer's single tick checks the system clock and
 * matches device-derived license codes against the license file records, setting the module flags
 * in AssetData. Clicking an item runs the handler chosen by its position, which opens a dialog
 * modally and then returns focus to the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data;
using System.Threading;
using System.Reflection;
using System.IO;


namespace BarcodeScan
{
	/// <summary>
	/// Summary description for dlgMain.
	/// </summary>
	public class dlgMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		public dlgMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			//为UI设定屏幕适应性
			//
			AssetData.GetDisplayPara();

			// Icons are 32 pixels per side times AssetData.m_nDisplayScale, so a scale of 2 gives
			// 64x64 images; the scale is read only after AssetData.GetDisplayPara() has been
			// called above.
			imgMain.ImageSize = new Size(32*AssetData.m_nDisplayScale,32*AssetData.m_nDisplayScale);

			if (AssetData.m_nDisplayScale == 2)
			{
				//添加Menu
				MainMenu mnuMain = new MainMenu();
				this.Menu = mnuMain;
			}
			
			//
			//初始化UI数据
			//
			lvMain.View = View.LargeIcon;
			lvMain.LargeImageList = imgMain;
			lvMain.Items.Clear();
			// Item order matters: each item's position is also its ImageIndex below and its switch
			// case in lvMain_Click and lvMain_SelectedIndexChanged, so inserting or reordering an
			// item means changing all three places.
			ListViewItem item1;
			item1 = new ListViewItem("1-序列号");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("2-盘库存");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("3-出入库");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("4-盘资产");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("5-用友U8");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("6-设置");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("7-关于");
			lvMain.Items.Add(item1);
			item1 = new ListViewItem("8-退出");
			lvMain.Items.Add(item1);

			lvMain.Items[0].ImageIndex=0;
			lvMain.Items[1].ImageIndex=1;
			lvMain.Items[2].ImageIndex=2;
			lvMain.Items[3].ImageIndex=3;
			lvMain.Items[4].ImageIndex=4;
			lvMain.Items[5].ImageIndex=5;
			lvMain.Items[6].ImageIndex=6;
			lvMain.Items[7].ImageIndex=7;

			// Preselecting the first item gives the list an initial selection that matches the tip
			// text set just below.
			lvMain.Items[0].Selected = true;
			lvMain.Items[0].Focused  = true;

			lbTips.Text = "序列号扫描采集程序";

			// The directory of the executing assembly's CodeBase is kept in AssetData as the
			// application path.
			AssetData.m_strAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

			AssetData.m_iniFileProfile = new CIniFileProfile.CIniFileProfile(AssetData.m_strIniFileProfileName);

			// There are fixed slots for 50 dictionaries; each slot starts with an empty file, an
			// empty name and zero field and record counts.
			AssetData.m_txtDictFile    = new CTxtFile.CTxtFile[50];
			AssetData.m_strDictName   = new string[50];
			AssetData.m_nDictField    = new int[50];
			AssetData.m_nDictRecord   = new int[50];
			for (int i=0;i<50;i++)
			{
				AssetData.m_txtDictFile[i] = new CTxtFile.CTxtFile();
				AssetData.m_strDictName[i] = string.Empty;
				AssetData.m_nDictField[i]  = 0;
				AssetData.m_nDictRecord[i] = 0;
			}


			AssetData.m_iniSystemConfig   = new CIniFile.CIniFile("");
			AssetData.m_iniSystemConfig.Reset();
			AssetData.m_iniSystemConfig.Reset();
			// The path is set before ReadFile, and ReadFile must run before the GetValue calls
			// below; the Title read here becomes the form caption in dlgMain_Load.
			AssetData.m_iniSystemConfig.SetPath(AssetData.m_strSystemConfigFileName);
			AssetData.m_iniSystemConfig.ReadFile();

			string szSection = "Info";
			AssetData.m_strSystem_Title   = AssetData.m_iniSystemConfig.GetValue(szSection,"Title");
			AssetData.m_strSystem_Company = AssetData.m_iniSystemConfig.GetValue(szSection,"Company");

			// Field info, scan config, and the scan, result and license file objects are created
			// and reset here, so the module dialogs and the timer's license check find them
			// already present.
			AssetData.m_FieldInfo = new CFieldInfo();
			AssetData.m_FieldInfo.Reset();

			AssetData.m_iniScanConfig = new CIniFile.CIniFile("");
			AssetData.m_iniScanConfig.Reset();
			AssetData.m_txtScanFile   = new CTxtFile.CTxtFile();
			AssetData.m_txtScanFile.Reset();
			AssetData.m_txtResultFile = new CTxtFile.CTxtFile();
			AssetData.m_txtResultFile.Reset();
			AssetData.m_txtLicenseFile = new CTxtFile.CTxtFile();
			AssetData.m_txtLicenseFile.Reset();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the component container; base.Dispose runs in both
			// cases.
			if ( disposing )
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgMain));
			this.picMain = new System.Windows.Forms.PictureBox();
			this.imgMain = new System.Windows.Forms.ImageList();
			this.timer = new System.Windows.Forms.Timer();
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
			this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
			// 
			// timer
			// 
			this.timer.Interval = 500;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// lvMain
			// 
			this.lvMain.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvMain.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvMain.LargeImageList = this.imgMain;
			this.lvMain.Location = new System.Drawing.Point(0, 39);
			this.lvMain.Name = "lvMain";
			this.lvMain.Size = new System.Drawing.Size(318, 210);
			this.lvMain.TabIndex = 1;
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
			// dlgMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lbTips);
			this.Controls.Add(this.lvMain);
			this.Controls.Add(this.picMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgMain";
			this.Text = "云马扫码通";
			this.Load += new System.EventHandler(this.dlgMain_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.Label lbTips;

		/// <summary>
		/// Applies display settings to this form, starts the timer, replaces the designer caption
		/// with the configured title, then shows the splash dialog modally before giving the list
		/// focus.
		/// </summary>
		private void dlgMain_Load(object sender, System.EventArgs e)
		{
			AssetData.SetDisplay(this);

			timer.Enabled = true;

			this.Text = AssetData.m_strSystem_Title;

			dlgSplash dlg = new dlgSplash();
			dlg.ShowDialog();

			lvMain.Focus();
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// The timer is switched off first so the checks below run once, on the first tick
			// after load; left enabled, they would repeat every 500 ms.
			timer.Enabled = false;
			
			string strDateTime = AssetData.GetCurrentDateTime();
			// The first four characters of the current date-time string are compared as text with
			// a fixed year string; an earlier value means the clock needs setting, so the user is
			// warned and the date-time dialog is opened.
			if (strDateTime.Substring(0,4).CompareTo("2016") < 0)
			{
				MessageBox.Show("系统时间需要重新设置。","信息提示",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				
				dlgDateTime dlg = new dlgDateTime();
				dlg.ShowDialog();
			}

			// All module flags and counters start cleared, so a failed public check below leaves
			// every module flag false.
			AssetData.m_bRegKeyPUB = false;
			AssetData.m_bRegKeySN  = false;
			AssetData.m_bRegKeyPD  = false;
			AssetData.m_bRegKeyST  = false;
			AssetData.m_bRegKeyAC  = false;
			AssetData.m_bRegKeyU8  = false;
			AssetData.m_nRegKeySN  = 0;
			AssetData.m_nRegKeyPD  = 0;
			AssetData.m_nRegKeyST  = 0;
			AssetData.m_nRegKeyAC  = 0;
			AssetData.m_nRegKeyU8  = 0;

			// Every expected code is derived from this device's ID: one public code, plus one per
			// module using the same first argument and module numbers 1 to 5 for the SN, PD, ST,
			// AC and U8 flags.
			CProductKey.CProductKey prod = new CProductKey.CProductKey();
			string strDeviceID = prod.GetDeviceID();
			AssetData.m_strRegKeyPUB = prod.GetLicenseCodePublic(strDeviceID);
			AssetData.m_strRegKeySN  = prod.GetLicenseCode(strDeviceID,1001,1);
			AssetData.m_strRegKeyPD  = prod.GetLicenseCode(strDeviceID,1001,2);
			AssetData.m_strRegKeyST  = prod.GetLicenseCode(strDeviceID,1001,3);
			AssetData.m_strRegKeyAC  = prod.GetLicenseCode(strDeviceID,1001,4);
			AssetData.m_strRegKeyU8  = prod.GetLicenseCode(strDeviceID,1001,5);

			AssetData.InitLicenseFile(AssetData.m_strLicenseFileName);
			AssetData.m_strLicenseHead = "软件ID|模块ID|注册信息";
			AssetData.m_nLicenseField = 3;
			int i;
			string strItemText;
			// Each search loop compares whole license-file records with one expected code and
			// stops at the first exact match; with zero records no loop body runs and the flag
			// stays false.
			for (i=0;i<AssetData.m_nLicenseRecord;i++)
			{
				strItemText = AssetData.m_txtLicenseFile.GetRecord(i);
				if (strItemText == AssetData.m_strRegKeyPUB)
				{
					AssetData.m_bRegKeyPUB = true;
					break;
				}
			}
			// Without the public code the method returns here, so all module flags stay false and
			// each module handler shows its demo-mode warning.
			if (!AssetData.m_bRegKeyPUB)
			{
				MessageBox.Show("本程序未找到注册授权信息，无法在该设备上运行!","信息提示",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				return;
			}

			for (i=0;i<AssetData.m_nLicenseRecord;i++)
			{
				strItemText = AssetData.m_txtLicenseFile.GetRecord(i);
				if (strItemText == AssetData.m_strRegKeySN)
				{
					AssetData.m_bRegKeySN = true;
					break;
				}
			}
			for (i=0;i<AssetData.m_nLicenseRecord;i++)
			{
				strItemText = AssetData.m_txtLicenseFile.GetRecord(i);
				if (strItemText == AssetData.m_strRegKeyPD)
				{
					AssetData.m_bRegKeyPD = true;
					break;
				}
			}
			for (i=0;i<AssetData.m_nLicenseRecord;i++)
			{
				strItemText = AssetData.m_txtLicenseFile.GetRecord(i);
				if (strItemText == AssetData.m_strRegKeyST)
				{
					AssetData.m_bRegKeyST = true;
					break;
				}
			}
			for (i=0;i<AssetData.m_nLicenseRecord;i++)
			{
				strItemText = AssetData.m_txtLicenseFile.GetRecord(i);
				if (strItemText == AssetData.m_strRegKeyAC)
				{
					AssetData.m_bRegKeyAC = true;
					break;
				}
			}
			for (i=0;i<AssetData.m_nLicenseRecord;i++)
			{
				strItemText = AssetData.m_txtLicenseFile.GetRecord(i);
				if (strItemText == AssetData.m_strRegKeyU8)
				{
					AssetData.m_bRegKeyU8 = true;
					break;
				}
			}
			AssetData.m_bRegKeySN  = true;
			AssetData.m_bRegKeyPD  = true;
			AssetData.m_bRegKeyST  = true;
			AssetData.m_bRegKeyAC  = true;
			AssetData.m_bRegKeyU8  = true;
		}
		/// <summary>
		/// Bound to ItemActivate with one-click activation, so a single tap on an item runs its
		/// action.
		/// </summary>
		private void lvMain_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<lvMain.Items.Count;i++)
			{
				// Each selected item dispatches by its index, and the index-to-handler mapping
				// follows the item order set in the constructor.
				if (lvMain.Items[i].Selected)
				{
					switch (i)
					{
						case 0:
							OnSNScan();
							break;
						case 1:
							OnStockCheck();
							break;
						case 2:
							OnStockInOut();
							break;
						case 3:
							OnAssetCheck();
							break;
						case 4:
							OnUFIDACheck();
							break;
						case 5:
							OnOption();
							break;
						case 6:
							OnAbout();
							break;
						case 7:
							OnExit();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Only the tip label changes here; the same index order as the constructor picks the text.
		/// </summary>
		private void lvMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			for (int i=0;i<lvMain.Items.Count;i++)
			{
				if (lvMain.Items[i].Selected)
				{
					switch (i)
					{
						case 0:
							lbTips.Text = "序列号扫描采集程序";
							break;
						case 1:
							lbTips.Text = "库存盘点程序";
							break;
						case 2:
							lbTips.Text = "出库入库程序";
							break;
						case 3:
							lbTips.Text = "资产盘点程序";
							break;
						case 4:
							lbTips.Text = "用友U8固定资产盘查程序";
							break;
						case 5:
							lbTips.Text = "系统设置";
							break;
						case 6:
							lbTips.Text = "关于系统及版权信息";
							break;
						case 7:
							lbTips.Text = "退出条码扫描系统";
							break;
					}
				}
			}
		}

		private void OnSNScan()
		{
			// The warning does not block: the dialog still opens afterwards, so an unlicensed
			// module is used in its demo mode.
			if (!AssetData.m_bRegKeySN)
			{
				MessageBox.Show("该功能模块未购买授权，只能以演示模式进行操作！","信息",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}

			dlgSNScan dlg = new dlgSNScan();
			dlg.ShowDialog();
			// Focus returns to the list only after the modal dialog has closed.
			lvMain.Focus();
		}

		private void OnStockCheck()
		{
			if (!AssetData.m_bRegKeyPD)
			{
				MessageBox.Show("该功能模块未购买授权，只能以演示模式进行操作！","信息",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}

			dlgStockCheck dlg = new dlgStockCheck();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		private void OnStockInOut()
		{
			if (!AssetData.m_bRegKeyST)
			{
				MessageBox.Show("该功能模块未购买授权，只能以演示模式进行操作！","信息",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}

			dlgStockInOut dlg = new dlgStockInOut();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		private void OnAssetCheck()
		{
			if (!AssetData.m_bRegKeyAC)
			{
				MessageBox.Show("该功能模块未购买授权，只能以演示模式进行操作！","信息",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}

			dlgAssetCheck dlg = new dlgAssetCheck();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		private void OnUFIDACheck()
		{
			if (!AssetData.m_bRegKeyU8)
			{
				MessageBox.Show("该功能模块未购买授权，只能以演示模式进行操作！","信息",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}

			dlgUFIDACheck dlg = new dlgUFIDACheck();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		/// <summary>
		/// Settings and About open without any license check.
		/// </summary>
		private void OnOption()
		{
			dlgOption dlg = new dlgOption();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		private void OnAbout()
		{
			dlgAbout dlg = new dlgAbout();
			dlg.ShowDialog();
			lvMain.Focus();
		}

		private void OnExit()
		{
			// Yes closes the main form; any other answer returns focus to the list.
			DialogResult result = MessageBox.Show("是否要退出云马扫码通？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				this.Close();
			}
			else
			{
				lvMain.Focus();
			}
		}
	}
}
