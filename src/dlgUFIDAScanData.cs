/*
 * Looks up scanned asset numbers in two shared AssetData files: m_txtScanFile holds the downloaded
 * cards and m_txtResultFile the counting results, and both are searched on the configured barcode
 * field. ProcessBarcode decodes the scan and then takes one of three paths. An unknown card is
 * only shown. A card that is already counted is shown. A new card is copied into the results with
 * its process, status and date fields filled. In the last two paths the record becomes the one
 * that 变更 edits through dlgUFIDAAddData. The 实/亏/盈 totals are computed once on Load and then
 * adjusted for each new find, and m_nResultModify makes Escape or 返回 write the result file only
 * after a change.
 */
namespace BarcodeScan
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// U8 counting screen: a scanned asset number (plain, or a label code with @@@) is looked up
    /// in the downloaded cards, and a first find adds the card to the result file as 盘实. The
    /// result file is written when the screen is left.
    /// </summary>
    public class dlgUFIDAScanData : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbBarcode;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.ListView lvInfo;
        private System.Windows.Forms.Label lbStat;
        private System.Windows.Forms.Label lbStatus;

        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_playsounduse(string szSound, IntPtr hMod, int flags);

        /// <summary>
        /// Index in the result file of the record that 变更 edits.
        /// </summary>
        private int m_nCurrentIndex;
        /// <summary>
        /// Running totals shown by DisplayUFIDAScan: cards already in the results, cards not yet
        /// found, and result records with no asset number.
        /// </summary>
        private int m_nCheckReal = 0;
        private int m_nCheckVirture = 0;
        private int m_nCheckExtra = 0;

        private System.Drawing.Color COLOR_REAL = System.Drawing.Color.Green;
        private System.Drawing.Color COLOR_UNFOUND = System.Drawing.Color.Red;

        public dlgUFIDAScanData()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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
            this.btnModify.TabIndex = 3;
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
            this.lbStat.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(7, 216);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(308, 19);
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dlgUFIDAScanData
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
            this.Name = "dlgUFIDAScanData";
            this.Text = "用友U8资产盘点-扫描条码";
            this.Load += new System.EventHandler(this.dlgUFIDAScanData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgUFIDAScanData_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

        private void dlgUFIDAScanData_Load(object sender, System.EventArgs e)
        {
            if (AssetData.m_nDisplayScale == 2)
            {
                MainMenu mm = new System.Windows.Forms.MainMenu();
                this.Menu = mm;
            }
            AssetData.SetDisplay(this);

            ColumnHeader newColumn = new System.Windows.Forms.ColumnHeader();
            newColumn.Text = "项目名称";
            // Widths are given for the base layout and then scaled, so with m_ratioWidth 1 and
            // scale 2 the first column is 180 wide; the product is truncated to int.
            newColumn.Width = (int)((decimal)90 * AssetData.m_ratioWidth * AssetData.m_nDisplayScale);
            newColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            lvInfo.Columns.Add(newColumn);
            newColumn = new System.Windows.Forms.ColumnHeader();
            newColumn.Text = "项目内容";
            newColumn.Width = (int)((decimal)120 * AssetData.m_ratioWidth * AssetData.m_nDisplayScale);
            lvInfo.Columns.Add(newColumn);

            tbBarcode.Text = string.Empty;
            lbStatus.Text = string.Empty;
            // 变更 stays disabled until a scan picks a result record, because before that
            // m_nCurrentIndex refers to no chosen record.
            btnModify.Enabled = false;
            StatUFIDAScan();
            DisplayUFIDAScan();
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            if (AssetData.m_nResultModify == 1)
            {
                AssetData.WriteUFIDAResultTxtFile(AssetData.m_strUFIDAResultFileName);
                AssetData.m_nResultModify = 0;
            }

            this.Close();
        }

        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            ProcessBarcode(tbBarcode.Text.Trim());
            tbBarcode.Focus();
            tbBarcode.SelectAll();
        }

        private void ProcessBarcode(string strBarcode)
        {
            // The scan is first turned into a name|value string, and the asset number is taken
            // from its sAssetNum entry; an empty asset number is refused below.
            string strInfo = AssetData.ExtractBarcodeNew(strBarcode);
            string strAssetNo = AssetData.GetBarcodeInfo(strInfo, "sAssetNum");
            if (strAssetNo.Length == 0)
            {
                lbStatus.Text = "条码为空，无法处理!";
                lbStatus.ForeColor = this.COLOR_UNFOUND;
                return;
            }

            // A number that is not among the downloaded cards is only displayed and warned about;
            // nothing is added to the results.
            int nPos = FindRecord(AssetData.m_txtScanFile, strAssetNo);
            if (nPos == -1)
            {
                DisplayList(strInfo);
                WCE_playsounduse("\\Windows\\SSROAM.wav", (System.IntPtr)(0), (131073));
                lbStatus.Text = "在下载数据库中未找到该资产!";
                lbStatus.ForeColor = this.COLOR_UNFOUND;
                btnModify.Enabled = false;
                return;
            }

            // A card already in the results is not added twice; its record becomes the one that 变更
            // edits.
            int nResult = FindRecord(AssetData.m_txtResultFile, strAssetNo);
            if (nResult != -1)
            {
                DisplayList(AssetData.MakeResultRecordInfo(nResult));
                WCE_playsounduse("\\Windows\\SSROAM.wav", (System.IntPtr)(0), (131073));
                lbStatus.Text = "该资产已盘查过!";
                lbStatus.ForeColor = this.COLOR_REAL;
                btnModify.Enabled = true;
                m_nCurrentIndex = nResult;
                return;
            }

            // The demo limit is checked only for a card about to be added, so lookups of unknown
            // or already counted cards never use up the five demo adds.
            if (AssetData.m_bRegKeyU8 == false && AssetData.m_nRegKeyU8 >= 5)
            {
                MessageBox.Show("该功能模块未购买授权，演示扫描次数超出，无法继续操作！", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // The card is copied into the result file, marked as processed and counted now.
            string strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
            // Each configured position is 1-based, hence the -1. The three fields are filled in on
            // the copied card before it is appended.
            strRecord = AssetData.CombineSubString("是", strRecord, AssetData.m_FieldInfo.m_nProcessField - 1, '|');
            strRecord = AssetData.CombineSubString("盘实", strRecord, AssetData.m_FieldInfo.m_nStatusField - 1, '|');
            strRecord = AssetData.CombineSubString(AssetData.GetCurrentDateTime(), strRecord, AssetData.m_FieldInfo.m_nDateField - 1, '|');
            AssetData.m_txtResultFile.AddRecord(strRecord);
            // The new record's index is taken from m_nResultRecord before the increment, which is
            // correct only while that counter equals the result file's record count.
            m_nCurrentIndex = AssetData.m_nResultRecord;
            AssetData.m_nResultRecord++;
            AssetData.m_nResultModify = 1;

            m_nCheckReal++;
            // StatUFIDAScan counted this card as 亏, so it moves to 实 and the total stays the same.
            m_nCheckVirture--;
            DisplayUFIDAScan();
            DisplayList(AssetData.MakeResultRecordInfo(m_nCurrentIndex));
            lbStatus.Text = "该资产盘实!";
            lbStatus.ForeColor = this.COLOR_REAL;
            btnModify.Enabled = true;

            AssetData.m_nRegKeyU8++;
        }

        /// <summary>
        /// Index of the first record of txtFile whose asset number field equals strAssetNo, or -1.
        /// </summary>
        private int FindRecord(CTxtFile.CTxtFile txtFile, string strAssetNo)
        {
            // Both files are searched at the same barcode position, so cards and results must
            // share one field layout; the first match is returned.
            int nOffset = AssetData.m_FieldInfo.m_nBarcodeField - 1;
            for (int nPos = 0; nPos < txtFile.m_nRecordCount; nPos++)
            {
                if (AssetData.ExtractSubString(txtFile.GetRecord(nPos), nOffset, '|') == strAssetNo)
                {
                    return nPos;
                }
            }
            return -1;
        }

        /// <summary>
        /// Counts as dlgUFIDABrowseData does: a card with a result is 实, one without is 亏, and a
        /// result without an asset number is 盈.
        /// </summary>
        private void StatUFIDAScan()
        {
            int nOffset = AssetData.m_FieldInfo.m_nBarcodeField - 1;
            m_nCheckReal = 0;
            m_nCheckVirture = 0;
            m_nCheckExtra = 0;
            for (int nPos = 0; nPos < AssetData.m_txtScanFile.m_nRecordCount; nPos++)
            {
                string strAssetNo = AssetData.ExtractSubString(AssetData.m_txtScanFile.GetRecord(nPos), nOffset, '|');
                // Every card is searched in the results, so the cost grows with cards times
                // results, and a card with an empty asset number counts as 亏. Example: three cards
                // with one counted, plus one result with an empty asset number, give 实=1, 亏=2, 盈=1
                // and 总数=4.
                if (strAssetNo.Length != 0 && FindRecord(AssetData.m_txtResultFile, strAssetNo) != -1)
                    m_nCheckReal++;
                else
                    m_nCheckVirture++;
            }
            for (int nPos = 0; nPos < AssetData.m_txtResultFile.m_nRecordCount; nPos++)
            {
                if (AssetData.ExtractSubString(AssetData.m_txtResultFile.GetRecord(nPos), nOffset, '|').Length == 0)
                    m_nCheckExtra++;
            }
        }

        private void DisplayUFIDAScan()
        {
            lbStat.Text = "总数=" + (m_nCheckReal + m_nCheckVirture + m_nCheckExtra).ToString() + " 亏=" +
                  m_nCheckVirture.ToString() + " 实=" + m_nCheckReal.ToString()
                  + " 盈=" + m_nCheckExtra.ToString();
        }

        /// <summary>
        /// Shows strInfo's name|value pairs as rows, up to the first empty name.
        /// </summary>
        private void DisplayList(string strInfo)
        {
            lvInfo.BeginUpdate();
            lvInfo.Items.Clear();
            // Names sit at even positions and each value at the odd position after its name, so
            // "sAssetNum|A01|sName|Desk" gives two rows.
            for (int i = 0; ; i += 2)
            {
                string strName = AssetData.ExtractSubString(strInfo, i, '|');
                if (strName.Length == 0)
                    break;
                string strText = AssetData.m_FieldInfo.GetFieldTextFromName(strName);
                // The configured display text is used when the field name has one; otherwise the
                // raw name is shown.
                ListViewItem lvi = new ListViewItem(strText.Length != 0 ? strText : strName);
                lvi.SubItems.Add(AssetData.ExtractSubString(strInfo, i + 1, '|'));
                lvInfo.Items.Add(lvi);
            }
            lvInfo.EndUpdate();
        }

        private void btnModify_Click(object sender, System.EventArgs e)
        {
            dlgUFIDAAddData dlgAddData = new dlgUFIDAAddData();
            dlgAddData.m_nMode = 1;
            dlgAddData.m_strInfo = AssetData.MakeResultRecordInfo(m_nCurrentIndex);
            if (dlgAddData.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // Only the values of the returned name|value pairs are kept, joined by '|'.
            string strInfo = dlgAddData.m_strInfo;
            string strBuffer = string.Empty;
            // The dialog's pairs are taken to come back in the result file's field order:
            // "sAssetNum|A01|sName|Chair" is stored as "A01|Chair".
            for (int nPos = 0; AssetData.ExtractSubString(strInfo, nPos, '|').Length != 0; nPos += 2)
            {
                strBuffer += (nPos == 0 ? "" : "|") + AssetData.ExtractSubString(strInfo, nPos + 1, '|');
            }
            AssetData.m_txtResultFile.SetRecord(m_nCurrentIndex, strBuffer);
            AssetData.m_nResultModify = 1;
            DisplayList(AssetData.MakeResultRecordInfo(m_nCurrentIndex));
            MessageBox.Show("资产变更成功!", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void dlgUFIDAScanData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape goes through btnExit_Click, so leaving by key also saves a changed result
            // file.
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
                // F1 works only while 变更 is enabled, in line with the button, so no edit can
                // happen before a result record has been chosen.
                if (btnModify.Enabled)
                    this.btnModify_Click(null, null);
                return;
            }
        }
    }
}
