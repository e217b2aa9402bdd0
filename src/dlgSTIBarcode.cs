/*
 * Lets an operator scan or type a barcode, finds the matching record in the shared scan file held
 * by AssetData, and writes an entered count back into that record. Load builds a three-column
 * detail list and sets the title from m_nStockType, which the caller must set before showing the
 * form. Submitting by button or Enter runs ProcessBarcode. It uses FindScanCheck to locate the
 * record by its barcode field, DisplayList to show the record's fields and dlgInputCount to get
 * the new count. Results appear in the status label, and each saved change raises the shared demo
 * scan counter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BarcodeScan
{
	/// <summary>
	/// Summary description for dlgSTIBarcode.
	/// </summary>
   public class dlgSTIBarcode : System.Windows.Forms.Form
	{
      /// <summary>
      /// A value of 0 gives the form the inbound title. A value of 1 gives the outbound title and
      /// also turns on the check that the new count does not exceed the stock quantity.
      /// </summary>
      public int m_nStockType;

      /// <summary>
      /// Status colours: COLOR_REAL marks a saved change, and COLOR_UNFOUND marks an empty or
      /// unmatched barcode.
      /// </summary>
      private Color COLOR_REAL=Color.Green;
      private Color COLOR_EXTRA=Color.Red;
      private Color COLOR_MODIFY=Color.Blue;
      private Color COLOR_UNFOUND=Color.Red;

      private System.Windows.Forms.Label lbStatus;
      private System.Windows.Forms.Label lbStat;
      private System.Windows.Forms.ListView lvInfo;
      private System.Windows.Forms.Button btnExit;
      private System.Windows.Forms.Button btnSubmit;
      private System.Windows.Forms.TextBox tbBarcode;
      private System.Windows.Forms.Label label1;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      public dlgSTIBarcode()
		{
         InitializeComponent();
		}

      private void dlgSTIBarcode_Load(object sender, System.EventArgs e)
      {
			this.lvInfo.BeginUpdate ();
         if (AssetData.m_nDisplayScale == 2)
         {
            MainMenu mainMenu = new MainMenu();
            this.Menu = mainMenu;
         }
         AssetData.SetDisplay (this);

			ColumnHeader ch;
			ch=new ColumnHeader ();
			ch.Text="编号";
			// Width 0 hides the first column, so the number written into each item's Text is not
			// visible; only name and value show.
			ch.Width=0;
			lvInfo.Columns.Add (ch);

			ch=new ColumnHeader ();
			ch.Text="项目名称";
			// Widths scale with AssetData's width ratio and display scale. With a ratio of 1 and a
			// scale of 2, this column is 240 pixels and the next one is 320.
			ch.Width=(int)((decimal)(120)*AssetData.m_ratioWidth*AssetData.m_nDisplayScale);
			ch.TextAlign=HorizontalAlignment.Right;
			lvInfo.Columns.Add (ch);
			ch=new ColumnHeader ();
			ch.Text="项目内容";
			ch.Width=(int)((decimal)(160)*AssetData.m_ratioWidth*AssetData.m_nDisplayScale);
			lvInfo.Columns.Add (ch);
			lvInfo.Items.Clear ();
			lvInfo.EndUpdate ();

			Cursor saveCursor;
			saveCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			Cursor.Current = saveCursor;

         tbBarcode.Text = String.Empty;

         lbStat.Text = String.Empty;
         lbStatus.Text = String.Empty;
         // Only 0 gives the inbound title; any other value gives the outbound one.
         if (m_nStockType == 0)
            this.Text="入库-扫描";
         else
            this.Text="出库-扫描";
      }

      private void btnExit_Click(object sender, System.EventArgs e)
      {
         this.Close ();
      }

      /// <summary>
      /// After processing, the barcode box gets focus with its text selected, so the next scan
      /// replaces the old text.
      /// </summary>
      private void btnSubmit_Click(object sender, System.EventArgs e)
      {
         this.ProcessBarcode (tbBarcode.Text);
         tbBarcode.Focus ();
         tbBarcode.SelectAll ();
      }

      private void ProcessBarcode(string strBarcode)
      {
         string        strValue;
         string        strKey;
         string        strAssetNum;
         string        strRecord;
         string        strInfo=String.Empty;
         string        strQty;
         string        strCount;
         int           nIndex;
         int           nQty;
         int           nCount;
         int           nNewCount;
         string        strError=String.Empty;
         string        strNewCount;

         strAssetNum=String.Empty;

         // strKey is a single pair in the key|value form that DisplayList parses. It is used to
         // show the scanned barcode when no record matches.
         strKey="sAssetNum|"+strBarcode;
         strValue=strBarcode;
         strAssetNum=strBarcode;
         if (strBarcode.Length==0)
         {
            strError="条码为空，无法处理!";
            this.lbStatus.Text=strError;
            this.lbStatus.ForeColor=COLOR_UNFOUND;
            this.tbBarcode.Focus ();
            this.tbBarcode.SelectAll ();
            return;
         }
         // Find in CheckFile
         nIndex=this.FindScanCheck(strAssetNum);
         // A barcode that is not in the scan file shows only that pair in the list and a red
         // status, and no record is changed.
         if (nIndex==-1)
         {
            this.DisplayList (strKey);
            strError="在出入库单中未找到该记录!";
            lbStatus.Text=strError;
            this.lbStatus.ForeColor=COLOR_UNFOUND;
            return;
         }

         // Without the ST licence flag, saving stops once the shared counter reaches 5. That
         // counter goes up by one at the end of each saved change.
         if (!AssetData.m_bRegKeyST && AssetData.m_nRegKeyST>=5)
         {
            MessageBox.Show("该功能模块未购买授权，演示扫描次数超出，无法继续操作！",
                      "信息提示",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
            return;
         }

         strInfo=AssetData.MakeScanRecordInfo(nIndex);
         DisplayList (strInfo);

         strRecord=AssetData.m_txtScanFile.GetRecord (nIndex);
         // Field numbers in m_FieldInfo are 1-based, but ExtractSubString takes a 0-based
         // position, hence the -1. Empty quantity or count fields read as 0, and other non-numeric
         // text makes Convert.ToInt32 throw.
         strQty=AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nQtyField-1, '|');
         strCount=AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nCountField-1, '|');
         if (strQty.Length==0)
            nQty=0;
         else
            nQty=Convert.ToInt32 (strQty);
         if (strCount.Length==0)
            nCount=0;
         else
            nCount=Convert.ToInt32 (strCount);

         // The dialog opens with the stored count and returns the edited value in m_nCount. Cancel
         // leaves the record unchanged.
         dlgInputCount dlg=new dlgInputCount();
         dlg.m_nCount=nCount;
         DialogResult result=dlg.ShowDialog();
         dlg.Dispose();
         if (result==DialogResult.Cancel)
            return;

         nNewCount=dlg.m_nCount;
         strNewCount=nNewCount.ToString();
         // Only outbound scans compare the count against stock. With a quantity of 10 and a new
         // count of 12, the operator must confirm, and No abandons the change.
         if (m_nStockType==1)
         {
            if (nNewCount>nQty)
            {
               if (MessageBox.Show( "实盘数量超出库存数量，是否继续？",
                                    "询问",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1)==DialogResult.No)
                  return;
            }
         }

         // Rebuilds the record with the new count at the 0-based count position and stores it back
         // at the same index. The record is then shown again, so the list displays the saved
         // value.
         strRecord=AssetData.MakeScanRecord (nIndex, AssetData.m_FieldInfo.m_nCountField-1, strNewCount);
         AssetData.m_txtScanFile.SetRecord (nIndex, strRecord);

         strError = "该记录修改!";
         this.lbStatus.Text=strError;
         this.lbStatus.ForeColor=COLOR_REAL;
         strInfo=AssetData.MakeScanRecordInfo(nIndex);
         DisplayList (strInfo);
         // Marks the shared scan data as modified and counts this save toward the demo limit.
         AssetData.m_nScanModify = 1;

         AssetData.m_nRegKeyST ++;

      }

      /// <summary>
      /// Parses strInfo as alternating key and value pieces separated by '|'. Each pair becomes one
      /// row with the field's display text from m_FieldInfo and the value. Parsing stops at the
      /// first empty key, so "sAssetNum|A1" yields one row and an empty string yields none.
      /// </summary>
      private void DisplayList(string strInfo)
      {
         this.lvInfo.Items.Clear();
         this.lvInfo.BeginUpdate();

         string  strName;
         string  strKey;
         string  strValue;
         string  strDisplay;
         int nIndex;
         int i=0;

         Cursor saveCursor;
         saveCursor = Cursor.Current;
         Cursor.Current = Cursors.WaitCursor;

         i=0;
         nIndex=0;
         for(;;)
         {
            strKey=AssetData.ExtractSubString (strInfo,nIndex++,'|');
            strValue=AssetData.ExtractSubString (strInfo,nIndex++,'|');
            strName=AssetData.m_FieldInfo.GetFieldTextFromName (strKey);

            // The name lookup runs before this check, so it is also called once with the empty key
            // that ends the loop.
            if (strKey.Length==0)
            {
               break;
            }

            int display_index=i+1;
            display_index.ToString ();

            ListViewItem item;
            item=new ListViewItem();
            item.Text=(nIndex+1).ToString ();
            item.ImageIndex=nIndex;

            strDisplay=strName;
            ListViewItem.ListViewSubItem subitem;
            subitem=new ListViewItem.ListViewSubItem ();
            subitem.Text=strDisplay;
            item.SubItems.Add (subitem);

            strDisplay=strValue;
            subitem=new ListViewItem.ListViewSubItem ();
            subitem.Text=strDisplay;
            item.SubItems.Add (subitem);

            this.lvInfo.Items.Add (item);

            i++;
         }
         Cursor.Current = saveCursor;

         this.lvInfo.EndUpdate ();

      }

      /// <summary>
      /// KeyPreview lets the form see Escape and Enter before the barcode box does. Escape exits,
      /// Enter submits, and each key is marked handled once acted on.
      /// </summary>
      private void dlgSTIBarcode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode==Keys.Escape)
         {
            this.btnExit_Click (null, null);
            e.Handled=true;
            return;
         }

         if (e.KeyCode==Keys.Enter)
         {
            e.Handled=true;
            btnSubmit_Click (null, null);
            return;
         }
      }

      /// <summary>
      /// Scans every record in order and compares its barcode field to the input by exact,
      /// case-sensitive equality. It returns the first matching index, or -1 for an empty barcode
      /// or no match.
      /// </summary>
      private int FindScanCheck(string strBarcode)
      {
         if (strBarcode.Length==0)
            return -1;

         int nIndex;
         int i;
         string strRecord;
         string strSecond;
         int nBarcodeIndex;
         int nCount;
         nBarcodeIndex=AssetData.m_FieldInfo.m_nBarcodeField-1;
         nCount=(int)AssetData.m_txtScanFile.m_nRecordCount;
         for (i=0; i<nCount; i++)
         {
            nIndex=i;
            strRecord=AssetData.m_txtScanFile.GetRecord (nIndex);
            strSecond=AssetData.ExtractSubString (strRecord, nBarcodeIndex, '|');
            if (strBarcode==strSecond)
            {
               return nIndex;
            }
         }
         return -1;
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

		#region Windows Form Designer generated code
	
      private void InitializeComponent()
      {
         this.lbStatus = new System.Windows.Forms.Label();
         this.lbStat = new System.Windows.Forms.Label();
         this.lvInfo = new System.Windows.Forms.ListView();
         this.btnExit = new System.Windows.Forms.Button();
         this.btnSubmit = new System.Windows.Forms.Button();
         this.tbBarcode = new System.Windows.Forms.TextBox();
         this.label1 = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // lbStatus
         // 
         this.lbStatus.Location = new System.Drawing.Point(5, 213);
         this.lbStatus.Name = "lbStatus";
         this.lbStatus.Size = new System.Drawing.Size(308, 19);
         this.lbStatus.Text = "lbStatus";
         this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // lbStat
         // 
         this.lbStat.Location = new System.Drawing.Point(5, 191);
         this.lbStat.Name = "lbStat";
         this.lbStat.Size = new System.Drawing.Size(308, 19);
         this.lbStat.Text = "lbStat";
         this.lbStat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         // 
         // lvInfo
         // 
         this.lvInfo.Location = new System.Drawing.Point(5, 28);
         this.lvInfo.Name = "lvInfo";
         this.lvInfo.Size = new System.Drawing.Size(308, 163);
         this.lvInfo.TabIndex = 25;
         this.lvInfo.View = System.Windows.Forms.View.Details;
         // 
         // btnExit
         // 
         this.btnExit.Location = new System.Drawing.Point(172, 235);
         this.btnExit.Name = "btnExit";
         this.btnExit.Size = new System.Drawing.Size(90, 30);
         this.btnExit.TabIndex = 24;
         this.btnExit.Text = "返回[ESC]";
         this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
         // 
         // btnSubmit
         // 
         this.btnSubmit.Location = new System.Drawing.Point(57, 235);
         this.btnSubmit.Name = "btnSubmit";
         this.btnSubmit.Size = new System.Drawing.Size(90, 30);
         this.btnSubmit.TabIndex = 23;
         this.btnSubmit.Text = "提交[ENT]";
         this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
         // 
         // tbBarcode
         // 
         this.tbBarcode.Location = new System.Drawing.Point(44, 4);
         this.tbBarcode.Name = "tbBarcode";
         this.tbBarcode.Size = new System.Drawing.Size(269, 23);
         this.tbBarcode.TabIndex = 22;
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(5, 7);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(41, 20);
         this.label1.Text = "条码:";
         // 
         // dlgSTIBarcode
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.BackColor = System.Drawing.SystemColors.Info;
         this.ClientSize = new System.Drawing.Size(318, 268);
         this.ControlBox = false;
         this.Controls.Add(this.lbStatus);
         this.Controls.Add(this.lbStat);
         this.Controls.Add(this.lvInfo);
         this.Controls.Add(this.btnExit);
         this.Controls.Add(this.btnSubmit);
         this.Controls.Add(this.tbBarcode);
         this.Controls.Add(this.label1);
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "dlgSTIBarcode";
         this.Text = "入库-扫描";
         this.Load += new System.EventHandler(this.dlgSTIBarcode_Load);
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgSTIBarcode_KeyDown);
         this.ResumeLayout(false);

      }
	#endregion

   }
}
