/*
 * Lists asset records by comparing a scan file against a result file, filtered by
 * m_nBrowseDataType. Load reads that field, so it must be set before the form is shown. Each scan
 * record is looked up in the result file by its barcode field. A match is shown with the result
 * record's values, and a scan record without a match counts as unmatched. Result records whose
 * barcode field is empty are counted and shown as extras. Headers and cells use the same display
 * test on the field definitions, and a status line gives the counts for the chosen view.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BarcodeScan
{
    public class dlgUFIDABrowseData : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvInfo;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label lbTitle;

        public int m_nRecordTotal;
        public int m_nCopyTotal;
        /// <summary>
        /// 0 shows every record, 1 only unmatched scan records, 2 only matched ones, and 3 only
        /// result records with an empty barcode field. Any other value leaves the title, the rows
        /// and the status empty.
        /// </summary>
        public int m_nBrowseDataType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.lvInfo.Location = new System.Drawing.Point(4, 20);
            this.lvInfo.Name = "lvInfo";
            this.lvInfo.Size = new System.Drawing.Size(311, 183);
            this.lvInfo.TabIndex = 0;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(4, 207);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(311, 19);
            this.lbStatus.Text = "label1";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(114, 234);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 30);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "返回[ESC]";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.Location = new System.Drawing.Point(4, 1);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(311, 19);
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dlgUFIDABrowseData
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
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgUFIDABrowseData";
            this.Text = "用友U8资产盘点-浏览数据";
            this.Load += new System.EventHandler(this.dlgBrowseData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgBrowseData_KeyDown);
            this.ResumeLayout(false);

        }

        public dlgUFIDABrowseData()
        {
            InitializeComponent();
        }

        private void dlgBrowseData_Load(object sender, System.EventArgs e)
        {
            m_nRecordTotal = 0;
            m_nCopyTotal = 0;
            string strTemp = string.Empty;
            switch (m_nBrowseDataType)
            {
                case 0:
                    strTemp = "浏览所有";
                    break;
                case 1:
                    strTemp = "浏览盘亏";
                    break;
                case 2:
                    strTemp = "浏览盘实";
                    break;
                case 3:
                    strTemp = "浏览盘盈";
                    break;
            }
            lbTitle.Text = strTemp;
            
            // A wait cursor shows while the files are read and the list is filled; the previous
            // cursor is then put back.
            System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DisplayAssetCheckTxtFile();
            System.Windows.Forms.Cursor.Current = c;
            if (AssetData.m_nDisplayScale == 2)
            {
                MainMenu mMainMenu = new MainMenu();
                this.Menu = mMainMenu;
            }
            // Menu and display settings are applied after the list has been filled.
            AssetData.SetDisplay(this);
        }
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the columns, then adds rows in two passes, the scan file first and then the
        /// result file. Along the way it counts unmatched records (nRecordCountExcept), matched
        /// records (nRecordCountMatch) and extras (j) for the status line.
        /// </summary>
        private void DisplayAssetCheckTxtFile()
        {
            int j, k, m, n, nRecordScanCount, nRecordResultCount,
                nField, nLength, nFile;
            int nIndex = 0, nRecordCountExcept = 0, nRecordCountMatch = 0;
            string strRecord, strTextField, strFieldContext, strSrcContext;
            string strDictContext;
            string szBarcodeRecord;
            nRecordScanCount = (int)AssetData.m_txtScanFile.m_nRecordCount;
            nRecordResultCount = (int)AssetData.m_txtResultFile.m_nRecordCount;
            j = 0;
            m = 0;
            // One pass over the field definitions builds the headers in field order. Each row
            // later walks the fields in the same order, so cell k lines up with its header.
            while (m < AssetData.m_FieldInfo.m_nFieldNumber)
            {
                int data;
                string szFieldName;
                data = AssetData.m_FieldInfo.GetFieldDisplay(m);
                szFieldName = AssetData.m_FieldInfo.GetFieldName(m);
                nLength = AssetData.m_FieldInfo.GetFieldLength(m);

                strSrcContext = AssetData.m_FieldInfo.GetFieldTextFromName(szFieldName);
                
               // Field 0 always gets a column, because it becomes the item text. A field with
               // a non-zero display flag also gets one. Width is field length times 2 times ratio
               // times scale; for example length 10, ratio 1.0 and scale 2 give 40 pixels.
               if ((data != 0) || (m == 0))
                {
                    ColumnHeader vTemp = new ColumnHeader();
                    vTemp.Text = strSrcContext;
                    vTemp.Width = (int)((decimal)(nLength * 2) * AssetData.m_ratioWidth
                        * (decimal)AssetData.m_nDisplayScale);
                    this.lvInfo.Columns.Add(vTemp);
                }

                m++;
            }

            lvInfo.Items.Clear();
            lvInfo.BeginUpdate();
            nIndex = 0;
            m = 0;
            while (m < nRecordScanCount)
            {
                ListViewItem vItem = new ListViewItem();
                strRecord = AssetData.m_txtScanFile.GetRecord(m);
                // m_nBarcodeField counts from 1 while ExtractSubString positions here count from
                // 0, so barcode field 3 is read from position 2.
                szBarcodeRecord = AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nBarcodeField - 1, '|');
                n = FindRecordResult(szBarcodeRecord);
                // On a match the row shows the result record instead of the scan record, and the
                // barcode is reread from it.
                if (n != -1)
                {
                    strRecord = AssetData.m_txtResultFile.GetRecord(n);
                    szBarcodeRecord = AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nBarcodeField - 1, '|');
                }
                // The filter decides only which rows are added. The counters below run for every
                // scan record.
                if (m_nBrowseDataType == 0 ||
                    (m_nBrowseDataType == 1 && n == -1) ||
                    (m_nBrowseDataType == 2 && n != -1))
                {
                    nField = 0;
                    
                    k = 0;
                    while(k < AssetData.m_FieldInfo.m_nFieldNumber)
                    {
                        int data2;
                        data2 = AssetData.m_FieldInfo.GetFieldDisplay(k);

                        // The same display test as the headers, so each cell has its column.
                        if ((data2 != 0) || k == 0)
                        {
                            nFile = AssetData.m_FieldInfo.GetFieldFile(k);
                            strTextField = AssetData.ExtractSubString(strRecord, k, '|');
                            // A field tied to a dictionary file shows the dictionary value for its
                            // raw text, but only when the field's name equals its link name;
                            // otherwise the raw text stays.
                            if (nFile != -1)
                            {
                                strDictContext = AssetData.m_FieldInfo.GetDictValue(nFile, strTextField);
                                strSrcContext = AssetData.m_FieldInfo.GetFieldName(k);
                                strFieldContext = AssetData.m_FieldInfo.GetFieldLink(k);

                                if (strSrcContext == strFieldContext)
                                {
                                    strTextField = strDictContext;
                                }
                            }
                            // Field 0 becomes the item text, and each later displayed field
                            // becomes a subitem, following the header order.
                            if (k == 0)
                            {
                                vItem.Text = strTextField;
                                vItem.ImageIndex = nIndex++;
                            }
                            else
                            {
                                strSrcContext = strTextField;
                                ListViewItem.ListViewSubItem vSubItem;
                                vSubItem = new ListViewItem.ListViewSubItem();
                                    vSubItem.Text = strSrcContext;
                                    vItem.SubItems.Add(vSubItem);
                            }
                            nField++;
                        }
                        k++;
                    }
                    this.lvInfo.Items.Add(vItem);
                }
                // Counted whatever the filter, so the totals are the same in every view.
                if (n == -1)
                {
                    nRecordCountExcept++;
                }
                else
                {
                    nRecordCountMatch++;
                }

                m++;
            }
            m = 0;
            // Second pass. Result records with an empty barcode field are not tied to any scan
            // record; views 0 and 3 show them and count them in j.
            while (m < nRecordResultCount)
            {
                ListViewItem vItem = new ListViewItem();

                strRecord = AssetData.m_txtResultFile.GetRecord(m);
                szBarcodeRecord = AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nBarcodeField - 1, '|');
                if (m_nBrowseDataType == 0 || m_nBrowseDataType == 3)
                {
                    if (szBarcodeRecord.Length == 0)
                    {
                        nField = 0;
                        k = 0;
                        while (k < AssetData.m_FieldInfo.m_nFieldNumber)
                        {
                            int data3;
                            data3 = AssetData.m_FieldInfo.GetFieldDisplay(k);
                            if ((data3 != 0) || k == 0)
                            {
                                nFile = AssetData.m_FieldInfo.GetFieldFile(k);
                                strTextField = AssetData.ExtractSubString(strRecord, k, '|');
                                if (nFile != -1)
                                {
                                    strDictContext = AssetData.m_FieldInfo.GetDictValue(nFile, strTextField);
                                    strSrcContext = AssetData.m_FieldInfo.GetFieldName(k);
                                    strFieldContext = AssetData.m_FieldInfo.GetFieldLink(k);

                                    if (strSrcContext == strFieldContext)
                                    {
                                        strTextField = strDictContext;
                                    }

                                }
                                if (k == 0)
                                {
                                    vItem.Text = strTextField;
                                    vItem.ImageIndex = nIndex++;
                                }
                                else
                                {
                                    
                                    {
                                        ListViewItem.ListViewSubItem vSubItem;
                                        vSubItem = new ListViewItem.ListViewSubItem();
                                        vSubItem.Text = strTextField;
                                        vItem.SubItems.Add(vSubItem);
                                    }
                                }
                                nField++;
                            }
                            k++;
                        }
                        this.lvInfo.Items.Add(vItem);
                        // j grows only inside the branch for views 0 and 3. It stays 0 for views 1
                        // and 2, where the status line does not use it.
                        j++;
                        
                    }
                }
                m++;
            }
            this.lvInfo.EndUpdate();

            strDictContext = string.Empty;
            switch (m_nBrowseDataType)
            {
                case 0:
                    // The total is the scan records plus the extras. For example, 10 scan records
                    // with 7 matched and 2 extra result records give 总数=12 亏=3 实=7 盈=2.
                    strDictContext = "总数=" + (nRecordScanCount + j).ToString() +
                        " 亏=" + nRecordCountExcept.ToString() +
                        " 实=" + nRecordCountMatch.ToString() +
                        " 盈=" + j.ToString();
                    break;
                case 1:
                    strDictContext = "盘亏总数=" + nRecordCountExcept.ToString();
                    break;
                case 2:
                    strDictContext = "盘实总数=" + nRecordCountMatch.ToString();
                    break;
                case 3:
                    strDictContext = "盘盈总数=" + j.ToString();
                    break;
            }
            this.lbStatus.Text = strDictContext;
        }


        /// <summary>
        /// 查找卡片的记录，若存在记录，则返回记录号，否则返回-1
        /// </summary>
        /// <param name="strAssetNo"></param>
        /// <returns></returns>
        private int FindRecordResult(string strAssetNo)
        {
            // An empty barcode never matches, so scan records without one count as unmatched.
            if (strAssetNo.Length == 0)
            {
                return -1;
            }
            // Searches the whole result file on each call and returns the first record whose
            // barcode field equals strAssetNo exactly. With S scan records and R result records,
            // the browse makes up to S × R comparisons.
            int nField = AssetData.m_FieldInfo.m_nBarcodeField - 1;
            {
                int nRecordCount = (int)AssetData.m_txtResultFile.m_nRecordCount, i;
                for (i = 0; i < nRecordCount; i++)
                {
                    string szRecord, szField;
                    szRecord = AssetData.m_txtResultFile.GetRecord(i);
                    szField = AssetData.ExtractSubString(szRecord, nField, '|');
                    if (strAssetNo == szField)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private void dlgBrowseData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape and Enter both close the form; the list is only for viewing, so there is
            // nothing to confirm.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                btnExit_Click(null, null);
                e.Handled = true;
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Enter ||
                e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                e.Handled = true;
                btnExit_Click(null, null);
                return;
            }
        }
    }
}
