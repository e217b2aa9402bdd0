#pragma warning disable 1591

namespace BarcodeScan
{
    partial class dlgAssetBrowseData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvInfo = new System.Windows.Forms.ListView();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.lbTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lvInfo
            // 
            this.lvInfo.FullRowSelect = true;
            this.lvInfo.Location = new System.Drawing.Point(4, 26);
            this.lvInfo.Name = "lvInfo";
            this.lvInfo.Size = new System.Drawing.Size(311, 187);
            this.lvInfo.TabIndex = 0;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(4, 216);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(311, 20);
            this.lbStatus.Text = "label1";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(116, 240);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(86, 24);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "返回[ESC]";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.Location = new System.Drawing.Point(4, 3);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(311, 20);
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dlgAssetBrowseData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(318, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lvInfo);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "dlgAssetBrowseData";
            this.Text = "通用资产盘点-浏览数据";
            this.Load += new System.EventHandler(this.dlgBrowseData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgBrowseData_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

#pragma warning restore 1591
