/*
 * A barcode stocktaking form. Each entered code is looked up by the barcode field of the records
 * in AssetData.m_txtScanFile, and the found record's status field decides the outcome: it is
 * marked 盘实, reported as already scanned, or the code is reported as not found. Load counts every
 * status once into per-form totals, and ProcessBarcode then adjusts those totals in place instead
 * of recounting. The index and code of the last found asset are kept so the modify action can
 * reopen that record in dlgAssetAddData and rewrite it. Edits only raise AssetData.m_nScanModify;
 * the file itself is written when the form closes through btnExit_Click.
 */
namespace BarcodeScan
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    public class dlgAssetScanData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbBarcode;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.ListView lvInfo;
        private System.Windows.Forms.Label lbStat;
        private Label lbStatus;
        
        /// <summary>
        /// Plays a wav file as an audible cue when a code is not found or was already scanned.
        /// </summary>
        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_playsounduse(string szSound, IntPtr hMod, int flags);
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Record index of the last found asset. btnModify_Click reads it. It holds a real record
        /// only once a scan has enabled the modify button.
        /// </summary>
        private int m_nCurrentIndex;
        private string m_strAssetCode;
        /// <summary>
        /// Totals by status. StatAssetScan sets them, ProcessBarcode adjusts them after each mark,
        /// and DisplayAssetScan shows them.
        /// </summary>
        private int m_nCheckReal=0;
        private int m_nCheckVirture = 0;
        private int m_nCheckTotal = 0;
        private int m_nCheckChange = 0;
        private int m_nCheckExtra = 0;

        private System.Drawing.Color COLOR_REAL = System.Drawing.Color.Green;
        private System.Drawing.Color COLOR_EXTRA = System.Drawing.Color.Red; // 盘盈文件
        private System.Drawing.Color COLOR_MODIFY = System.Drawing.Color.Blue; // 变更文件
        private System.Drawing.Color COLOR_UNFOUND = System.Drawing.Color.Red; // 找不到

        public dlgAssetScanData()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbBarcode = new System.Windows.Forms.TextBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.lvInfo = new System.Windows.Forms.ListView();
            this.lbStat = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 20);
            this.label1.Text = "条码:";
            // 
            // tbBarcode
            // 
            this.tbBarcode.Location = new System.Drawing.Point(46, 6);
            this.tbBarcode.Name = "tbBarcode";
            this.tbBarcode.Size = new System.Drawing.Size(269, 23);
            this.tbBarcode.TabIndex = 1;
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(7, 237);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(90, 30);
            this.btnSubmit.TabIndex = 2;
            this.btnSubmit.Text = "提交[ENT]";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(225, 237);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 30);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "返回[ESC]";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(114, 237);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(90, 30);
            this.btnModify.TabIndex = 5;
            this.btnModify.Text = "变更[F1]";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // lvInfo
            // 
            this.lvInfo.Location = new System.Drawing.Point(7, 32);
            this.lvInfo.Name = "lvInfo";
            this.lvInfo.Size = new System.Drawing.Size(308, 163);
            this.lvInfo.TabIndex = 10;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            // 
            // lbStat
            // 
            this.lbStat.Location = new System.Drawing.Point(7, 197);
            this.lbStat.Name = "lbStat";
            this.lbStat.Size = new System.Drawing.Size(308, 19);
            this.lbStat.Text = "lbStat";
            this.lbStat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(7, 216);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(308, 19);
            this.lbStatus.Text = "lbStatus";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dlgAssetScanData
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
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.tbBarcode);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "dlgAssetScanData";
            this.Text = "通用资产盘点-扫描条码";
            this.Load += new System.EventHandler(this.dlgAssetScanData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgAssetScanData_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The order matters. Columns are built first, then StatAssetScan must run before
        /// DisplayAssetScan, because the display only reads the counters.
        /// </summary>
        private void dlgAssetScanData_Load(object sender, System.EventArgs e)
        {
            this.lvInfo.BeginUpdate();
            if (AssetData.m_nDisplayScale == 2)
            {
                MainMenu mm = new System.Windows.Forms.MainMenu();
                this.Menu = mm;
            }

            AssetData.SetDisplay(this);
            ColumnHeader newColumn;
            newColumn = new System.Windows.Forms.ColumnHeader();
            newColumn.Text = "编号";
            // A zero width hides this column. DisplayList writes a running number into each item's
            // own text, which lands here, so only the field name and value show.
            newColumn.Width = 0;
            lvInfo.Columns.Add(newColumn);

            newColumn = new System.Windows.Forms.ColumnHeader();
            newColumn.Text = "项目名称";
            // Width is 90 × m_ratioWidth × m_nDisplayScale, truncated to int. For example, a ratio
            // of 1 and a scale of 2 give 180 pixels.
            newColumn.Width = (int) ((decimal) 90 * AssetData.m_ratioWidth*AssetData.m_nDisplayScale);
            newColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            lvInfo.Columns.Add(newColumn);

            newColumn = new System.Windows.Forms.ColumnHeader();
            newColumn.Text = "项目内容";
            newColumn.Width = (int)((decimal)120 * AssetData.m_ratioWidth * AssetData.m_nDisplayScale);
            lvInfo.Columns.Add(newColumn);
            lvInfo.Items.Clear();
            lvInfo.EndUpdate();

	        Cursor oldCursor = Cursor.Current;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
	        Cursor.Current = oldCursor;
		
            tbBarcode.Text = string.Empty; 
            lbStat.Text = string.Empty;
            lbStatus.Text = string.Empty;
            btnModify.Enabled = false;
            StatAssetScan();
            DisplayAssetScan();
            AssetData.m_nScanField = AssetData.m_FieldInfo.m_nFieldNumber;
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // The file is written only when a scan or modify has changed it. The flag is cleared
            // so a later exit does not write it again.
            if (AssetData.m_nScanModify == 1)
            {
                AssetData.m_txtScanFile.WriteFile();
                AssetData.m_nScanModify = 0;
            }

            this.Close();
        }

        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            ProcessBarcode(tbBarcode.Text);
            // Focusing and selecting the text means the next scan or typing replaces the previous
            // code.
            tbBarcode.Focus();
            tbBarcode.SelectAll();
        }

        private void ProcessBarcode(string strBarcode)
        {
            string strBarcode1;
            string strTemp="";
            strBarcode1 = string.Empty;

            string strStatus = string.Empty;
            string strUpc = strBarcode;
            int nLen = strUpc.Length;

            string strAssetNo;
            string strTagNo;

            // A single name|value pair, so DisplayList can show the unfound code as one row under
            // the label GetFieldTextFromName gives for sAssetNum.
            strTagNo = "sAssetNum|" + strBarcode;
            strAssetNo = strBarcode;
            if (strBarcode.Length == 0)
            {
                strStatus = "条码为空，无法处理!";
                lbStatus.Text = strStatus;
                lbStatus.ForeColor = this.COLOR_UNFOUND;
                tbBarcode.Focus();
                tbBarcode.SelectAll();
                return;
            }
            // Field numbers in m_FieldInfo are one-based, which is why each one is passed to
            // ExtractSubString minus one, both here and below.
            int nPos = FindRecordCheck(strAssetNo);
            if (nPos == -1)
            {
                DisplayList(strTagNo);
                strStatus = "在下载数据库中未找到该资产!";
                WCE_playsounduse("\\Windows\\SSROAM.wav", (System.IntPtr)(0), (131073));
                btnModify.Enabled = false;
                lbStatus.Text = strStatus;
                lbStatus.ForeColor = this.COLOR_UNFOUND;
                btnModify.Enabled = false;
                return;
            }

            //////////////////////////////////////////////////////////////////
            //增加程序无授权的时候判断扫描次数///////////////////////
            //////////////////////////////////////////////////////////////////
            if (AssetData.m_bRegKeyAC == false && AssetData.m_nRegKeyAC >= 5)
            {
                MessageBox.Show("该功能模块未购买授权，演示扫描次数超出，无法继续操作！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            string strRecord;
            string strFlag;
            strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
            strFlag = AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nStatusField - 1, '|');
            // Already 盘实: nothing is rewritten and no count moves. The record is only shown, and
            // the modify button is enabled for it.
            if (strFlag == "盘实")
            {
                strTemp = AssetData.MakeScanRecordInfo(nPos);
                DisplayList(strTemp);
                strStatus = "该资产已盘查过!";
                WCE_playsounduse("\\Windows\\SSROAM.wav", (System.IntPtr)(0), (131073));
                lbStatus.Text = strStatus;
                lbStatus.ForeColor = this.COLOR_REAL;
                btnModify.Enabled = true;
                m_nCurrentIndex = nPos;
                m_strAssetCode = strBarcode;
            }
            else if (strFlag == "盘盈")
            {
                strTemp = AssetData.MakeScanRecordInfo(nPos);
                DisplayList(strTemp);
                strStatus = "该资产已盘盈过!";
                WCE_playsounduse("\\Windows\\SSROAM.wav", (System.IntPtr)(0), (131073));
                lbStatus.Text = strStatus;
                lbStatus.ForeColor = this.COLOR_REAL;
                btnModify.Enabled = true;
                m_nCurrentIndex = nPos;
                m_strAssetCode = strBarcode;
            }
            else
            {
                strStatus = "该资产盘实!";
                lbStatus.Text = strStatus;
                lbStatus.ForeColor = this.COLOR_REAL;
                // Only this branch changes data: it sets the status field, flags the file for
                // saving, and moves one count from 亏 to 实. Any other status was already counted
                // as 实 at load.
                MarkFlagRecord(nPos, "盘实");
                AssetData.m_nScanModify = 1;
                if (strFlag == "盘亏")
                {
                    m_nCheckReal++;
                    m_nCheckVirture--;
                }
                // The counters have just changed, so the summary line is refreshed before the
                // record is shown.
                DisplayAssetScan();
                strTemp = AssetData.MakeScanRecordInfo(nPos);
                DisplayList(strTemp);
                btnModify.Enabled = true;
                m_nCurrentIndex = nPos;
                m_strAssetCode = strBarcode;
            }

            // The count grows for every found code, including repeat scans of assets already
            // marked.
            AssetData.m_nRegKeyAC++;//增加程序无注册的时候扫描判断
            
        }

        /// <summary>
        /// Linear search over all records with an exact, case-sensitive comparison. It returns the
        /// first matching index, so with duplicate codes later records are never reached. It
        /// returns -1 for an empty code or no match.
        /// </summary>
        private int FindRecordCheck(string strAssetNo)
        {
            int nPos;
            string strRecord;
            string strAssetNoTemp;
            int nOffset;

            if (strAssetNo.Length == 0)
                return (-1);

            nOffset = AssetData.m_FieldInfo.m_nBarcodeField - 1;
            int nRecordCount = (int)AssetData.m_txtScanFile.m_nRecordCount;
            for (nPos = 0; nPos < nRecordCount; nPos++)
            {
                strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
                strAssetNoTemp = AssetData.ExtractSubString(strRecord, nOffset,
                                                      '|');
                if (strAssetNo == strAssetNoTemp)
                {
                    return (nPos);
                }
            }
            return (-1);
        }


        /// <summary>
        /// Rebuilds the record at nPos with the date field replaced and hands the result to
        /// AddRecord rather than SetRecord. For example, with three fields and date field 2,
        /// "a|b|c" becomes "a|DATE|c". Fields past m_nFieldNumber are not copied.
        /// </summary>
        private void MarkRealRecord(int nPos, string strDate)
        {
            string strRecord;
            string strAssetNoTemp;
            string strBuffer = string.Empty;

            strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
            for (int i = 0; i < AssetData.m_FieldInfo.m_nFieldNumber; i++)
            {
                strAssetNoTemp = AssetData.ExtractSubString(strRecord, i,
                                                      '|');
                if (i == AssetData.m_FieldInfo.m_nDateField - 1)
                {
                    strAssetNoTemp = strDate;
                }
                if (i < AssetData.m_FieldInfo.m_nFieldNumber - 1)
                {
                    strAssetNoTemp = strAssetNoTemp + '|';
                }
                strBuffer = strBuffer + strAssetNoTemp;
            }
            AssetData.m_txtScanFile.AddRecord(strBuffer);
            AssetData.m_nScanRecord++;
        }

        /// <summary>
        /// One pass over all records. A status that is neither 盘亏 nor 盘盈, including an empty one,
        /// counts as 实, so the total equals the record count.
        /// </summary>
        private void StatAssetScan()
        {
            int  nRecordCount;
            int nPos;
            int nOffset1;
            int nOffset2;
            string strFlag;
            string strRecord;
            string strAssetTemp;

            int nCheckChange = 0;
            int nCheckReal = 0;
            int nCheckVirture = 0;
            int nCheckExtra = 0;
            nOffset1 = AssetData.m_FieldInfo.m_nBarcodeField - 1;
            nOffset2 = AssetData.m_FieldInfo.m_nStatusField - 1;
            nRecordCount = (int)AssetData.m_txtScanFile.m_nRecordCount;
            for (nPos = 0; nPos < nRecordCount; ++nPos)
            {
                strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
                strAssetTemp = AssetData.ExtractSubString(strRecord, nOffset1,
                                                      '|');
                strFlag = AssetData.ExtractSubString(strRecord, nOffset2, '|');
                if (strFlag == "盘亏")
                    nCheckVirture++;
                else if (strFlag == "盘盈")
                    nCheckExtra++;
                else
                    nCheckReal++;
            }
            m_nCheckTotal = nCheckReal + nCheckVirture + nCheckExtra;
            m_nCheckReal = nCheckReal;
            m_nCheckChange = nCheckChange;
            m_nCheckVirture = nCheckVirture;
            m_nCheckExtra = nCheckExtra;
        }

        private void DisplayAssetScan()
        {
            
            // For example, 10 records with 3 亏, 6 实 and 1 盈 show "总数=10 亏=3 实=6 盈=1".
            string strInfo = "总数=" + m_nCheckTotal.ToString() + " 亏=" +
                  m_nCheckVirture.ToString() + " 实=" + m_nCheckReal
                  + " 盈=" + m_nCheckExtra.ToString();
            lbStat.Text = strInfo;
            
        }

        /// <summary>
        /// Fills the list from alternating name|value pairs. For example, "sAssetNum|A001" gives
        /// one row: the display label for sAssetNum and "A001". Old rows are cleared first, so the
        /// list only ever shows one record.
        /// </summary>
        private void DisplayList(string strInfo)
        {
	        int nPos;
	        string strItem;
        
            string strItem2;
            string strText;
	        int nId;
        
            lvInfo.Items.Clear();
            lvInfo.BeginUpdate();

	        Cursor oldCursor = Cursor.Current;
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        
	        nId = 0;
	        nPos = 0;
        
	        while (true)
	        {
		        // Both reads advance nPos, so it reaches 2 after the first pair. The item text
		        // (nPos+1) is therefore 3, 5, 7 and so on, and it only shows in the hidden first
		        // column.
		        strItem = AssetData.ExtractSubString(strInfo, nPos++, '|');
                strItem2 = AssetData.ExtractSubString(strInfo, nPos++, '|');
                strText = AssetData.m_FieldInfo.GetFieldTextFromName(strItem);
                // The loop ends at the first empty name. It therefore relies on ExtractSubString
                // giving an empty string past the last field, and a pair with an empty name cuts
                // off the pairs after it.
                if (strItem.Length == 0)
                    break;

		        ListViewItem lvi = new ListViewItem();
		        lvi.Text=(nPos+1).ToString();
		        lvi.ImageIndex = nPos;
                ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
                string strTemp = strText;
                lvsi.Text = strTemp;
                lvi.SubItems.Add(lvsi);

                lvsi = new ListViewItem.ListViewSubItem();
                strTemp = strItem2;
                lvsi.Text = strTemp;
                lvi.SubItems.Add(lvsi);
                lvInfo.Items.Add (lvi);
    		    nId++;
	        }
        
	        Cursor.Current = oldCursor;
            lvInfo.EndUpdate();
        }

        /// <summary>
        /// Rewrites the record at nPos in place with only the status field replaced. For example,
        /// with three fields and status field 3, "a|b|" becomes "a|b|盘实". Each field but the last
        /// is followed by a bar, and fields past m_nFieldNumber are dropped.
        /// </summary>
        private void MarkFlagRecord(int nPos, string strFlag)
        {
            string strRecord;
            string strAssetNoTemp;
            string strBuffer = string.Empty;

            strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
            for (int i = 0; i < AssetData.m_FieldInfo.m_nFieldNumber; i++)
            {
                strAssetNoTemp = AssetData.ExtractSubString(strRecord, i,
                                                      '|');
                if (i == AssetData.m_FieldInfo.m_nStatusField - 1)
                {
                    strAssetNoTemp = strFlag;
                }
                if (i < AssetData.m_FieldInfo.m_nFieldNumber - 1)
                {
                    strAssetNoTemp = strAssetNoTemp + '|';
                }
                strBuffer = strBuffer + strAssetNoTemp;
            }
            AssetData.m_txtScanFile.SetRecord(nPos, strBuffer);
        }

        /// <summary>
        /// Opens dlgAssetAddData in mode 1, seeded with the current record as name|value pairs.
        /// Unless the dialog is cancelled, the returned pairs replace the whole record at
        /// m_nCurrentIndex.
        /// </summary>
        private void btnModify_Click(object sender, System.EventArgs e)
        {
            string strInfo;
            string strItem, strItem2, strBuffer; string strSubItem;
            int nPos;
            dlgAssetAddData dlgAddData = new dlgAssetAddData();
            dlgAddData.m_nMode = 1;
            strInfo = AssetData.MakeScanRecordInfo(m_nCurrentIndex);
            dlgAddData.m_strInfo = strInfo;

            DialogResult result = dlgAddData.ShowDialog();
            dlgAddData.Dispose();
            if (result==DialogResult.Cancel)
            {
                return ;
            }
            strInfo = dlgAddData.m_strInfo;

            strBuffer = string.Empty;
            nPos = 0; ;
            // Keeps only the values and joins them with bars. For example, "a|1|b|2" becomes
            // "1|2", and 盘实 is then appended as the final field. nPos is 2 only after the first
            // pair, which is how that first value gets no leading bar.
            while (true)
            {
                strItem = AssetData.ExtractSubString(strInfo, nPos++, '|');
                if (strItem.Length == 0)
                    break;
                strItem2 = AssetData.ExtractSubString(strInfo, nPos++, '|');
                if (nPos == 2)
                {
                    strSubItem = strItem2;
                }
                else
                {
                    strSubItem = '|' + strItem2;
                }
                strBuffer = strBuffer + strSubItem;
            }
            strBuffer += "|盘实";
            AssetData.m_txtScanFile.SetRecord(m_nCurrentIndex, strBuffer);
            AssetData.m_nScanModify = 1;
            MessageBox.Show("资产变更成功!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form even while the text box has focus.
        /// Escape, Enter and F1 mirror the three buttons. F1 is ignored until a found asset has
        /// enabled modify, which guarantees m_nCurrentIndex is set.
        /// </summary>
        private void dlgAssetScanData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.btnExit_Click(null, null);
                e.Handled = true;
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                e.Handled = true;
                this.btnSubmit_Click(null, null);
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                e.Handled = true;
                if (btnModify.Enabled)
                    this.btnModify_Click(null, null);
                return;
            }
        }

    }
}
