/*
 * Shows one asset's field name and value pairs for editing and hands the edited pairs back through
 * m_strInfo. Load reads m_strInfo and m_nMode, so both must be set before the form is shown.
 * DisplayField splits m_strInfo into rows, and picking a row loads its value into the text box.
 * Typing writes the value back into that row and enables the add button. The add handler runs from
 * the button, from F1 or from a confirmed Enter; it rebuilds m_strInfo from the rows and closes
 * with OK. The m_nModify flag keeps the code's own writes to the text box from counting as edits.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BarcodeScan
{
    public class dlgUFIDAAddData : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbFieldName;
        private System.Windows.Forms.TextBox tbFieldValue;
        private System.Windows.Forms.ListView lvInfo;
        private System.Windows.Forms.Button btnAddDevice;
        private System.Windows.Forms.Button btnExit;

        /// <summary>
        /// Guard flag that is 1 while the code itself writes into tbFieldValue, so
        /// tbFieldValue_TextChanged ignores that write instead of treating it as a user edit.
        /// </summary>
        public int m_nModify;
        /// <summary>
        /// Row of lvInfo being edited, or -1 when there is none. TextChanged ignores input while it
        /// is -1, and the Up and Down keys keep it within 0 to m_nCount - 1.
        /// </summary>
        public int m_nIndex;
        /// <summary>
        /// Number of rows DisplayField produced; the Down key stops at the last of them.
        /// </summary>
        public int m_nCount;
        /// <summary>
        /// Set to 1 once a value has been typed since load or the last add. Enter asks for
        /// confirmation only when it is 1.
        /// </summary>
        public int m_nAddEnable;
        /// <summary>
        /// 0 selects the add wording for the title, the button and the Enter prompt; any other
        /// value selects the change wording. Nothing else depends on it.
        /// </summary>
        public int m_nMode;
        /// <summary>
        /// Pairs laid out as name|value|name|value|. It is read on load and replaced by
        /// btnAddDevice_Click; for example, "sAssetNum|A001|" gives one row.
        /// </summary>
        public string m_strInfo;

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
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbFieldName = new System.Windows.Forms.Label();
            this.tbFieldValue = new System.Windows.Forms.TextBox();
            this.lvInfo = new System.Windows.Forms.ListView();
            this.btnAddDevice = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Location = new System.Drawing.Point(3, 1);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(312, 19);
            this.lbTitle.Text = "label1";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbFieldName
            // 
            this.lbFieldName.Location = new System.Drawing.Point(3, 18);
            this.lbFieldName.Name = "lbFieldName";
            this.lbFieldName.Size = new System.Drawing.Size(312, 19);
            this.lbFieldName.Text = "字段名称:";
            // 
            // tbFieldValue
            // 
            this.tbFieldValue.Location = new System.Drawing.Point(3, 37);
            this.tbFieldValue.Name = "tbFieldValue";
            this.tbFieldValue.Size = new System.Drawing.Size(312, 23);
            this.tbFieldValue.TabIndex = 2;
            this.tbFieldValue.TextChanged += new System.EventHandler(this.tbFieldValue_TextChanged);
            // 
            // lvInfo
            // 
            this.lvInfo.FullRowSelect = true;
            this.lvInfo.Location = new System.Drawing.Point(3, 60);
            this.lvInfo.Name = "lvInfo";
            this.lvInfo.Size = new System.Drawing.Size(312, 173);
            this.lvInfo.TabIndex = 3;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            this.lvInfo.ItemActivate += new System.EventHandler(this.lvInfo_ItemActivate);
            this.lvInfo.SelectedIndexChanged += new System.EventHandler(this.lvInfo_SelectedIndexChanged);
            // 
            // btnAddDevice
            // 
            this.btnAddDevice.Location = new System.Drawing.Point(60, 236);
            this.btnAddDevice.Name = "btnAddDevice";
            this.btnAddDevice.Size = new System.Drawing.Size(90, 30);
            this.btnAddDevice.TabIndex = 4;
            this.btnAddDevice.Text = "添加[F1]";
            this.btnAddDevice.Click += new System.EventHandler(this.btnAddDevice_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(170, 236);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 30);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "返回[ESC]";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // dlgUFIDAAddData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(318, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnAddDevice);
            this.Controls.Add(this.lvInfo);
            this.Controls.Add(this.tbFieldValue);
            this.Controls.Add(this.lbFieldName);
            this.Controls.Add(this.lbTitle);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgUFIDAAddData";
            this.Text = "用友U8资产盘点-盘盈资产";
            this.Load += new System.EventHandler(this.dlgUFIDAAddData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dlgUFIDAAddData_KeyDown);
            this.ResumeLayout(false);

        }

        public dlgUFIDAAddData()
        {
            InitializeComponent();
        }


        private void dlgUFIDAAddData_Load(object sender, System.EventArgs e)
        {
            // Builds four columns: a narrow marker column that shows '>' on the current row, a
            // field-code column of width 0 that keeps the field name hidden for rebuilding
            // m_strInfo, then the field text and the value.
            lvInfo.BeginUpdate();
            if (AssetData.m_nDisplayScale == 2)
            {
                MainMenu mMainMenu = new MainMenu();
                // Insert the MainMenu into the form.
                this.Menu = mMainMenu;
            }
            AssetData.SetDisplay(this);
            ColumnHeader vTemp = new ColumnHeader();
            vTemp.Text = "";
            vTemp.Width = 30;
            this.lvInfo.Columns.Add(vTemp);
            vTemp = new ColumnHeader();
            vTemp.Text = "字段编号";
            vTemp.Width = 0;
            vTemp.TextAlign = HorizontalAlignment.Right;
            this.lvInfo.Columns.Add(vTemp);
            vTemp = new ColumnHeader();
            vTemp.Text = "字段名称";
            // Widths scale with ratio and display scale. For example, 120 × 1.0 × 2 gives 240
            // pixels; the value column uses 150 in the same way.
            vTemp.Width = (int)((decimal)120 * AssetData.m_ratioWidth * (decimal)AssetData.m_nDisplayScale);
            vTemp.TextAlign = HorizontalAlignment.Right;
            this.lvInfo.Columns.Add(vTemp);
            vTemp = new ColumnHeader();
            vTemp.Text = "字段内容";
            vTemp.Width = (int)((decimal)150 * AssetData.m_ratioWidth * (decimal)AssetData.m_nDisplayScale);
            this.lvInfo.Columns.Add(vTemp);
            this.lvInfo.Items.Clear();
            lvInfo.EndUpdate();
            if (m_nMode == 0)
            {
                this.lbTitle.Text = "添加资产";
                this.btnAddDevice.Text = "添加[F1]";
            }
            else
            {
                this.lbTitle.Text = "变更资产";
                this.btnAddDevice.Text = "变更[F1]";
            }
            
            // State is reset before DisplayField, which then sets m_nIndex to 0 and m_nCount to
            // the number of rows.
            m_nModify = 0;
            m_nIndex = -1;
            m_nCount = 0;
            m_nAddEnable = 0;
            DisplayField();
            // Disabled after DisplayField, so the dialog opens with the button off until a value
            // is typed.
            btnAddDevice.Enabled = false;
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Rebuilds every row from m_strInfo under a wait cursor, then selects the first row.
        /// </summary>
        private void DisplayField()
        {
            lvInfo.BeginUpdate();
            string szField, szValue, szText, szContext;
            int nPos, nIndex;
            System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.lvInfo.Items.Clear();
            nIndex = this.lvInfo.Items.Count;
            nPos = 0;

            while (true)
            {
                // Positions are read two at a time (0 and 1, then 2 and 3), so even positions are
                // field names and odd ones are values. For example, "sAssetNum|A001|sName|Desk|"
                // yields two rows, and the loop stops at the first empty name.
                szField = AssetData.ExtractSubString(m_strInfo, nPos++, '|');
                szValue = AssetData.ExtractSubString(m_strInfo, nPos++, '|');
                // The display text for the third column is looked up from the field name.
                szText = AssetData.m_FieldInfo.GetFieldTextFromName(szField);
                if (szField.Length == 0)
                {
                    break;
                }

                szContext = string.Empty;
                ListViewItem vItem = new ListViewItem();
                vItem.Text = "";
                vItem.ImageIndex = nIndex;
                szContext = szField;
                ListViewItem.ListViewSubItem vSubItem;
                vSubItem = new ListViewItem.ListViewSubItem();
                vSubItem.Text = szContext;
                vItem.SubItems.Add(vSubItem);
                szContext = szText;
                vSubItem = new ListViewItem.ListViewSubItem();
                vSubItem.Text = szContext;
                vItem.SubItems.Add(vSubItem);
                szContext = szValue;
                vSubItem = new ListViewItem.ListViewSubItem();
                vSubItem.Text = szContext;
                vItem.SubItems.Add(vSubItem);
                this.lvInfo.Items.Add(vItem);
                nIndex++;
            }
            // The first row becomes current. m_nCount is the number of rows added, because nIndex
            // started from the cleared list's count of 0.
            m_nIndex = 0;
            m_nCount = nIndex;
            this.lvInfo.Items[m_nIndex].Selected = true;
            System.Windows.Forms.Cursor.Current = c;
            lvInfo.EndUpdate();
        }
        private void tbFieldValue_TextChanged(object sender, System.EventArgs e)
        {
            // No row has been chosen yet, so the typed text has nowhere to go.
            if (m_nIndex == -1)
            {
                return;
            }
            if (m_nModify == 0)
            {
                string szValue;
                szValue = tbFieldValue.Text;
                // '|' separates the pairs in m_strInfo, so it is replaced by a space; for example,
                // "a|b" is stored as "a b".
                szValue = szValue.Replace('|', ' ');
                this.lvInfo.Items[m_nIndex].SubItems[3].Text = szValue;

                btnAddDevice.Enabled = true;
                m_nAddEnable = 1;
            }
        }
        /// <summary>
        /// Joins column 1 (field name) and column 3 (value) of the first AssetData.m_nScanField
        /// rows back into name|value| pairs. For example, rows sAssetNum/A001 and sName/Desk give
        /// "sAssetNum|A001|sName|Desk|".
        /// </summary>
        private void btnAddDevice_Click(object sender, System.EventArgs e)
        {

            int  nCount;
            int j;
            string strLine, szField, szText;
            string szInfo = String.Empty;
            nCount = AssetData.m_nScanField;
            j = 0;
            while (j < nCount)
            {
                szField = this.lvInfo.Items[j].SubItems[1].Text;
                szText = this.lvInfo.Items[j].SubItems[3].Text;
                strLine = szField + "|" + szText + "|";
                szInfo += strLine;
                j++;
            }
            // The rebuilt string replaces the input. The form is then reset and redisplayed from
            // it before closing with OK.
            this.m_strInfo = szInfo;
            this.m_nModify = 0;
            this.m_nIndex = -1;
            m_nAddEnable = 0;
            DisplayField();
            btnAddDevice.Enabled = false;
            lbFieldName.Text = "字段名称:";
            tbFieldValue.Text = "";
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Enter handler. With unsaved edits it asks Yes/No in the wording chosen by m_nMode.
        /// Without edits it closes with OK and leaves m_strInfo as it was given.
        /// </summary>
        private void OnOK()
        {
            if (m_nAddEnable == 1)
            {
                DialogResult answer;
                if (this.m_nMode == 0)
                {
                    answer = MessageBox.Show("资产内容是否要添加?\n选择'是'，添加资产并退出；\n选择'否'，则取消。",
                        "信息提示",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);
                }
                else
                {
                    answer = MessageBox.Show("资产内容是否要修改?\n选择'是'，修改资产并退出；\n选择'否'，则取消。",
                        "信息提示",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);
                }
                if (answer != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
                // Yes takes the edits as F1 does, which also closes with OK.
                btnAddDevice_Click(null, null);
                return;
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Moves the '&gt;' marker from the old current row to the first selected row, then loads
        /// that row's field text and value into the label and the text box.
        /// </summary>
        private void lvInfo_ItemActivate(Object sender, System.EventArgs e)
        {
            if (m_nIndex != -1)
            {
                this.lvInfo.Items[m_nIndex].SubItems[0].Text = "";
            }
            string szField, szText, szValue;
            int i, nCount;
            
            nCount = this.lvInfo.Items.Count;
            i = 0;
            while (i < nCount)
            {

                szField = this.lvInfo.Items[i].SubItems[1].Text;
                szText = this.lvInfo.Items[i].SubItems[2].Text;
                szValue = this.lvInfo.Items[i].SubItems[3].Text;

                if (this.lvInfo.Items[i].Selected)//Selected属性为真时选中某组
                {
                    m_nIndex = i;
                    // m_nModify is 1 only around the text box write, so the TextChanged that write
                    // raises neither copies the value back nor enables the button.
                    m_nModify = 1;
                    this.lbFieldName.Text = szText;
                    this.tbFieldValue.Text = szValue;
                    this.m_nModify = 0;
                    // The asset number row can be viewed but not edited.
                    if (szField == "sAssetNum")
                    {
                        this.tbFieldValue.Enabled = false;
                    }
                    else
                    {
                        this.tbFieldValue.Enabled = true;
                    }
                    this.lvInfo.Items[i].SubItems[0].Text = ">";
                    tbFieldValue.Focus();
                    break;
                }
                i++;
            }
        }
        private void lvInfo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A selection change goes through the same path as activation, so clicking a row also
            // loads it for editing.
            lvInfo_ItemActivate(sender, e);
            
        }

        private void dlgUFIDAAddData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form before the focused control.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Escape:
                    btnExit_Click(null, null);
                    e.Handled = true;
                    return;
                case System.Windows.Forms.Keys.Return:
                    e.Handled = true;
                    OnOK();
                    return;
                // F1 runs the add handler directly, whatever the button's Enabled state.
                case System.Windows.Forms.Keys.F1:
                    e.Handled = true;
                    btnAddDevice_Click(null, null);
                    return;
                case System.Windows.Forms.Keys.Up:
                    e.Handled = true;
                    lvInfo.Focus();
                    // Already on the first row, or on none, so there is nothing to move to.
                    if (m_nIndex <= 0)
                    {
                        return;
                    }
                    // Clears the marker, steps the index, selects the new row and reloads it;
                    // ItemActivate then puts '>' on the new row.
                    lvInfo.Items[m_nIndex].SubItems[0].Text = "";
                    m_nIndex--;
                    lvInfo.Items[m_nIndex].Selected = true;
                    lvInfo_ItemActivate(sender, e);
                    lvInfo.EnsureVisible(m_nIndex);
                    break;
                case System.Windows.Forms.Keys.Down:
                    e.Handled = true;
                    lvInfo.Focus();
                    // Already on the last loaded row.
                    if (m_nIndex >= m_nCount - 1)
                    {
                        return;
                    }
                    lvInfo.Items[m_nIndex].SubItems[0].Text = "";
                    m_nIndex ++;
                    lvInfo.Items[m_nIndex].Selected = true;
                    lvInfo_ItemActivate(sender, e);
                    lvInfo.EnsureVisible(m_nIndex);
                    break;
                case System.Windows.Forms.Keys.Right:

                    break;

            }
            return;

        }

    }
}
