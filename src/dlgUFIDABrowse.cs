/*
 * Shows a five-entry large-icon menu whose first four entries each open dlgUFIDABrowseData modally
 * with browse type 0 to 3, and whose last entry closes the form. Before opening, each entry checks
 * the shared static counters AssetData.m_nScanRecord and AssetData.m_nResultRecord, and shows an
 * information box and returns if the relevant count is zero. The constructor applies
 * AssetData.m_nDisplayScale after the designer setup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Summary description for dlgUFIDABrowse.
	/// </summary>
	public class dlgUFIDABrowse : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.Label lbTips;
 
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // components can be null when the designer created nothing that needs it, so it is only
      // disposed when present.
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

		#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgUFIDABrowse));
            this.imgMain = new System.Windows.Forms.ImageList();
            this.lvMain = new System.Windows.Forms.ListView();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.lbTips = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imgMain
            // 
            this.imgMain.ImageSize = new System.Drawing.Size(32, 32);
            this.imgMain.Images.Clear();
            this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            this.imgMain.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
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
            // 
            // picMain
            // 
            this.picMain.Image = ((System.Drawing.Image)(resources.GetObject("picMain.Image")));
            this.picMain.Location = new System.Drawing.Point(0, 0);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(318, 45);
            this.picMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lbTips
            // 
            this.lbTips.BackColor = System.Drawing.SystemColors.Info;
            this.lbTips.Location = new System.Drawing.Point(0, 249);
            this.lbTips.Name = "lbTips";
            this.lbTips.Size = new System.Drawing.Size(318, 19);
            this.lbTips.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dlgUFIDABrowse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(318, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lbTips);
            this.Controls.Add(this.lvMain);
            this.Controls.Add(this.picMain);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgUFIDABrowse";
            this.Text = "用友U8资产盘点-数据浏览";
            this.ResumeLayout(false);

        }
		#endregion

		public dlgUFIDABrowse()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Overrides the designer's 32x32 size, so a scale of 2 gives 64x64 icons.
			imgMain.ImageSize = new Size( 32 * AssetData.m_nDisplayScale, 32 * AssetData.m_nDisplayScale ); 
	
			if ( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			
			lvMain.View = View.LargeIcon;
			lvMain.LargeImageList = imgMain; 

			lvMain.Items.Clear();

			ListViewItem item = new ListViewItem( "1-所有" );
			lvMain.Items.Add( item );			

			item = new ListViewItem( "2-盘亏" );
			lvMain.Items.Add( item );

			item = new ListViewItem( "3-盘实" );
			lvMain.Items.Add( item );

			item = new ListViewItem( "4-盘盈" );
			lvMain.Items.Add( item );

			item = new ListViewItem( "5-返回" );
			lvMain.Items.Add( item );

			// The four browse entries share image 0, and the back entry uses image 1.
			lvMain.Items[0].ImageIndex = 0;
			lvMain.Items[1].ImageIndex = 0;
			lvMain.Items[2].ImageIndex = 0;
			lvMain.Items[3].ImageIndex = 0;			
			lvMain.Items[4].ImageIndex = 1;

			lvMain.Items[0].Selected = true;
			lvMain.Items[0].Focused = true;

			AssetData.SetDisplay ( this );
		}

		/// <summary>
		/// Wired to ItemActivate, which fires on one click. The loop index selects the action, so
		/// the switch cases must keep the same order as the items added in the constructor.
		/// </summary>
		private void lvMain_Click(object sender, System.EventArgs e)
		{	
			for ( int i=0; i<lvMain.Items.Count; i++ )
			{			
				if ( lvMain.Items[i].Selected )
				{
					switch( i )
					{
						case 0: OnBrowseAll();  break; 
						case 1: OnBrowseVirtual(); break;
						case 2: OnBrowseReal(); break;
						case 3: OnBrowseExtra(); break;
						case 4: OnBack(); break;
					}
				}
			}		
		}

		private void OnBrowseAll()
		{
			// Browsing all is refused only when both counters are zero. The loss and actual views
			// need scan records, and the surplus view needs result records.
			if ( AssetData.m_nScanRecord == 0 
					&& AssetData.m_nResultRecord == 0 )
			{
				MessageBox.Show( "无下载数据!", "信息提示", MessageBoxButtons.OK, 
										 MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				return;
			}

			dlgUFIDABrowseData frm = new dlgUFIDABrowseData();
			frm.m_nBrowseDataType = 0;
			// ShowDialog blocks until the data form closes. A modal form is not disposed on close,
			// so it is disposed explicitly.
			frm.ShowDialog();
			frm.Dispose();
		}

		private void OnBrowseVirtual()
		{
			if ( AssetData.m_nScanRecord == 0 )
			{
				MessageBox.Show( "无下载数据!", "信息提示", MessageBoxButtons.OK, 
										 MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				return;
			}
			dlgUFIDABrowseData frm = new dlgUFIDABrowseData();
			frm.m_nBrowseDataType = 1;
			frm.ShowDialog();
			frm.Dispose();
		}

		private void OnBrowseReal()
		{
			if ( AssetData.m_nScanRecord == 0 )
			{
				MessageBox.Show( "无下载数据!", "信息提示", MessageBoxButtons.OK, 
										 MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				return;
			}
			dlgUFIDABrowseData frm = new dlgUFIDABrowseData();
			frm.m_nBrowseDataType = 2;
			frm.ShowDialog();
			frm.Dispose();
		}

		private void OnBrowseExtra()
		{
			if ( AssetData.m_nResultRecord == 0 )
			{
				MessageBox.Show( "无下载数据!", "信息提示", MessageBoxButtons.OK, 
										 MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				return;
			}
			dlgUFIDABrowseData frm = new dlgUFIDABrowseData();
			frm.m_nBrowseDataType = 3;
			frm.ShowDialog();
			frm.Dispose();
		}

		private void OnBack()
		{
			this.Close();
		}
	}
}
