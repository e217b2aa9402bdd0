using System;
using System.Collections;
using System.IO;
using System.Text;

namespace CTxtFile
{
	/// <summary>
	/// A text file of records, one record a line, read and written with the system code page.
	/// </summary>
	public class CTxtFile
	{
		public ArrayList m_TextStringArray = new ArrayList();
		public int m_nRecordCount;

		private string m_strPath = String.Empty;
		private char m_chSplit = '|';

		public void Reset()
		{
			m_TextStringArray.Clear();
			m_nRecordCount = 0;
			m_strPath = String.Empty;
		}

		public void SetPath(string strPath)
		{
			m_strPath = strPath;
		}

		public void SetSplit(char chSplit)
		{
			m_chSplit = chSplit;
		}

		/// <summary>
		/// Loads the file's non-empty lines as the records. A missing file gives no records.
		/// </summary>
		public void ReadFile()
		{
			m_TextStringArray.Clear();
			m_nRecordCount = 0;
			if (!File.Exists(m_strPath))
			{
				return;
			}
			foreach (string strLine in File.ReadAllLines(m_strPath, Encoding.Default))
			{
				if (strLine.Trim().Length > 0)
				{
					AddRecord(strLine);
				}
			}
		}

		/// <summary>
		/// Writes every record as a line ending in CR LF, without a byte order mark.
		/// </summary>
		public void WriteFile()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < m_nRecordCount; i++)
			{
				sb.Append((string)m_TextStringArray[i]).Append("\r\n");
			}
			File.WriteAllBytes(m_strPath, Encoding.Default.GetBytes(sb.ToString()));
		}

		public string GetRecord(int nIndex)
		{
			return (string)m_TextStringArray[nIndex];
		}

		public void SetRecord(int nIndex, string strRecord)
		{
			m_TextStringArray[nIndex] = strRecord;
		}

		public void AddRecord(string strRecord)
		{
			m_nRecordCount = m_TextStringArray.Add(strRecord) + 1;
		}
	}
}
