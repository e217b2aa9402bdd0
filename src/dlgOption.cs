/*
 * Shows a settings menu as a large-icon list with three entries. The first entry opens the
 * date-time dialog, the second opens the U8 setup dialog and saves its version to AssetData and
 * the profile file, and the third closes the form. Selecting an entry changes the tip label.
 * Activating an entry runs its action, and one click is enough because Activation is OneClick. The
 * constructor reads AssetData.m_nDisplayScale once to set the icon size and the menu.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Summary description for dlgOption.
	/// </summary>
   public class dlgOption : System.Windows.Forms.Form
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      public dlgOption()
      {
      //
      // Required for Windows Form Designer support
      //
         InitializeComponent();

         // Scales the icons with the display scale: a scale of 2 gives 64x64 icons instead of the
         // designer's 32x32.
         imgMain.ImageSize=new Size(32*AssetData.m_nDisplayScale,32 *AssetData.m_nDisplayScale);

         if (AssetData.m_nDisplayScale == 2)
         {
            MainMenu mainMenu = new MainMenu();
            this.Menu = mainMenu;
         }

         this.lvMain.View=View.LargeIcon;
         this.lvMain.LargeImageList=this.imgMain;

         // Set Display List Columns
         this.lvMain.Items.Clear();

         ListViewItem item;
         item=new ListViewItem("1-时间");
         this.lvMain.Items.Add (item);

         item=new ListViewItem("2-U8参数");
         this.lvMain.Items.Add (item);

         item=new ListViewItem("3-返回");
         this.lvMain.Items.Add (item);

         // Image indexes follow the order in which InitializeComponent adds the three icons, so
         // each entry gets its own icon.
         this.lvMain.Items[0].ImageIndex=0;
         this.lvMain.Items[1].ImageIndex=1;
         this.lvMain.Items[2].ImageIndex=2;

         // Starts with the first entry selected and focused, so keyboard activation has a target.
         this.lvMain.Items[0].Selected=true;
         this.lvMain.Items[0].Focused=true;

         AssetData.SetDisplay (this);
      }

		#region Windows Form Designer generated code
      private System.Windows.Forms.ImageList imgMain;
		private System.Windows.Forms.ListView lvMain;
		private System.Windows.Forms.PictureBox picMain;
      private System.Windows.Forms.Label lbTips;

      private void dlgOption_Load(object sender, System.EventArgs e)
      {
      }

      /// <summary>
      /// This handler is wired to ItemActivate, not Click. The item's position in the list chooses
      /// the action, not its text, so reordering the items above changes which action runs.
      /// </summary>
      private void lvMain_Click(object sender, System.EventArgs e)
      {
         int i;
         for (i=0; i<lvMain.Items.Count; i++)
         {
            if (lvMain.Items[i].Selected)
            {
               switch (i)
               {
                  case 0:
                     OnDateTime ();
                     break;

                  case 1:
                     OnSetup ();
                     break;

                  case 2:
                     OnBack ();
                     break;
               }
            }
         }
      }

      /// <summary>
      /// Shows a one-line hint for the selected entry. When no entry is selected, the label keeps
      /// its previous text.
      /// </summary>
      private void lvMain_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         int i;
         for (i=0; i<lvMain.Items.Count; i++)
         {
            if (lvMain.Items[i].Selected)
            {
               switch (i)
               {
                  case 0:
                     lbTips.Text = "设置系统时间";
                     break;

                  case 1:
                     lbTips.Text = "设置系统参数";
                     break;

                  case 2:
                     lbTips.Text = "返回上一级窗口";
                     break;
               }
            }
         }
      }

      private void OnDateTime()
      {
         // Modal dialog, disposed after it returns.
         dlgDateTime dlg=new dlgDateTime ();
         dlg.ShowDialog ();
         dlg.Dispose ();
      }

		/// <summary>
		/// Passes the current version into the setup dialog and copies it back afterwards. It then
		/// writes that value to the Settings section under Version whatever the dialog result, so a
		/// cancel still rewrites the stored value.
		/// </summary>
		private void OnSetup()
		{
         dlgUFIDASetup dlg=new dlgUFIDASetup();
         dlg.m_nVersion=AssetData.m_nU8Version;
			dlg.ShowDialog();
         dlg.Dispose();
         AssetData.m_nU8Version=dlg.m_nVersion;
         string strVersion;
         strVersion=AssetData.m_nU8Version.ToString ();
         AssetData.m_iniFileProfile.IniWriteValue ("Settings","Version",strVersion);
		}

      private void OnBack()
      {
         this.Close ();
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

      private void InitializeComponent()
      {
			System.ComponentModel.ComponentResourceManager __resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgOption));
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
         this.imgMain.Images.Add(((System.Drawing.Icon)(__resources.GetObject("resource"))));
         this.imgMain.Images.Add(((System.Drawing.Icon)(__resources.GetObject("resource1"))));
         this.imgMain.Images.Add(((System.Drawing.Icon)(__resources.GetObject("resource2"))));
			// 
			// lvMain
			// 
			this.lvMain.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.lvMain.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvMain.LargeImageList = imgMain;
			this.lvMain.Location = new System.Drawing.Point(0, 39);
			this.lvMain.Name = "lvMain";
			this.lvMain.Size = new System.Drawing.Size(318, 210);
			this.lvMain.TabIndex = 5;
			this.lvMain.ItemActivate += new System.EventHandler(this.lvMain_Click);
			this.lvMain.SelectedIndexChanged += new System.EventHandler(this.lvMain_SelectedIndexChanged);
			// 
			// picMain
			// 
			this.picMain.Image = ((System.Drawing.Image)(__resources.GetObject("picMain.Image")));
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
			// dlgOption
			// 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.BackColor = System.Drawing.SystemColors.Info;
         this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lbTips);
			this.Controls.Add(this.lvMain);
			this.Controls.Add(this.picMain);
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
			this.Name = "dlgOption";
			this.Text = "系统设置";
			this.Load += new System.EventHandler(this.dlgOption_Load);
			this.ResumeLayout(false);

      }
	#endregion

   }
}
