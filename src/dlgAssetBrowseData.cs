/*
 * Shows the records of AssetData.m_txtScanFile in a list view, optionally filtered by inventory
 * status, with a title line and a count line. The caller sets m_nBrowseDataType before the form
 * loads. Load then picks the title, fills the list under a wait cursor and applies AssetData's
 * display scaling. Columns and cell values follow AssetData.m_FieldInfo, and each record is a
 * '|'-separated string. Esc or Enter closes the form.
 */
using System;
using System.Windows.Forms;

namespace BarcodeScan
{
    public partial class dlgAssetBrowseData : System.Windows.Forms.Form
    {

        public dlgAssetBrowseData()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        private ListView lvInfo;
        private Label lbStatus;
        private Button btnExit;
        private Label lbTitle;

        public int m_nRecordTotal = 0;   //记录数
        public int m_nCopyTotal = 0;   //分行复杂数量
        /// <summary>
        /// Read by Load and DisplayAssetResultTxtFile. 0 shows all records, 1 shortage, 2 matched,
        /// 3 surplus; any other value gives an empty title, no rows and an empty status line.
        /// </summary>
        public int m_nBrowseDataType = 0;  //浏览数据类型


        private void dlgBrowseData_Load(object sender, EventArgs e)
        {
             m_nRecordTotal = 0;
            m_nCopyTotal = 0;
            string strTitle;

            switch(m_nBrowseDataType)
            {
                case 0: //全部
                    strTitle = "浏览所有" ;
                    break;
                case 1:  //盘亏
                    strTitle = "浏览盘亏";
                    break;
                case 2:  //盘实
                    strTitle = "浏览盘实";
                    break;
                case 3: //盘盈
                    strTitle = "浏览盘盈";
                    break;
				default:
					strTitle = string.Empty;
					break;
            }

            lbTitle.Text = strTitle;
            
            // The previous cursor is saved so it can be restored once the list is filled.
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor; 
            DisplayAssetResultTxtFile();
            Cursor.Current = cur;

			// At display scale 2 an empty main menu is attached before AssetData.SetDisplay
			// adjusts the form.
			if (AssetData.m_nDisplayScale == 2)
			{
				MainMenu mainMenu = new MainMenu();
				this.Menu = mainMenu;
			}
			AssetData.SetDisplay(this);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the column headers, adds the filtered records as rows, and writes per-status
        /// counts to lbStatus.
        /// </summary>
        private void DisplayAssetResultTxtFile()
        {
            int i = 0;
            int j; //列数 索引
            int nFieldNumber;   //显示字段的数量            
            int nTotalCount; //记录数量


            int nOurFind;  //盘盈
            int nOurShort;    //盘亏
            int nOurStock;  //盘实
            int numofcol;

            nTotalCount = (int)AssetData.m_txtScanFile.m_nRecordCount;
            nFieldNumber = AssetData.m_nScanField;
            numofcol = 0;
            string tag = "";
            int display, selected;

            nOurFind = 0;
            nOurShort = 0;
            nOurStock = 0;
 
            //----------------- 添加窗体标题----------------------------//
            string strFieldName;
            int nFieldLength;
            string strInputMethod;   

            // One header is added per field whose display flag is nonzero, in field order. Row
            // cells are added in the same order, so they line up with these headers.
            for (i = 0; i < AssetData.m_FieldInfo.m_nFieldNumber; i++)
            {
                display = AssetData.m_FieldInfo.GetFieldDisplay(i);                                    
                strFieldName = AssetData.m_FieldInfo.GetFieldName(i);
                nFieldLength = AssetData.m_FieldInfo.GetFieldLength(i);
                strInputMethod = AssetData.m_FieldInfo.GetFieldTextFromName(strFieldName);
                if (display != 0)
                {
                    System.Windows.Forms.ColumnHeader lvTC;
                    lvTC = new System.Windows.Forms.ColumnHeader();
                    lvTC.Text = strInputMethod ;  //显示输入法名称
                    // Width scales with the ratio and display scale, e.g. ratio 1 and scale 2 give
                    // 80*1*2 = 160.
                    lvTC.Width = (int)(80 * AssetData.m_ratioWidth  * (decimal)AssetData.m_nDisplayScale);    //显示宽度为80个逻辑单位                       
                    lvInfo.Columns.Add(lvTC);
                }
            }

            lvInfo.Items.Clear();
            lvInfo.BeginUpdate();
            
            i = 0;
            for (j = 0; j < nTotalCount; j++)
            {
                System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();

                string strRecord = AssetData.m_txtScanFile.GetRecord(j);
                              
                // m_nBarcodeField and m_nStatusField are 1-based, while ExtractSubString takes a
                // 0-based segment index, hence the -1.
                string strBarcode = AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nBarcodeField - 1, '|');  //资产号
                string strStatus = AssetData.ExtractSubString(strRecord, AssetData.m_FieldInfo.m_nStatusField - 1, '|'); //盘点状态                
                 
                // Every record is counted, whatever the filter, so the totals cover the whole
                // file. Any status other than 盘亏 or 盘盈, including an empty one, counts as 盘实.
                if (strStatus == "盘亏")
                {
                    nOurShort++;
                }
                else if (strStatus == "盘盈")
                {
                    nOurFind++;
                }
                else
                {
                    nOurStock ++;
                }

                // Type 2 matches only the exact text 盘实, so rows with other statuses are counted
                // as matched but not listed.
                if ( m_nBrowseDataType == 0     //全部盘点
                 || (m_nBrowseDataType == 1 && strStatus == "盘亏")
                 || (m_nBrowseDataType == 2 && strStatus == "盘实")
                 || (m_nBrowseDataType == 3 && strStatus == "盘盈")  )
                {
                    //可以浏览
                    numofcol = 0;
                    for (int k = 0; k < AssetData.m_FieldInfo.m_nFieldNumber; k++ )
                    {
                        display = AssetData.m_FieldInfo.GetFieldDisplay(k);
                        if (display != 0)
                        {
							selected = AssetData.m_FieldInfo.GetFieldFile(k);
							// Here field k is read from segment k (0-based) of the record.
							string strSub = AssetData.ExtractSubString(strRecord, k, '|');
							// A file index of -1 means the field has no dictionary. Otherwise the
							// value is looked up, and it replaces the cell text only when the
							// field's name equals its link name.
							if (selected != -1)
							{
								tag = AssetData.m_FieldInfo.GetDictValue((int)selected, strSub);
								if (AssetData.m_FieldInfo.GetFieldName(k) == AssetData.m_FieldInfo.GetFieldLink(k) )
								{
									strSub = tag;
								}
							}

							// The first displayed field becomes the item text and the rest become
							// subitems. ImageIndex is the running count of rows shown so far.
							if (numofcol == 0)
							{
								lvItem.Text = strSub;
								lvItem.ImageIndex = i;
								i++;
							}
							else
							{
                                tag = strSub;
								System.Windows.Forms.ListViewItem.ListViewSubItem subItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();					
								subItem.Text = tag;
								lvItem.SubItems.Add(subItem);
							}

                            numofcol++;
                        }
                    }
                    lvInfo.Items.Add(lvItem);
                }
            }

             
            lvInfo.EndUpdate();

            string strStatus2 = "";

            switch (m_nBrowseDataType )
            {
                case 0: //全部盘点
                    // For example, 3 shortage, 5 matched and 2 surplus give "总数=10 亏=3 实=5 盈=2".
                    strStatus2 = "总数=" + (nOurStock + nOurShort + nOurFind) + " 亏=" + nOurShort + " 实=" + nOurStock + " 盈=" + nOurFind;
                    break;
                case 1: //盘亏
                    strStatus2 = "盘亏=" + nOurShort;
                    break;
                case 2: //盘实
                    strStatus2 = "盘实=" + nOurStock;
                    break;
                case 3: //盘盈
                    strStatus2 = "盘盈=" + nOurFind;
                    break;

            }

          
            lbStatus.Text = strStatus2;

        }

        /// <summary>
        /// Linear search by barcode over all records. It returns the 0-based record index of the
        /// first match, or -1 for an empty asset number or no match.
        /// </summary>
        private int FindRecordScan(string strAssetNo)
        {
            if (strAssetNo.Length == 0)
            {
                return -1;
            }

            int nRecordTotal;
            int i;
            // The same 1-based-to-0-based conversion as in DisplayAssetResultTxtFile.
            int	nPos = AssetData.m_FieldInfo.m_nBarcodeField-1;
                
            nRecordTotal = (int)AssetData.m_txtScanFile.m_nRecordCount;

            for (i = 0; i < nRecordTotal; i++) 
            {
                string strRecord = AssetData.m_txtScanFile.GetRecord(i); 
                string strTemp = AssetData.ExtractSubString(strRecord, nPos, '|');
                if (strAssetNo == strTemp )                
                {
                    return i;
                }
            }
            return -1;    //没有
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before its controls. Both Esc and Enter
        /// close the form, and Handled stops further processing of the key.
        /// </summary>
        private void dlgBrowseData_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                btnExit_Click(null, null);
                e.Handled = true; return;
            }
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                btnExit_Click(null, null);
            }
        }



    }
}
