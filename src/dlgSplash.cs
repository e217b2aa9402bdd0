/*
 * Shows the system title and company taken from AssetData. It closes on whichever comes first: a
 * two-second timer tick, a tap on the form or either label, or any key. Load fills in the texts
 * and starts the timer, and Closed stops the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Start-up screen with the system title and company. It closes by itself after two seconds,
	/// or at once on a key or a tap.
	/// </summary>
	public class dlgSplash : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.Label lbCompany;
		private System.Windows.Forms.Timer timer;

		public dlgSplash()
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
			this.components = new System.ComponentModel.Container();
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbCompany = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lbTitle
			// 
			this.lbTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.lbTitle.Location = new System.Drawing.Point(3, 80);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(312, 40);
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbTitle.Click += new System.EventHandler(this.OnClose);
			// 
			// lbCompany
			// 
			this.lbCompany.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.lbCompany.Location = new System.Drawing.Point(3, 200);
			this.lbCompany.Name = "lbCompany";
			this.lbCompany.Size = new System.Drawing.Size(312, 25);
			this.lbCompany.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbCompany.Click += new System.EventHandler(this.OnClose);
			// 
			// timer
			// 
			this.timer.Interval = 2000;
			this.timer.Tick += new System.EventHandler(this.OnClose);
			// 
			// dlgSplash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.lbCompany);
			this.Controls.Add(this.lbTitle);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgSplash";
			this.Load += new System.EventHandler(this.dlgSplash_Load);
			this.Click += new System.EventHandler(this.OnClose);
			this.Closed += new System.EventHandler(this.dlgSplash_Closed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgSplash_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgSplash_Load(object sender, System.EventArgs e)
		{
			AssetData.SetDisplay(this);

			this.Text = AssetData.m_strSystem_Title;
			lbTitle.Text = AssetData.m_strSystem_Title;
			lbCompany.Text = AssetData.m_strSystem_Company;

			// The timer is started only after the texts are set, so the two seconds run from when
			// the splash is filled in.
			timer.Enabled = true;
		}

		/// <summary>
		/// The timer stays on until the form has closed: a Close that comes while another modal
		/// box is open over the splash is tried again on the next tick.
		/// </summary>
		private void OnClose(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void dlgSplash_Closed(object sender, System.EventArgs e)
		{
			timer.Enabled = false;
		}

		private void dlgSplash_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Every key closes the splash, not only Enter or Escape; KeyPreview routes keys here
			// before any child control.
			e.Handled = true;
			OnClose(null, null);
		}
	}
}
