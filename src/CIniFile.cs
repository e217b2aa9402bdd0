using System;
using System.Collections;
using System.IO;
using System.Text;

namespace CIniFile
{
	/// <summary>
	/// Reads a settings file of [Section] headers and key=value lines.
	/// </summary>
	public class CIniFile
	{
		private string m_strPath;
		private Hashtable m_Values = new Hashtable();

		public CIniFile(string strPath)
		{
			m_strPath = strPath;
		}

		public void Reset()
		{
			m_Values.Clear();
			m_strPath = String.Empty;
		}

		public void SetPath(string strPath)
		{
			m_strPath = strPath;
		}

		public void ReadFile()
		{
			if (!File.Exists(m_strPath))
			{
				return;
			}
			string strSection = String.Empty;
			foreach (string strRaw in File.ReadAllLines(m_strPath, Encoding.Default))
			{
				string strLine = strRaw.Trim();
				int nPos = strLine.IndexOf('=');
				if (strLine.StartsWith("[") && strLine.EndsWith("]"))
				{
					strSection = strLine.Substring(1, strLine.Length - 2).Trim();
				}
				else if (nPos > 0)
				{
					m_Values[strSection + "\n" + strLine.Substring(0, nPos).Trim()] = strLine.Substring(nPos + 1).Trim();
				}
			}
		}

		/// <summary>
		/// The value of the key in the section, or an empty string when it is absent.
		/// </summary>
		public string GetValue(string strSection, string strKey)
		{
			string strValue = (string)m_Values[strSection + "\n" + strKey];
			return strValue == null ? String.Empty : strValue;
		}

		/// <summary>
		/// The value as a whole number, or 0 when it is absent or not a number.
		/// </summary>
		public int GetValueI(string strSection, string strKey)
		{
			int nValue;
			Int32.TryParse(GetValue(strSection, strKey), out nValue);
			return nValue;
		}
	}
}
