/*
 * Holds the shared state and text-record helpers for a barcode-scanning application. Records,
 * config entries and lookup rows are strings split on '|', and ExtractSubString is the common way
 * to read one slot from them. CFieldInfo reads a scan configuration through the static
 * m_iniScanConfig into parallel strings with one slot per field, and loads each referenced lookup
 * file into AssetData's dictionary arrays. MakeScanRecordInfo and MakeResultRecordInfo then walk
 * those field definitions to turn a stored record into name|value| pairs. The static ini and
 * text-file objects are used directly here, so they must be assigned before LoadCfgFile or any
 * Init or Read method runs.
 */
using System;
using System.Text;
using System.Windows.Forms; 

using System.IO;

using CIniFile;
using CIniFileProfile;
using CTxtFile;

namespace BarcodeScan
{
    /// <summary>
    /// Stores the field definitions of one scan configuration as parallel strings. Each field's
    /// attributes sit at the same '|' slot index in every string. For example, after loading two
    /// fields m_strFieldName could be "Code|Dept|", and every getter called with nField 1 reads the
    /// second slot.
    /// </summary>
    internal class CFieldInfo
    {
        /// <summary>
        /// Position of each attribute inside one FieldN config entry, matching the literal indexes
        /// 0 to 7 used in LoadCfgFile. The file slot is not read from the entry; LoadCfgFile builds
        /// it from the dictionary slot it assigns.
        /// </summary>
        public const int FIELD_NAME = 0;
        public const int FIELD_TEXT = 1;
        public const int FIELD_MODIFY = 2;
        public const int FIELD_DISPLAY = 3;
        public const int FIELD_TYPE = 4;
        public const int FIELD_LENGTH = 5;
        public const int FIELD_LINK = 6;
        public const int FIELD_SOURCE = 7;
        public const int FIELD_FILE = 8;

        /// <summary>
        /// LoadCfgFile appends one value plus '|' per field to each of these strings. With N fields
        /// each string therefore holds N slots followed by an empty final slot.
        /// </summary>
        public string m_strFieldName;
        public string m_strFieldText;
        public string m_strFieldModify;
        public string m_strFieldDisplay;
        public string m_strFieldType;
        public string m_strFieldLength;
        public string m_strFieldLink;
        public string m_strFieldSource;
        /// <summary>
        /// Per field, holds either the m_txtDictFile slot number as text or "-1" when the field has
        /// no source file.
        /// </summary>
        public string m_strFieldFile;

        public string m_strFieldValue;
        public string m_strFieldValueRef;

        /// <summary>
        /// Number of FieldN entries loaded. It bounds the field loops in MakeScanRecordInfo,
        /// MakeResultRecordInfo and MakeScanRecord. Reset leaves it alone; LoadCfgFile zeroes it.
        /// </summary>
        public int m_nFieldNumber;

        /// <summary>
        /// Selects which keys of the FileInfo section LoadCfgFile reads, for the values 0 to 6. It
        /// must be set before LoadCfgFile runs. Any other value reads no keys and leaves every
        /// column number at zero. Reset does not touch it.
        /// </summary>
        public int m_nFieldInfoType; 

        /// <summary>
        /// Column numbers read from the FileInfo section. Reset zeroes them all, and LoadCfgFile
        /// assigns only the keys named in its case for the current type, so the others stay zero.
        /// </summary>
        public int m_nBarcodeField;
        public int m_nQtyField;
        public int m_nCountField;

        public int m_nStockField;
        public int m_nUserField;
        public int m_nTimeField;

        public int m_nProcessField;
        public int m_nStatusField;
        public int m_nDateField;

        /// <summary>
        /// Empties every attribute string so LoadCfgFile can append to them from scratch, and
        /// zeroes the column numbers. m_nFieldNumber and m_nFieldInfoType are not changed. It
        /// always returns 1.
        /// </summary>
        public int Reset()
        {
            m_strFieldName = String.Empty;
            m_strFieldText = String.Empty;
            m_strFieldModify = String.Empty;
            m_strFieldDisplay = String.Empty;
            m_strFieldType = String.Empty;
            m_strFieldLength = String.Empty;
            m_strFieldLink = String.Empty;
            m_strFieldSource = String.Empty;
            m_strFieldFile = String.Empty;

            m_strFieldValue = String.Empty;
            m_strFieldValueRef = String.Empty;

            m_nBarcodeField = 0;
            m_nQtyField = 0;
            m_nCountField = 0;

            m_nStockField = 0;
            m_nUserField = 0;
            m_nTimeField = 0;

            m_nProcessField = 0;
            m_nStatusField = 0;
            m_nDateField = 0;

            return 1;
        }

        /// <summary>
        /// Rebuilds the field definitions and the lookup tables from the ini file at
        /// strConfigFileName. The attribute strings are built by appending, so Reset must run
        /// first; otherwise a second load would leave the new fields after the old ones and shift
        /// every slot index. Always returns 1.
        /// </summary>
        public int LoadCfgFile(string strConfigFileName)
        {
            Reset();
            m_nFieldNumber = 0;

            int i;
            // The lookup bookkeeping is static state in AssetData, so loading a config discards
            // the counts from any earlier one. The CTxtFile slot objects are not replaced; they
            // are reused through SetPath and ReadFile. These arrays must hold at least
            // MAX_DICT_FILE entries.
            for( i = 0; i < AssetData.MAX_DICT_FILE; i++)
            {
                AssetData.m_nDictField[i] = 0;
                AssetData.m_nDictRecord[i] = 0;
            }
            AssetData.m_nDictFileNumber = 0;

            // The ini object is shared, so it is reset before being pointed at the new path and
            // read.
            AssetData.m_iniScanConfig.Reset();
            AssetData.m_iniScanConfig.SetPath(strConfigFileName);
            AssetData.m_iniScanConfig.ReadFile();

            string strValue;
            string strValueTmp;

            string strSection;

            string strField;
            string strFieldValue;

            string strFileName;

            strSection = "FileInfo";
            // Each type case reads its own set of column keys from FileInfo. Cases 2, 3 and 4 read
            // the same three keys.
            switch(m_nFieldInfoType)
            {
                case 0:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nStockField = AssetData.m_iniScanConfig.GetValueI(strSection, "Stock");
                     m_nUserField = AssetData.m_iniScanConfig.GetValueI(strSection, "User");
                     m_nTimeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Time");
                     break;

                case 1:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nCountField = AssetData.m_iniScanConfig.GetValueI(strSection, "Count");
                     m_nStockField = AssetData.m_iniScanConfig.GetValueI(strSection, "Stock");
                     m_nUserField = AssetData.m_iniScanConfig.GetValueI(strSection, "User");
                     m_nTimeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Time");
                     break;

                case 2:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nQtyField = AssetData.m_iniScanConfig.GetValueI(strSection, "Qty");
                     m_nCountField = AssetData.m_iniScanConfig.GetValueI(strSection, "Count");
                     break;

                case 3:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nQtyField = AssetData.m_iniScanConfig.GetValueI(strSection, "Qty");
                     m_nCountField = AssetData.m_iniScanConfig.GetValueI(strSection, "Count");
                     break;

                case 4:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nQtyField = AssetData.m_iniScanConfig.GetValueI(strSection, "Qty");
                     m_nCountField = AssetData.m_iniScanConfig.GetValueI(strSection, "Count");
                     break;

                case 5:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nStatusField = AssetData.m_iniScanConfig.GetValueI(strSection, "Status");
                     break;

                case 6:
                     m_nBarcodeField = AssetData.m_iniScanConfig.GetValueI(strSection, "Barcode");
                     m_nProcessField = AssetData.m_iniScanConfig.GetValueI(strSection, "Process");
                     m_nStatusField = AssetData.m_iniScanConfig.GetValueI(strSection, "Status");
                     m_nDateField = AssetData.m_iniScanConfig.GetValueI(strSection, "Date");
                     break;
             }

            strSection = "FieldInfo";
            // Reads Field1, Field2 and so on until the first empty value, with at most 50 fields.
            // A gap stops the loop: if Field3 is empty, Field4 and later entries are never loaded.
            for( i = 0; i < 50; i++)
            {
                strField = "Field" + (i+1).ToString();
                strFieldValue = AssetData.m_iniScanConfig.GetValue(strSection, strField);
                if( strFieldValue.Length == 0 )
                {
                    break;
                }

                strValueTmp = String.Empty;

                // An entry has the form name|text|modify|display|type|length|link|source. A
                // missing trailing part comes back as an empty slot, so each string still gains
                // exactly one slot and the indexes stay aligned. For example, "Code|Asset
                // code|0|1" gives empty type, length, link and source slots.
                strValue = AssetData.ExtractSubString(strFieldValue, 0, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldName += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 1, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldText += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 2, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldModify += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 3, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldDisplay += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 4, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldType += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 5, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldLength += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 6, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldLink += strValueTmp;

                strValue = AssetData.ExtractSubString(strFieldValue, 7, (char)'|');
                strValueTmp = strValue + '|';
                m_strFieldSource += strValueTmp;

                // A non-empty source names a file under \Application\. That file is read as a
                // '|'-separated lookup table into the next free m_txtDictFile slot, and its record
                // count is cached in m_nDictRecord. The field's file slot records that slot
                // number: the first field with a source gets "0", the next "1", and fields without
                // a source get "-1".
                if (strValue.Length > 0)
                {
                    strFileName = "\\Application\\" + strValue;
                    AssetData.m_txtDictFile[AssetData.m_nDictFileNumber].SetPath(strFileName);
                    AssetData.m_txtDictFile[AssetData.m_nDictFileNumber].SetSplit((char)'|');
                    AssetData.m_txtDictFile[AssetData.m_nDictFileNumber].ReadFile();
                    AssetData.m_nDictRecord[AssetData.m_nDictFileNumber] = (int)AssetData.m_txtDictFile[AssetData.m_nDictFileNumber].m_nRecordCount;

                    strValue = AssetData.m_nDictFileNumber.ToString();
                    // Slots are handed out at most once per field, and the field loop is capped at
                    // 50, which equals MAX_DICT_FILE. The slot index therefore stays within 0 to
                    // 49.
                    AssetData.m_nDictFileNumber++;
                }
                else
                {
                    strValue = "-1";
                }
                strValueTmp = strValue + '|';
                m_strFieldFile += strValueTmp;

                m_nFieldNumber++;
            }
            
            return 1;
        }

        /// <summary>
        /// Returns the trimmed slot nField. An index past the last field returns "", because
        /// ExtractSubString returns "" for a slot that does not exist.
        /// </summary>
        public string GetFieldName(int nField)
        {
            string strField = AssetData.ExtractSubString(m_strFieldName, nField, '|');
            return strField;
        }

        public string GetFieldText(int nField)
        {
            string strText = AssetData.ExtractSubString(m_strFieldText, nField, '|');
            return strText;
        }

        /// <summary>
        /// An empty or non-numeric slot makes Convert.ToInt32 throw FormatException, so every
        /// configured field needs its modify part filled in. The same holds for display, type and
        /// length.
        /// </summary>
        public int GetFieldModify(int nField)
        {
            string strModify = AssetData.ExtractSubString(m_strFieldModify, nField, '|');
            int nModify = Convert.ToInt32(strModify);
            return nModify;
        }

        public int GetFieldDisplay(int nField)
        {
            string strDisplay = AssetData.ExtractSubString(m_strFieldDisplay, nField, '|');
            int nDisplay = Convert.ToInt32(strDisplay);
            return nDisplay;
        }

        public int GetFieldType(int nField)
        {
            string strType = AssetData.ExtractSubString(m_strFieldType, nField, '|');
            int nType = Convert.ToInt32(strType);
            return nType;
        }

        public int GetFieldLength(int nField)
        {
            string strLength = AssetData.ExtractSubString(m_strFieldLength, nField, '|');
            int nLength = Convert.ToInt32(strLength);
            return nLength;
        }

        public string GetFieldLink(int nField)
        {
            string strLink = AssetData.ExtractSubString(m_strFieldLink, nField, '|');
            return strLink;
        }

        public string GetFieldSource(int nField)
        {
            string strSource = AssetData.ExtractSubString(m_strFieldSource, nField, '|');
            return strSource;
        }

        /// <summary>
        /// Returns the lookup slot assigned in LoadCfgFile, or -1 when the field has no source
        /// file.
        /// </summary>
        public int GetFieldFile(int nField)
        {
            string strFile = AssetData.ExtractSubString(m_strFieldFile, nField, '|');
            int nFile = Convert.ToInt32(strFile);
            return nFile;
        }

        /// <summary>
        /// Scans the lookup table in slot nFile in record order and returns column 1 of the first
        /// record whose column 0 equals strCode. It returns "" when nothing matches or when nFile
        /// is outside 0 to MAX_DICT_FILE-1. Column 0 is trimmed by ExtractSubString but strCode is
        /// not, so a code with surrounding spaces never matches.
        /// </summary>
        public string GetDictValue(int nFile, string strCode)
        {
            string strValue = String.Empty;
            if( nFile >= AssetData.MAX_DICT_FILE || nFile < 0 )
            {
                return strValue;
            }

            string strRecord;
            string strSubstring;
            string strTmp;

            // Uses the record count cached at load time, not the file object's current count.
            int n = AssetData.m_nDictRecord[nFile];

            int i;
            for( i = 0; i < n; i++)
            {
                strRecord = AssetData.m_txtDictFile[nFile].GetRecord(i);
                strSubstring = AssetData.ExtractSubString(strRecord, 0, '|');
                if( strSubstring == strCode )
                {
                    strTmp = AssetData.ExtractSubString(strRecord, 1, '|');
                    strValue = strTmp;
                    break;
                }
            }

            return strValue;
        }

        /// <summary>
        /// Same lookup as GetDictValue, but it returns column 2 of the matching record.
        /// </summary>
        public string GetDictValue1(int nFile, string strCode)
        {
            string strValue = String.Empty;
            if( nFile >= AssetData.MAX_DICT_FILE || nFile < 0 )
            {
                return strValue;
            }

            string strRecord;
            string strSubstring;
            string strTmp;

            int n = AssetData.m_nDictRecord[nFile];

            int i;
            for( i = 0; i < n; i++)
            {
                strRecord = AssetData.m_txtDictFile[nFile].GetRecord(i);
                strSubstring = AssetData.ExtractSubString(strRecord, 0, '|');
                if( strSubstring == strCode )
                {
                    strTmp = AssetData.ExtractSubString(strRecord, 2, '|');
                    strValue = strTmp;
                    break;
                }
            }

            return strValue;
        } 

        /// <summary>
        /// Walks the name slots in order and returns the text slot at the index of the first name
        /// equal to strName. The walk stops at the first empty name, which is the trailing slot at
        /// the latest, so an empty strName or an unknown name returns "".
        /// </summary>
        public string GetFieldTextFromName(string strName)
        {
            string strValue = String.Empty;

            string strRecord;
            int i = 0;
            while(true)
            {
                strRecord = AssetData.ExtractSubString(m_strFieldName, i, '|');
                if( strRecord.Length == 0  )
                {
                    break;
                }
                if( strRecord == strName )
                {
                    strValue = AssetData.ExtractSubString(m_strFieldText, i, '|');
                    break;
                }

                i++;
            }

            return strValue;
        }
    }


    /// <summary>
    /// Static application state: file paths, the loaded scan, result, license and lookup files with
    /// their cached counts, and screen scaling values, together with the helpers that read and
    /// write them.
    /// </summary>
    internal class AssetData
    {
        /// <summary>
        /// Separator used for records in the scan, result, license and lookup files handled here.
        /// </summary>
        public const char SPLIT = '|';
        public const char SPLIT_TXT = ',';

        public static string m_strIniFileProfileName = "BarcodeScanProfile.ini";
        /// <summary>
        /// These paths are rooted at \Application; only the profile file name carries no directory.
        /// </summary>
        public static string m_strSystemConfigFileName = "\\Application\\BarcodeScan.ini";

        public static string m_strSNScanConfigFileName = "\\Application\\SNScan.ini";
        public static string m_strSNScanFileName = "\\Application\\SNScan.txt";

        public static string m_strDPDScanConfigFileName = "\\Application\\DPDScan.ini";
        public static string m_strDPDScanFileName = "\\Application\\DPDScan.txt";

        public static string m_strCPDScanConfigFileName = "\\Application\\CPDScan.ini";
        public static string m_strCPDScanFileName = "\\Application\\CPDScan.txt";

        public static string m_strSTIScanConfigFileName = "\\Application\\STIScan.ini";
        public static string m_strSTIScanFileName = "\\Application\\STIScan.txt";

        public static string m_strSTOScanConfigFileName = "\\Application\\STOScan.ini";
        public static string m_strSTOScanFileName = "\\Application\\STOScan.txt";

        public static string m_strAssetScanConfigFileName = "\\Application\\AssetCheck.ini";
        public static string m_strAssetScanFileName = "\\Application\\AssetCheck.txt";
        public static string m_strAssetResultFileName = "\\Application\\AssetResult.txt";

        public static string m_strUFIDAScanConfigFileName = "\\Application\\UFIDACheck.ini";
        public static string m_strUFIDAScanFileName = "\\Application\\UFIDACheck.txt";
        public static string m_strUFIDAResultFileName = "\\Application\\UFIDAResult.txt";
        /// <summary>
        /// m_nU8Version selects the on-disk result line format. For U8_VER_890, _111, _120, _121
        /// and _125, each stored line has one extra leading character: it is removed when reading
        /// and written back as '|'. For the other values, lines are kept exactly as read. The
        /// default is U8_VER_125.
        /// </summary>
        public const int U8_VER_872 = 0;
        public const int U8_VER_890 = 1;
        public const int U8_VER_101 = 2;
        public const int U8_VER_110 = 3;
        public const int U8_VER_111 = 4;
        public const int U8_VER_120 = 5;
        public const int U8_VER_121 = 6;
        public const int U8_VER_125 = 7;

        public static int m_nU8Version = U8_VER_125;

        public static string m_strAppPath;
		
        public static CIniFileProfile.CIniFileProfile m_iniFileProfile;

        /// <summary>
        /// Number of lookup slots. LoadCfgFile clears indexes 0 to 49 of the arrays below and
        /// GetDictValue rejects slot numbers at or above this value.
        /// </summary>
        public const int MAX_DICT_FILE = 50;

        /// <summary>
        /// Lookup files loaded by LoadCfgFile. m_nDictRecord holds each slot's record count as
        /// captured at load, and m_nDictFileNumber counts the slots in use.
        /// </summary>
        public static CTxtFile.CTxtFile[] m_txtDictFile;
        public static int m_nDictNumber;

        public static string[] m_strDictName;
        public static int[] m_nDictField;
        public static int[] m_nDictRecord;
        public static int m_nDictFileNumber;


        public static string m_strScanHead;
        public static CTxtFile.CTxtFile m_txtScanFile;
        /// <summary>
        /// m_nScanRecord is a copy of the file's record count taken when ReadScanTxtFile runs. It
        /// does not follow later changes to the file object.
        /// </summary>
        public static int m_nScanField;
        public static int m_nScanRecord;
        public static int m_nScanModify;

        /// <summary>
        /// The result file state is shared by InitResultFile and InitUFIDAResultFile, so only one
        /// kind of result file is held at a time.
        /// </summary>
        public static string m_strResultHead;
        public static CTxtFile.CTxtFile m_txtResultFile;
        public static int m_nResultField;
        public static int m_nResultRecord;
        public static int m_nResultModify;

        public static CIniFile.CIniFile m_iniSystemConfig;
        public static string m_strSystem_Title;
        public static string m_strSystem_Company;

        public static CIniFile.CIniFile m_iniScanConfig;

        /// <summary>
        /// The field definitions used by the record-building helpers below. They apply to both scan
        /// and result records, so both files must use the same column layout.
        /// </summary>
        public static CFieldInfo m_FieldInfo;

        public static string m_strLicenseHead;
        public static CTxtFile.CTxtFile m_txtLicenseFile;
        public static int m_nLicenseField;
        public static int m_nLicenseRecord;
        public static int m_nLicenseModify;

        public static string m_strLicenseFileName = "\\Application\\license.ini";

        public const int SOFTWAREID = 1001;
        public const int PUBLICID = 0;

        public const int MODULEID_PUB = 0;
        public const int MODULEID_SN = 1;
        public const int MODULEID_PD = 2;
        public const int MODULEID_ST = 3;
        public const int MODULEID_AC = 4;
        public const int MODULEID_U8 = 5;

        public const int REGKEY_COUNT = 5;

        public static string m_strRegKeyPUB;
        public static string m_strRegKeySN;
        public static string m_strRegKeyPD;
        public static string m_strRegKeyST;
        public static string m_strRegKeyAC;
        public static string m_strRegKeyU8;

        public static bool m_bRegKeyPUB;
        public static bool m_bRegKeySN;
        public static bool m_bRegKeyPD;
        public static bool m_bRegKeyST;
        public static bool m_bRegKeyAC;
        public static bool m_bRegKeyU8;

        public static int m_nRegKeySN;
        public static int m_nRegKeyPD;
        public static int m_nRegKeyST;
        public static int m_nRegKeyAC;
        public static int m_nRegKeyU8;

        /// <summary>
        /// Set by GetDisplayPara to 1 or 2 and used as the divisor in the ratio calculation.
        /// </summary>
        public static int m_nDisplayScale;

        public static int m_workAreaWidth;
        public static int m_workAreaHeight;
        public static int m_boundsWidth;
        public static int m_boundsHeight;
        /// <summary>
        /// Multipliers that SetDisplay and SetDisplay3 apply to control sizes and positions.
        /// </summary>
        public static decimal m_ratioWidth;
        public static decimal m_ratioHeight;

        public AssetData()
        {

        }

        /// <summary>
        /// Returns local time as a fixed-width 19-character string with zero padding and a 24-hour
        /// clock, so values compare in time order when compared as text.
        /// </summary>
        public static string GetCurrentDateTime()
        {
            DateTime timeNow;
            String strTime;

            timeNow = DateTime.Now;
            strTime = timeNow.ToString("yyyy-MM-dd HH:mm:ss");
            
            return strTime;
        }

        /// <summary>
        /// Returns slot nField of strRecord split on chSplit, trimmed, or "" when the record has
        /// fewer slots. For example, ("A| B |C", 1) gives "B" and ("A|B", 5) gives "". nField must
        /// be zero or more.
        /// </summary>
        public static string ExtractSubString(string strRecord, int nField, char chSplit)
        {
            string[] strStringArray;
            int n;

            string strSubString;

            char[] chArray = new char[1];
            chArray[0] = (char)chSplit;

            // Split keeps empty entries, so "A||C" has three slots and slot 1 is "".
            strStringArray = strRecord.Split(chArray);
            n = strStringArray.Length;

            if (strStringArray.Length >= (nField + 1))
            {
                strSubString = strStringArray[nField];
            }
            else
            {
                strSubString = "";
            }

            // Every value read through this helper loses its leading and trailing spaces, so
            // comparisons elsewhere always see trimmed text.
            strSubString = strSubString.Trim();

            return strSubString;
        }

        /// <summary>
        /// Returns strRecord with slot nField set to strSubString. Untouched slots are copied
        /// untrimmed. Inside the record the slot is replaced: ("X", "A|B|C", 1) gives "A|X|C". Past
        /// the end the record is padded with empty slots: ("X", "A|B", 4) rebuilds "A|B", adds two
        /// separators to make "A|B||", then appends "|X" for "A|B|||X", where X is slot 4.
        /// </summary>
        public static string CombineSubString(string strSubString, string strRecord, int nField, char chSplit)
        {
            string[] strStringArray;
            int n;

            string strCombine;

            int i;

            char[] chArray = new char[1];
            chArray[0] = (char)chSplit;

            strStringArray = strRecord.Split(chArray);
            n = strStringArray.Length;

            strCombine = String.Empty;
            // An empty record splits into a single empty slot, so n is 1. With nField 0 the result
            // is just strSubString.
            if (nField < n)
            {
                for (i = 0; i < n; i++)
                {
                    if (i == nField)
                    {
                        if (i == 0)
                        {
                            strCombine += strSubString;
                        }
                        else
                        {
                            strCombine += chSplit + strSubString;
                        }
                    }
                    else
                    {
                        if (i == 0)
                        {
                            strCombine += strStringArray[i];
                        }
                        else
                        {
                            strCombine += chSplit + strStringArray[i];
                        }
                    }
                }
            }
            else
            {
                for (i = 0; i < n; i++)
                {
                    if (i == 0)
                    {
                        strCombine += strStringArray[i];
                    }
                    else
                    {
                        strCombine += chSplit + strStringArray[i];
                    }
                }
                for (i = 0; i < (nField - n); i++)
                {
                    if (strCombine.Length != 0)
                    {
                        strCombine += chSplit;
                    }
                    else
                    {
                        strCombine += chSplit;
                    }
                }
                // With nField equal to n, no padding is added and the value is appended as one new
                // slot. For example, ("X", "A|B", 2) gives "A|B|X".
                if (strCombine.Length != 0)
                {
                    strCombine += chSplit + strSubString;
                }
            }

            return strCombine;
        }

        /// <summary>
        /// Prepares the shared scan file object: reset, set the separator, load strFileName, and
        /// clear the modified counter. It is the way to reload scan data; ReadScanTxtFile alone
        /// leaves m_nScanModify as it was.
        /// </summary>
        public static void InitScanFile(string strFileName)
        {
            m_strScanHead = string.Empty;
            m_txtScanFile.Reset();
            m_txtScanFile.SetSplit(AssetData.SPLIT);
            ReadScanTxtFile(strFileName);
            m_nScanModify = 0;
        }

        /// <summary>
        /// Points the scan file at strFileName, reads it, and caches the record count in
        /// m_nScanRecord.
        /// </summary>
        public static void ReadScanTxtFile(string strFileName)
        {
            m_txtScanFile.SetPath(strFileName);
            m_txtScanFile.ReadFile();
            m_nScanRecord = (int)m_txtScanFile.m_nRecordCount;
        }

        public static void WriteScanTxtFile()
        {
            m_txtScanFile.WriteFile();
        }

        /// <summary>
        /// Same sequence as InitScanFile, applied to the shared result file object.
        /// </summary>
        public static void InitResultFile(string strFileName)
        {
            m_strResultHead = string.Empty;
            m_txtResultFile.Reset();
            m_txtResultFile.SetSplit(AssetData.SPLIT);
            ReadResultTxtFile(strFileName);
            m_nResultModify = 0;
        }

        public static void ReadResultTxtFile(string strFileName)
        {
            m_txtResultFile.SetPath(strFileName);
            m_txtResultFile.ReadFile();
            m_nResultRecord = (int)m_txtResultFile.m_nRecordCount;
        }

        public static void WriteResultTxtFile()
        {
            m_txtResultFile.WriteFile();
        }

        /// <summary>
        /// Loads a result file through the byte-level parser below instead of CTxtFile.ReadFile, so
        /// the version-dependent leading character is removed before records are stored.
        /// </summary>
        public static void InitUFIDAResultFile(string strFileName)
        {
            m_strResultHead = string.Empty;
            m_txtResultFile.Reset();
            m_txtResultFile.SetSplit(AssetData.SPLIT);
            ReadUFIDAResultTxtFile(strFileName);
            m_nResultModify = 0;
        }

        /// <summary>
        /// Reads the whole file into memory, splits it into lines at CR, decodes each line with
        /// Encoding.Default, trims it, and adds each non-empty line that does not start with ';' as
        /// a record. A missing file returns without adding records. Records are appended to the
        /// object prepared by InitUFIDAResultFile.
        /// </summary>
        public static void ReadUFIDAResultTxtFile(string strFileName)
        {
            int i, j;
            int n1 = 0;
            FileStream fs = null;

            try
            {
                if (!File.Exists(strFileName))
                {
                    return;
                }

                int nLen;
                fs = new FileStream(strFileName, FileMode.Open);
                nLen = (int)fs.Length;

                byte[] bytes = new byte[nLen];
                fs.Seek(0, SeekOrigin.Begin);
                // A single Read call is relied on to fill the buffer with the whole file.
                fs.Read(bytes, 0, nLen);

                int nBeg = 0;
                int K1;
                string str1;
                while (true)
                {
                    K1 = 0;
                    for (i = nBeg; i < nLen; i++)
                    {
                        // A line ends at CR. K1 records how many terminator bytes to skip: 2 for
                        // CR LF, 1 for a lone CR (also as the last byte), 0 when no CR is found
                        // before the end of the buffer.
                        if (bytes[i] == 0x0d)
                        {
                            if (i + 1 < nLen && bytes[i + 1] == 0x0a)
                            {
                                K1 = 2;
                            }
                            else
                            {
                                K1 = 1;
                            }
                            break;
                        }
                    }

                    // j covers the line plus its terminator, but only the line bytes are decoded,
                    // and nBeg then moves past both. For example, with the bytes "AB\r\nC" the
                    // first pass finds CR at i=2 with K1=2, so j=4, "AB" is decoded, and nBeg
                    // becomes 4.
                    j = i - nBeg + K1;
                    str1 = Encoding.Default.GetString(bytes, nBeg, j - K1);
                    nBeg = nBeg + j;

                    // Reaching the buffer end without a CR stops the loop before the record is
                    // added, so only lines ended by CR are stored. In the example above, the final
                    // "C" is decoded but not kept. After a last line that does end in CR, the next
                    // pass starts at nLen and stops here at once.
                    if (i == nLen)
                    {
                        break;
                    }

                    str1 = str1.Trim();

                    // Lines starting with ';' are treated as comments and skipped.
                    if (str1.Length > 0 && str1[0] != ';')
                    {
                        int n2 = str1.Length;
                        if (m_nU8Version == U8_VER_890 ||
                            m_nU8Version == U8_VER_111 ||
                            m_nU8Version == U8_VER_120 || 
                            m_nU8Version == U8_VER_121 ||
                            m_nU8Version == U8_VER_125)
                        {
                            // Drops the first character for these versions, so "|A|B" is stored as
                            // "A|B". The line is known to be non-empty at this point.
                            str1 = str1.Substring(1, n2 - 1);
                        }

                        m_txtResultFile.AddRecord(str1);
                        n1++;
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(exc.Message);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                // Also on the early return for a missing file, so the count matches the records.
                m_nResultRecord = (int)m_txtResultFile.m_nRecordCount;
            }
        }

        /// <summary>
        /// Writes every result record to strFileName, replacing the file, with each record followed
        /// by CR LF. The first pass totals the encoded byte length plus 2 per record, and the
        /// second fills a buffer of exactly that size. For example, the records "A" and "BC" with
        /// no prefix give 3 + 4 = 7 bytes: "A\r\nBC\r\n".
        /// </summary>
        public static void WriteUFIDAResultTxtFile(string strFileName)
        {
            int i, j;
            string str1; 

            byte[] ba1 = new byte[2048];
            int n1;
            int n2, n3;

            n1 = 0;
            n3 = 0;

            try
            {
                FileStream fs = new FileStream(strFileName, FileMode.Create);

                for (i = 0; i < m_txtResultFile.m_nRecordCount; i++)
                {
                    str1 = (string)m_txtResultFile.m_TextStringArray[i];
                    if (m_nU8Version == U8_VER_890 ||
                            m_nU8Version == U8_VER_111 ||
                            m_nU8Version == U8_VER_120 || 
                            m_nU8Version == U8_VER_121 ||
                            m_nU8Version == U8_VER_125)
                    {                    
                        // Restores the leading character as '|' for the same versions whose reader
                        // strips it. Both passes must apply this rule identically, or the buffer
                        // size would not match the bytes copied.
                        str1 = "|" + str1;
                    }

                    n2 = str1.Length;
                    n3 = n2 + 2;

                    // The byte count of the encoded text is used rather than the character count,
                    // because Encoding.Default can use more than one byte per character.
                    ba1 = Encoding.Default.GetBytes(str1);

                    n2 = ba1.Length;
                    n3 = n2 + 2;

                    n1 += n3;
                }

                byte[] ba2 = new byte[n1];

                n1 = 0;
                for (i = 0; i < m_txtResultFile.m_nRecordCount; i++)
                {
                    str1 = (string)m_txtResultFile.m_TextStringArray[i];
                    if (m_nU8Version == U8_VER_890 ||
                            m_nU8Version == U8_VER_111 ||
                            m_nU8Version == U8_VER_120 || 
                            m_nU8Version == U8_VER_121 ||
                            m_nU8Version == U8_VER_125)
                    {                    
                        str1 = "|" + str1;
                    }

                    n2 = str1.Length;
                    n3 = n2 + 2;

                    ba1 = Encoding.Default.GetBytes(str1);

                    n2 = ba1.Length;

                    for (j = 0; j < n2; j++)
                    {
                        ba2[n1 + j] = ba1[j];
                    }

                    ba2[n1 + n2] = 0x0d;
                    ba2[n1 + n2 + 1] = 0x0a;
                    n3 = n2 + 2;
                    n1 += n3;
                }

                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(ba2, 0, n1);

                fs.Close();
            }
            catch (Exception exc)
            {
                Console.WriteLine("The file could not be write:");
                Console.WriteLine(exc.Message);
            }

        }

        public static string ExtractBarcodeNew(string strBarcode)
        {
            string str1;
            string str2;
            string str3;

            int n1;
                                    
            string strResult = string.Empty;
            string strBarcodeNew = string.Empty;

            int nLen;
            nLen = strBarcode.Length;

            if (strBarcode.IndexOf("@@@") == -1)
            {
                strResult = "sAssetNum|" + strBarcode;
                return strResult;
            }


            str1 = strBarcode;
            str1 = str1.Replace("@@@", "|");
                        
            str2 = ExtractSubString(str1, 0, '|');
            str3 = ExtractSubString(str1, 1, '|');
                        
            str1 = str2;
            str1 = str1.Replace("`@#", "|");
            str2 = str1;

            str1 = str3;
            str1 = str1.Replace("`@#", "|");
            str3 = str1;

            // Pairs names with values by position and stops at the first empty name. A name with
            // no matching value gets "".
            n1 = 0;
            while (true)
            {
                string strp;
                string strv;
                string str;

                strp = ExtractSubString(str2, n1, '|');
                strv = ExtractSubString(str3, n1, '|');

                if (strp.Length == 0)
                {
                    break;
                }

                str = strp + '|' + strv + '|';
                strResult += str;
                n1++;
            }
            return strResult;
        }

        /// <summary>
        /// Looks up a name in the alternating name|value string produced by ExtractBarcodeNew or
        /// the record-info builders. n1 advances twice per pass, so slots 0, 2, 4 and so on are
        /// compared as names. For example, "a|1|b|2|" searched for "b" returns "2". An unknown name
        /// or an empty name list returns "".
        /// </summary>
        public static string GetBarcodeInfo(string strInfo, string str)
        {
            string strFound;
            string subString1;
            string subString2;
            int n1;

            strFound = String.Empty;

            n1 = 0;
            while (true)
            {
                subString1 = AssetData.ExtractSubString(strInfo, n1++, '|');
                subString2 = AssetData.ExtractSubString(strInfo, n1++, '|');

                if (subString1.Length == 0)
                {
                    break;
                }

                if (subString1 == str)
                {
                    strFound = subString2;
                    break;
                }
            }

            return strFound;
        }

        /// <summary>
        /// Builds name|value| pairs for scan record nPos in field order. Fields with display 0 are
        /// skipped, except field 0, which is always included. With nPos -1 the record is empty, so
        /// every value is "".
        /// </summary>
        public static string MakeScanRecordInfo(int nPos)
        {
            string strRecord;
            string strRecordInfo;

            string strName;
            string strValue;
            string strValueRef;
            string strTmp;

            string strText;

            int i;
            int nField;
            int nFile;
            int nDisplay;

            if (nPos != -1)
            {
                strRecord = AssetData.m_txtScanFile.GetRecord(nPos);
            }
            else
            {
                strRecord = String.Empty;
            }

            strRecordInfo = String.Empty;
            for (i = 0; i < m_FieldInfo.m_nFieldNumber; i++)
            {
                nDisplay = m_FieldInfo.GetFieldDisplay(i); 
                if( nDisplay == 0 && i != 0 )
                {
                    continue;
                }

                nFile = m_FieldInfo.GetFieldFile(i);
                strValueRef = AssetData.ExtractSubString(strRecord, i, '|');

                // For a field with a lookup file, the stored code is replaced by the lookup's
                // column 1 only when the field's name equals its link; otherwise the raw code is
                // kept. A code with no match in the lookup becomes "".
                if (nFile != -1)
                {
                    strTmp = m_FieldInfo.GetDictValue(nFile, strValueRef);
                    if( m_FieldInfo.GetFieldName(i) == m_FieldInfo.GetFieldLink(i) )
                    {
                        strValueRef = strTmp;
                    }
                }

                nField = i;

                strName = m_FieldInfo.GetFieldName(nField);
                strValue = strValueRef;

                strText = strName + '|' + strValue + '|'; 

                strRecordInfo += strText;
            }


            return strRecordInfo;
        }

        /// <summary>
        /// Same pair building as MakeScanRecordInfo but over the result file, using the scan field
        /// definitions in m_FieldInfo for the column layout.
        /// </summary>
        public static string MakeResultRecordInfo(int nPos)
        {
            string strRecord;
            string strRecordInfo;

            string strName;
            string strValue;
            string strValueRef;
            string strTmp;

            string strText;

            int i;
            int nField;
            int nFile;
            int nDisplay;

            if (nPos != -1)
            {
                strRecord = AssetData.m_txtResultFile.GetRecord(nPos);
            }
            else
            {
                strRecord = String.Empty;
            }

            strRecordInfo = String.Empty;
            for (i = 0; i < m_FieldInfo.m_nFieldNumber; i++)
            {
                nDisplay = m_FieldInfo.GetFieldDisplay(i); 
                if( nDisplay == 0 && i != 0 )
                {
                    continue;
                }

                nFile = m_FieldInfo.GetFieldFile(i);
                strValueRef = AssetData.ExtractSubString(strRecord, i, '|');

                if (nFile != -1)
                {
                    strTmp = m_FieldInfo.GetDictValue(nFile, strValueRef);
                    if( m_FieldInfo.GetFieldName(i) == m_FieldInfo.GetFieldLink(i) )
                    {
                        strValueRef = strTmp;
                    }
                }

                nField = i;

                strName = m_FieldInfo.GetFieldName(nField);
                strValue = strValueRef;

                strText = strName + '|' + strValue + '|'; 

                strRecordInfo += strText;
            }

            return strRecordInfo;
        }


        /// <summary>
        /// Returns scan record nIndex rebuilt with field nField set to strValue. Only the first
        /// m_nFieldNumber slots are kept, and the copied slots are trimmed. For example, with 3
        /// fields, the record "A|B|C|D", nField 1 and "X", the result is "A|X|C". The record is
        /// only returned; the scan file is not changed.
        /// </summary>
        public static string MakeScanRecord(int nIndex, int nField, string strValue)
        {
            string strText;
            string strRecord;
            int i;
            string strValueTmp;

            strRecord = AssetData.m_txtScanFile.GetRecord(nIndex);

            strText = String.Empty;
            for (i = 0; i < m_FieldInfo.m_nFieldNumber; i++)
            {
                strValueTmp = AssetData.ExtractSubString(strRecord, i, '|');
                if (i != 0)
                {
                    strText += '|';
                }
                if (i == nField)
                {
                    strText += strValue;
                }
                else
                {
                    strText += strValueTmp;
                }
            }

            return strText;
        }
        /// <summary>
        /// Same reset, separator, read sequence as InitScanFile, applied to the license file
        /// object.
        /// </summary>
        public static void InitLicenseFile(string strFileName)
        {
            m_strLicenseHead = String.Empty;
            m_txtLicenseFile.Reset();
            m_txtLicenseFile.SetSplit((char)AssetData.SPLIT);
            ReadLicenseTxtFile(strFileName);
            m_nLicenseModify = 0;
        }

        public static void ReadLicenseTxtFile(string strFileName)
        {
            m_txtLicenseFile.SetPath(strFileName);
            m_txtLicenseFile.ReadFile();
            m_nLicenseRecord = (int)m_txtLicenseFile.m_nRecordCount;
        }

        public static void WriteLicenseTxtFile()
        {
            m_txtLicenseFile.WriteFile();
        }

        /// <summary>
        /// Captures the primary screen size and derives the scaling ratios used by SetDisplay. A
        /// working area 320 pixels wide or less uses scale 1; wider uses 2. Each ratio is the
        /// bounds size divided by 320, rounded to two decimals, then divided by the scale. For
        /// example, 480x640 bounds give scale 2, width ratio 1.5/2 = 0.75 and height ratio 2.0/2 =
        /// 1.0. Both axes use 320 as the divisor.
        /// </summary>
        public static void GetDisplayPara()
        {
            m_workAreaWidth = Screen.PrimaryScreen.WorkingArea.Width;
            m_workAreaHeight = Screen.PrimaryScreen.WorkingArea.Height;
            m_boundsWidth = Screen.PrimaryScreen.Bounds.Width;
            m_boundsHeight = Screen.PrimaryScreen.Bounds.Height;
            if (Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                m_nDisplayScale = 1;
            }
            else
            {
                m_nDisplayScale = 2;
            }

            m_ratioWidth = Math.Round((decimal)m_boundsWidth / 320, 2) / m_nDisplayScale;
            m_ratioHeight = Math.Round((decimal)m_boundsHeight / 320, 2) / m_nDisplayScale;
        }

        /// <summary>
        /// Sizes form to the whole working area, hides its control box, and scales each control and
        /// its direct children by the stored ratios. Controls nested more deeply are not scaled.
        /// The ratios multiply the current values, so calling this twice on one form scales twice,
        /// and the int casts truncate fractions. GetDisplayPara must have run first, or the ratios
        /// are zero.
        /// </summary>
        public static void SetDisplay(Form form)
        {
            form.Width = m_workAreaWidth;
            form.Height = m_workAreaHeight;
            form.ControlBox = false;

            foreach (Control ctl in form.Controls)
            {
                ctl.Width = (int)((decimal)ctl.Width * AssetData.m_ratioWidth);
                ctl.Height = (int)((decimal)ctl.Height * AssetData.m_ratioHeight);
                ctl.Top = (int)((decimal)ctl.Top * AssetData.m_ratioHeight);
                ctl.Left = (int)((decimal)ctl.Left * AssetData.m_ratioWidth);
                if (ctl.Controls.Count > 0)
                {
                    foreach (Control child in ctl.Controls)
                    {
                        child.Width = (int)((decimal)child.Width * AssetData.m_ratioWidth);
                        child.Height = (int)((decimal)child.Height * AssetData.m_ratioHeight);
                        child.Top = (int)((decimal)child.Top * AssetData.m_ratioHeight);
                        child.Left = (int)((decimal)child.Left * AssetData.m_ratioWidth);
                    }
                }
            }

        }

        /// <summary>
        /// Same scaling as SetDisplay, but the form takes the bottom third of the working area. For
        /// example, with a working height of 300 the form becomes 100 high and its Top moves down
        /// by 200 from where it was.
        /// </summary>
        public static void SetDisplay3(Form form)
        {
            form.Width = m_workAreaWidth;
            form.Height = m_workAreaHeight / 3;
            form.Top += 2 * m_workAreaHeight / 3;
            form.ControlBox = false;

            foreach (Control ctl in form.Controls)
            {
                ctl.Width = (int)((decimal)ctl.Width * AssetData.m_ratioWidth);
                ctl.Height = (int)((decimal)ctl.Height * AssetData.m_ratioHeight);
                ctl.Top = (int)((decimal)ctl.Top * AssetData.m_ratioHeight);
                ctl.Left = (int)((decimal)ctl.Left * AssetData.m_ratioWidth);
                if (ctl.Controls.Count > 0)
                {
                    foreach (Control child in ctl.Controls)
                    {
                        child.Width = (int)((decimal)child.Width * AssetData.m_ratioWidth);
                        child.Height = (int)((decimal)child.Height * AssetData.m_ratioHeight);
                        child.Top = (int)((decimal)child.Top * AssetData.m_ratioHeight);
                        child.Left = (int)((decimal)child.Left * AssetData.m_ratioWidth);
                    }
                }
            }
        }

    }
}
