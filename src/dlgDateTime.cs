/*
 * Sets the device clock from two pickers, one giving the date and the other the time of day. On OK
 * it joins them into one local time and converts it to UTC for UtilSystemTime. The dialog result
 * is OK only on that path, so callers can tell whether the clock changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Sets the system clock. The chosen local date and time go to the device in UTC.
	/// </summary>
	public class dlgDateTime : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.DateTimePicker dtpTime;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnExit;

		public dlgDateTime()
		{
			InitializeComponent();

			if( AssetData.m_nDisplayScale == 2 )
			{
				MainMenu menu = new MainMenu();
				this.Menu = menu;
			}
			AssetData.SetDisplay( this );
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.dtpTime = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 23);
			this.label1.Text = "日期:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(7, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 23);
			this.label2.Text = "时间:";
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(70, 37);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(240, 23);
			this.dtpDate.TabIndex = 1;
			// 
			// dtpTime
			// 
			this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpTime.ShowUpDown = true;
			this.dtpTime.Location = new System.Drawing.Point(70, 97);
			this.dtpTime.Name = "dtpTime";
			this.dtpTime.Size = new System.Drawing.Size(240, 23);
			this.dtpTime.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(49, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 30);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "确定[ENT]";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(181, 229);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 30);
			this.btnExit.TabIndex = 4;
			this.btnExit.Text = "返回[ESC]";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// dlgDateTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(318, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.dtpTime);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgDateTime";
			this.Text = "设置时间";
			this.Load += new System.EventHandler(this.dlgDateTime_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgDateTime_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		private void dlgDateTime_Load(object sender, System.EventArgs e)
		{
			dtpDate.Value = DateTime.Now;
			// Both pickers start at the current moment; only the date part of one and the time
			// part of the other are used later.
			dtpTime.Value = DateTime.Now;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Date gives midnight of the chosen day, and adding TimeOfDay such as 14:30:00 gives
			// that day at 14:30, so any extra parts in each picker are ignored.
			DateTime dtLocal = dtpDate.Value.Date + dtpTime.Value.TimeOfDay;
			// ToUniversalTime applies the device's current time zone offset before the clock is
			// set.
			UtilSystemTime.UtilSystemTime.ChangeSystemTime( dtLocal.ToUniversalTime() );

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Cancel tells the caller that the clock was left as it was.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void dlgDateTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
			}
		}
	}
}
